using UnityEngine;

namespace Ralvelia
{
    /// <summary>
    /// What the engine starts. Awake builds, in code, what a scene would hold: the cameras, the
    /// two render layers, the audio layer and the box that pointer rays hit. Start creates the game
    /// and sets it going; Update runs and draws one frame. It also holds the device settings the
    /// game reads: the graphics levels and whether this is a tablet.
    /// </summary>
    public class UnityManager : MonoBehaviour
    {
        public const int TEXTURE_MIN = 0;
        public const int TEXTURE_MAX = 2;
        public const int PARTICLE_MIN = 0;
        public const int PARTICLE_MAX = 3;
        public const int OTHER_MIN = 0;
        public const int OTHER_MAX = 1;
        /// <summary>Atlas texture side at the lowest texture level; each level doubles it.</summary>
        public const int TEXTURE_LOW_SIZE = 512;

        public static int itexture;
        public static int iparticle;
        public static int iother;
        public static bool tablet;

        public UnityRenderLayer[] render_layer_script;
        public UnityCamera camera_script;
        public UnityAudioLayer audio_layer_script;
        public Collider box;
        public RGame game;

        void Awake()
        {
            itexture = TEXTURE_MAX;
            iparticle = 2;
            iother = OTHER_MAX;
            tablet = false;

            GameObject cam = new GameObject("Camera");
            camera_script = cam.AddComponent<UnityCamera>();
            camera_script.camera = cam.AddComponent<UnityEngine.Camera>();
            camera_script.overlay_camera = new GameObject("OverlayCamera").AddComponent<UnityEngine.Camera>();
            camera_script.InitCameras();

            render_layer_script = new UnityRenderLayer[(int)RenderLayers.NUM_RENDER_LAYERS];
            for (int i = 0; i < render_layer_script.Length; i++)
            {
                render_layer_script[i] = new GameObject(((RenderLayers)i).ToString()).AddComponent<UnityRenderLayer>();
            }

            audio_layer_script = new GameObject("Audio").AddComponent<UnityAudioLayer>();
            audio_layer_script.InitAudio();

            // The box covers the whole interface plane, so every pointer ray from the overlay
            // camera hits it at the interface point under the pointer.
            BoxCollider b = new GameObject("Box").AddComponent<BoxCollider>();
            b.size = new Vector3(RGame.UI_RIGHT * 4f, UnityCamera.UI_HALF_HEIGHT * UnityCamera.ui_ratio * 4f, 1f);
            box = b;
        }

        void Start()
        {
            game = new RGame(this);
            game.controller.use_touch = Input.touchSupported;
            game.InitializeGlobals();
            game.InitAtlasUVs();
            game.InitDrawing();
            game.Initialize();
            LoadDefaultTextures();
        }

        void Update()
        {
            game.Update();
            game.Draw();
        }

        /// <summary>Gives both layers a blank atlas texture of the size the texture level asks for.</summary>
        public void LoadDefaultTextures()
        {
            int size = TEXTURE_LOW_SIZE << itexture;
            Texture2D atlas_texture = new Texture2D(size, size);
            foreach (UnityRenderLayer layer in render_layer_script)
            {
                layer.texture = atlas_texture;
            }
            Debug.Log("TEXTURES: atlas " + size + "x" + size);
        }
    }
}
