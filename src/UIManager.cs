using UnityEngine;

namespace Ralvelia
{
    /// <summary>
    /// One interface layer: a pool of UIElements. RGame keeps three, indexed like UILayerTypes
    /// (back, front, pause). An element's slot index is its element_num, and the layer index is its
    /// owner, which UIElement uses to lower num_elements when its fade-out ends.
    /// </summary>
    public class UIManager
    {
        public const int MAX_ELEMENTS = 64;

        RGame game;
        int layer;
        public UIElement[] ui_element;
        public int num_elements;
        int[] draw_order = new int[MAX_ELEMENTS];

        public UIManager(RGame g, int layer_index)
        {
            game = g;
            layer = layer_index;
            ui_element = new UIElement[MAX_ELEMENTS];
            for (int i = 0; i < MAX_ELEMENTS; i++)
            {
                ui_element[i] = new UIElement(game);
            }
            num_elements = 0;
        }

        int FreeSlot()
        {
            for (int i = 0; i < MAX_ELEMENTS; i++)
            {
                if (!ui_element[i].alive)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Starts an element in the first free slot and returns the slot, or -1 when every slot is
        /// in use. sort orders the drawing: lower values are drawn first, under higher ones.
        /// </summary>
        public int CreateUIElement(Vector2 pos, int sort, UIElementType type, string s1, string s2)
        {
            int i = FreeSlot();
            if (i > -1)
            {
                ui_element[i].Create(pos, i, sort, type, layer, s1, s2);
                num_elements++;
            }
            return i;
        }

        public int CreateUIElement(Vector2 pos, int sort, UIElementType type, string s1)
        {
            return CreateUIElement(pos, sort, type, s1, string.Empty);
        }

        public int CreateUIElement(Vector2 pos, int sort, UIElementType type)
        {
            return CreateUIElement(pos, sort, type, string.Empty, string.Empty);
        }

        /// <summary>Every element fades out and dies.</summary>
        public void DestroyAll()
        {
            for (int i = 0; i < MAX_ELEMENTS; i++)
            {
                if (ui_element[i].alive)
                {
                    ui_element[i].FadeAndDie();
                }
            }
        }

        public void DestroyType(UIElementType type)
        {
            for (int i = 0; i < MAX_ELEMENTS; i++)
            {
                if (ui_element[i].alive && ui_element[i].type == type)
                {
                    ui_element[i].FadeAndDie();
                }
            }
        }

        /// <summary>True when an element of the type is alive and not already fading out to die.</summary>
        public bool TypeExists(UIElementType type)
        {
            for (int i = 0; i < MAX_ELEMENTS; i++)
            {
                if (ui_element[i].alive && !ui_element[i].fade_die && ui_element[i].type == type)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Advances every live element's fade and animation when animate is true.</summary>
        public void Update(bool animate)
        {
            if (!animate)
            {
                return;
            }
            for (int i = 0; i < MAX_ELEMENTS; i++)
            {
                if (ui_element[i].alive)
                {
                    ui_element[i].Update();
                }
            }
        }

        /// <summary>Draws the live elements in rising sort order; equal sorts keep slot order.</summary>
        public void Draw()
        {
            int n = 0;
            for (int i = 0; i < MAX_ELEMENTS; i++)
            {
                if (ui_element[i].alive)
                {
                    int j = n;
                    while (j > 0 && ui_element[draw_order[j - 1]].sort > ui_element[i].sort)
                    {
                        draw_order[j] = draw_order[j - 1];
                        j--;
                    }
                    draw_order[j] = i;
                    n++;
                }
            }
            for (int k = 0; k < n; k++)
            {
                ui_element[draw_order[k]].Draw();
            }
        }
    }
}
