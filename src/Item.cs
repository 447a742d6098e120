using UnityEngine;

namespace Ralvelia
{
    /// <summary>
    /// One pickup: a star (DOT) or an upgrade, heal or bomb pod. It drifts out, slows, bounces off
    /// the arena walls and fades out at the end of its life unless a living player touches it.
    /// </summary>
    public class Item : EntityBase
    {
        public ItemType type;
        public float alpha;
        public Color color;
        public Vector2 scale;
        public int texture_index;
        public int texture_index2;
        public int texture_index3;
        public string display_string1 = string.Empty;
        public string display_string2 = string.Empty;
        public float life;
        public float rotation_speed;

        public Item(RGame g)
        {
            game = g;
            entity_type = EntityType.ITEM;
        }

        public void Create(Vector2 pos, Vector2 dir, float spd, ItemType it, float item_life)
        {
            base.Create(pos, dir, spd, 0f, it == ItemType.DOT ? 12f : 30f);
            type = it;
            life = item_life;
            alpha = 0f;
            friction = new Vector3(0f, 0.05f, 0f);
            rotation_speed = Random.Range(-0.1f, 0.1f);
            display_string1 = string.Empty;
            display_string2 = string.Empty;
            texture_index = -1;
            texture_index3 = -1;
        }

        /// <summary>Fades in, then out over the last second of life; dies when life runs out.</summary>
        public void Update()
        {
            life -= RGame.FRAMETIME_ACTUAL;
            if (life <= 0f)
            {
                alive = false;
                return;
            }
            alpha = Mathf.Min(1f, Mathf.Min(alpha + RGame.FRAMETIME_ACTUAL * 4f, life));
            rotation += rotation_speed * RGame.FRAMETIME_RATIO;
            UpdateMotionComplex();
            CollideWithBordersSimple();
        }
    }
}
