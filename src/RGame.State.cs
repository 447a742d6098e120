using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace Ralvelia
{
	/// <summary>
	/// The game's state, its tables and its parts. UnityManager creates it and runs it: the
	/// constructor builds the managers, then InitializeGlobals, InitAtlasUVs, InitDrawing and
	/// Initialize are called once, and Update and Draw once a frame.
	/// </summary>
	public partial class RGame
	{
		// FRAME TIMING
		public static float FRAMETIME_ACTUAL = 1f / 60f;
		public static float FRAMETIME_RATIO = 1f;
		/// <summary>The frame length every per-frame constant was tuned for.</summary>
		public const float FRAMETIME_IDEAL = 1f / 60f;
		/// <summary>The longest step one frame may take; a stall is cut down to this.</summary>
		public const float FRAMETIME_MAXIMUM = 1f / 15f;
		/// <summary>Frames longer than this halve the particle counts.</summary>
		public const float FRAMETIME_TOO_SLOW = 1f / 40f;

		// SCREEN AND INTERFACE LAYOUT (interface units, y down, origin at the centre)
		public static readonly Vector2 SCREEN_CENTER = Vector2.zero;
		public static float UI_TOP = -320f;
		public static float UI_BOTTOM = 320f;
		public static float UI_LEFT = -568.8889f;
		public static float UI_RIGHT = 568.8889f;
		public static float UI_WIDTH;
		public static float UI_HEIGHT;
		public static float UI_SELECT_BUFFER;
		public static float UI_TOUCH_BUFFER;
		public static int NUM_MENU_OPTIONS;
		/// <summary>Glyph table size: every value a byte can take.</summary>
		public const int NUM_TEXT_CHARS = 256;
		/// <summary>The pen is already the glyphs' baseline (FontInfo.InitTextUVs), so there is no extra shift.</summary>
		public const float STRING_OFFSET = 0f;
		public const float SIDE_BORDER = 10f;
		public float z_offset = 0f;
		public const float ARC_SEGMENT = DEGREES_360 / 20f;
		public const int ARC360_SEGMENTS = 32;
		public const int ARC360_SEGMENTS2 = 64;
		public const float DEGREES_ARC3602 = DEGREES_360 / ARC360_SEGMENTS2;
		public const float DEGREES_360 = RGlobal.DEGREES_360;
		public const float DEGREES_180 = RGlobal.DEGREES_180;
		public const float DEGREES_45 = RGlobal.DEGREES_45;
		public const float FADE_TIME = RGlobal.FADE_TIME;
		public const int NUM_SPINNERS = 6;
		public const int MAX_WAVES = 24;
		public const float CHALLENGE_TIME = 240f;

		// ARENA (the wave 1 to 3 size until SpawnManager.SetArenaSize changes it)
		public float ARENA_WIDTH = 1200f;
		public float ARENA_HEIGHT = 700f;
		public float ARENA_CORNER = 100f;
		public float ARENA_CORNER2 = 200f;
		public float ARENA_LEFT = -600f;
		public float ARENA_RIGHT = 600f;
		public float ARENA_TOP = -350f;
		public float ARENA_BOTTOM = 350f;
		public static readonly Vector2 ARENA_CENTER = Vector2.zero;

		// COLOURS
		public Color C_white = new Color(1f, 1f, 1f);
		public Color C_bg_fill = new Color(0.02f, 0.06f, 0.14f);
		public Color C_blue0 = new Color(0.78f, 0.92f, 1f);
		public Color C_blue1 = new Color(0.25f, 0.68f, 1f);
		public Color C_blue1h = new Color(0.45f, 0.78f, 1f);
		public Color C_blue2 = new Color(0.05f, 0.24f, 0.52f);
		public Color C_blue2h = new Color(0.12f, 0.36f, 0.68f);
		public Color C_blue3 = new Color(0.03f, 0.16f, 0.38f);
		public Color C_blue4 = new Color(0.6f, 0.85f, 1f);
		public Color C_blue5 = new Color(0.35f, 0.72f, 1f);
		public Color C_blue6 = new Color(0.15f, 0.5f, 0.9f);
		public Color C_orange2 = new Color(0.55f, 0.2f, 0.02f);
		public Color C_orange3 = new Color(0.7f, 0.3f, 0.05f);
		public Color C_orange4 = new Color(0.85f, 0.42f, 0.08f);
		public Color C_orange5 = new Color(1f, 0.55f, 0.1f);
		public Color C_orange6 = new Color(1f, 0.68f, 0.25f);
		public Color C_red0 = new Color(1f, 0.55f, 0.5f);
		public Color C_red1 = new Color(1f, 0.25f, 0.2f);
		public Color C_red2 = new Color(0.6f, 0.05f, 0.05f);
		public Color C_yellow4 = new Color(1f, 0.8f, 0.2f);
		public Color C_yellow5 = new Color(1f, 0.88f, 0.35f);
		public Color C_yellow6 = new Color(1f, 0.95f, 0.6f);
		public Color C_yellow7 = new Color(1f, 1f, 0.8f);

		// DIFFICULTY TABLES: 0 Manual, 1 Easy, 2 Medium, 3 Hard, 4 Lightning, 5 Armored, 6 Supersonic
		public float[] d_aim_acc = { 0.12f, 0.12f, 0.1f, 0.08f, 0.08f, 0.08f, 0.06f };
		public float[] d_aim_cap = { 0.12f, 0.12f, 0.1f, 0.08f, 0.09f, 0.08f, 0.07f };
		public float[] d_boss3_spin = { 0.2f, 0.22f, 0.26f, 0.3f, 0.36f, 0.3f, 0.4f };
		public float[] d_boss_hp = { 0.5f, 0.6f, 0.8f, 1f, 1f, 2f, 1.2f };
		public float[] d_coop_dmg = { 1f, 1f, 0.9f, 0.8f, 0.8f, 0.8f, 0.75f };
		public float[] d_enemy_mass = { 1f, 1f, 1f, 1f, 1f, 1.5f, 1f };
		public float[] d_inv_period = { 1.5f, 1.4f, 1.2f, 1f, 0.8f, 1f, 0.7f };
		public float[] d_mild_hp = { 0.5f, 0.6f, 0.8f, 1f, 1f, 2f, 1f };
		public float[] d_move_speed = { 0.7f, 0.8f, 0.9f, 1f, 1.35f, 1f, 1.6f };
		public float[] d_proj_speed = { 0.7f, 0.8f, 0.9f, 1f, 1.35f, 1f, 1.6f };
		public float[] d_refire_rate = { 1.6f, 1.4f, 1.2f, 1f, 0.8f, 1f, 0.7f };
		public float[] d_spawn_speed = { 0.75f, 0.85f, 0.95f, 1f, 1.25f, 1f, 1.4f };
		public float[] d_star_bonus = { 1.3f, 1.2f, 1.1f, 1f, 0.9f, 1f, 0.8f };
		public float[] d_tough_hp = { 0.5f, 0.6f, 0.8f, 1f, 1f, 2f, 1.2f };
		public int[] d_ultra_score = { 0, 5, 10, 15, 20, 10, 40 };
		public int[] d_wave_shorten = { 2, 2, 1, 0, 0, 0, 0 };
		public int[] d_score_bonus = { 0, 1000, 2000, 3000, 4000, 2000, 8000 };
		public string[] d_name = { "MANUAL", "EASY", "MEDIUM", "HARD", "LIGHTNING", "ARMORED", "SUPERSONIC" };
		/// <summary>Extra enemies per spawn, by enemy type and difficulty.</summary>
		public int[,] d_spawn_bonus = new int[(int)EnemyType.ET_NUM_ENEMY_TYPES, 7];
		/// <summary>Score multiplier by the weighted number of cheats in use.</summary>
		public float[] score_modifier = { 1f, 0.5f, 0.35f, 0.25f, 0.15f, 0.1f, 0.05f };

		// STRING TABLES
		public string[,] challenge_strings = {
			{ "SWARM LIGHT", "Survive 4 minutes of light swarms" },
			{ "SHOOTER LIGHT", "Survive 4 minutes of light gunners" },
			{ "SWARM HEAVY", "Survive 4 minutes of heavy swarms" },
			{ "SHOOTER HEAVY", "Survive 4 minutes of heavy gunners" },
			{ "VARIETY HOUR", "Survive 4 minutes of every enemy" },
			{ "BOSS RUSH", "Survive 4 minutes of bosses" } };
		public string[,] unlock_challenge_strings = {
			{ "LOCKED", "Always open" },
			{ "LOCKED", "Clear wave 4 of the campaign to unlock" },
			{ "LOCKED", "Clear wave 8 of the campaign to unlock" },
			{ "LOCKED", "Clear wave 12 of the campaign to unlock" },
			{ "LOCKED", "Clear wave 16 of the campaign to unlock" },
			{ "LOCKED", "Clear wave 20 of the campaign to unlock" } };
		public string[,] cheat_strings = {
			{ "POWER SHOT", "Shots do 2.5 times the damage" },
			{ "INVULNERABLE", "Nothing can hurt you" },
			{ "RAPID FIRE", "Weapons fire faster" },
			{ "RAPID CHARGE", "Ultrafire charges faster" },
			{ "SUPER SPEED", "Your ship moves faster" },
			{ "STAR POWER", "Stars fill the bomb meter 2.5 times faster" } };
		public string[,] unlock_cheat_strings = {
			{ "LOCKED", "Not unlocked yet" },
			{ "LOCKED", "Not unlocked yet" },
			{ "LOCKED", "Not unlocked yet" },
			{ "LOCKED", "Not unlocked yet" },
			{ "LOCKED", "Not unlocked yet" },
			{ "LOCKED", "Not unlocked yet" } };
		public bool[] cheats_unlocked = new bool[6];
		public string[,] difficulty_strings = {
			{ "MANUAL", "Practice: no score, slow and weak enemies" },
			{ "EASY", "Slow enemies, long recovery, half score" },
			{ "MEDIUM", "A fair fight" },
			{ "HARD", "Tougher enemies, shorter recovery" },
			{ "LIGHTNING", "Everything moves much faster" },
			{ "ARMORED", "Enemies take twice the damage, half score" },
			{ "SUPERSONIC", "The fastest of all, double score" } };
		public string[,] unlock_difficulty_strings = {
			{ "LOCKED", "" },
			{ "LOCKED", "" },
			{ "LOCKED", "" },
			{ "LOCKED", "" },
			{ "LOCKED", "" },
			{ "LOCKED", "Complete all 24 waves to unlock" },
			{ "LOCKED", "Complete all 24 waves to unlock" } };
		public string[] weapon_names = { "VULCAN", "HUNTER", "LANCER", "SPREAD", "IMPULSE", "REFLEX" };
		public string[] fun_strings = {
			"NICE START!", "GOOD SHOOTING!", "KEEP IT UP!", "SWARM CLEARED!",
			"ON A ROLL!", "SHARP AIM!", "STILL STANDING!", "BOSS DOWN!",
			"HALFWAY HOME!", "NOTHING STOPS YOU!", "TOO FAST FOR THEM!", "SWARM CRUSHED!",
			"UNTOUCHABLE!", "PURE SKILL!", "HOLDING THE LINE!", "SECOND BOSS DOWN!",
			"ALMOST THERE!", "STAR PILOT!", "LEGENDARY!", "SWARM ERASED!",
			"FINAL STRETCH!", "WHAT A RUN!", "ONE MORE!", "ALL BOSSES DOWN!" };

		// DRAWING STATE
		public UnityRenderLayer[] url;
		public UnityRenderLayer url_drawing;
		public GameAtlas[] atlas;
		public GameAtlas cur_atlas;
		public FontInfo[] font;
		public FontInfo cur_font;
		public Vector3[] vertices;
		public Vector2[] UVs;
		public Color[] colors;
		public int numTotalQuads;
		public int quadIndex;
		public int start_index;
		public float[] spin_rot = new float[NUM_SPINNERS];
		public float[] spin_rotspd = new float[NUM_SPINNERS];
		public float[] spin_life = new float[NUM_SPINNERS];
		public float[] spin_alpha = new float[NUM_SPINNERS];
		public float[] spin_width = new float[NUM_SPINNERS];
		public float ui_spinners = 0f;

		// PARTS
		public UnityManager game_manager;
		public UnityAudioLayer audio;
		public Camera camera;
		public Controller controller;
		public PlayerManager player_manager;
		public EnemyManager enemy_manager;
		public ItemManager item_manager;
		public ProjectileManager projectile_manager;
		public SpawnManager spawn_manager;
		public ParticleManager pm_back;
		public ParticleManager pm_front;
		public RingManager pm_ring;
		public UIManager[] ui_manager;
		public Achievements achievements;
		public Stats[] stats;

		// GAME AND MENU STATE
		public GameState game_state;
		public GameState next_game_state;
		public int sub_state;
		public int micro_state;
		public int menu_state;
		public int pause_state;
		public float state_timer;
		public float pause_timer;
		public int menu_selection = -1;
		public int mouse_menu_selection = -1;
		public int menu_ui;
		public bool menu_use_mouse;
		public bool mouse_locked;
		public bool paused;
		public int stage_select;
		public int challenge = -1;
		public int challenge_unlocked = 0;
		public int wave_num = 1;
		public int wave_start = 1;
		public int wave_unlocked = 1;
		public int difficulty = 2;
		public float wave_timer;
		public bool respawn_player;
		public bool loaded_weapons;
		public bool showed_controls;
		public float achieve_timer;

		// SCORE, BONUSES, CHEATS
		public long score_total;
		public long wave_start_score;
		public float score_mod = 1f;
		public float star_bonus;
		public bool star_powered;
		public bool turbo;
		public float ultra_flash;
		public float bg_fill_flash;
		public float death_filter;
		public float pulse_out2;
		float pulse_phase;
		public int kills_in_a_row;
		public int kill_streak;
		public int num_cheats;
		public int pure_cheats;
		public bool cheat_damage;
		public bool cheat_invulnerable;
		public bool cheat_rapid_fire;
		public bool cheat_rapid_charge;
		public bool cheat_super_speed;
		public bool cheat_star_power;
		public bool cheat_modified;
		public bool rate_the_game_done;
		/// <summary>Lifetime kills after which the main menu asks for a rating.</summary>
		public int rate_the_game_kills = 5000;

		// OPTIONS
		public int option_volume_sfx = 3;
		public int option_volume_music = 3;
		public int opt_vc_size = 1;
		public bool opt_vc_flip;
		public int opt_auto_aim;
		/// <summary>Custom touch-button positions for buttons 0..3; zero keeps the default place.</summary>
		public Vector2[] opt_vc_offset = new Vector2[4];
		public int aim_buffer = 1;
		public float[] aim_buffer_max = { 60f, 90f, 120f };
		public float aim_max;

		// MUSIC AND SOUND BOOKKEEPING
		public int music_cur_track = -1;
		public int music_next_track = -1;
		public float music_fade_amt;
		public float music_fade_speed = 2f;
		public bool music_fade_out;
		public float music_volume;
		public bool audio_boss_dying;
		public bool audio_damaged;
		public bool audio_death;
		public float audio_done;
		public int sound_star;

		// MISC
		public bool[] alternating;
		public RaycastHit raycast_hit;
		public int frame_counter_2;
		public int frame_counter_3;
		public bool slow_frametime;
		public bool draw_debug;
		public bool disable_pause_button;
		public bool tutorial_switched_weapons;
		public int stats_enemies_destroyed;
		public int stats_shots_fired;
		public float stats_seconds_played;

		public const string SAVE_FILE = "save.xml";

		public RGame(UnityManager gm)
		{
			game_manager = gm;
			audio = gm.audio_layer_script;
			camera = new Camera(this);
			controller = new Controller(this);
			player_manager = new PlayerManager(this);
			enemy_manager = new EnemyManager(this);
			item_manager = new ItemManager(this);
			projectile_manager = new ProjectileManager(this);
			spawn_manager = new SpawnManager(this);
			pm_back = new ParticleManager(this);
			pm_front = new ParticleManager(this);
			pm_ring = new RingManager(this);
			ui_manager = new UIManager[(int)UILayerTypes.NUM_LAYER_TYPES];
			for (int i = 0; i < ui_manager.Length; i++)
			{
				ui_manager[i] = new UIManager(this, i);
			}
			// The fast difficulties bring one more of each small enemy per spawn.
			EnemyType[] small = { EnemyType.ET_FLOATER, EnemyType.ET_FLOATER2, EnemyType.ET_HORDE, EnemyType.ET_CREEPER };
			foreach (EnemyType et in small)
			{
				d_spawn_bonus[(int)et, 4] = 1;
				d_spawn_bonus[(int)et, 6] = 1;
			}
		}

		/// <summary>
		/// Per-frame upkeep of the menus and of play (not while paused): the frame counters, the
		/// menu highlight pulse, the fading flashes, particles and rings outside play (play updates
		/// its own), and the seconds of play that the campaign table records.
		/// </summary>
		public void BackgroundUpdate()
		{
			frame_counter_2 = (frame_counter_2 + 1) % 2;
			frame_counter_3 = (frame_counter_3 + 1) % 3;
			pulse_phase = (pulse_phase + FRAMETIME_ACTUAL * 4f) % DEGREES_360;
			pulse_out2 = 0.5f + 0.5f * Mathf.Sin(pulse_phase);
			bg_fill_flash = Mathf.Max(0f, bg_fill_flash - FRAMETIME_ACTUAL * 2f);
			ultra_flash = Mathf.Max(0f, ultra_flash - FRAMETIME_ACTUAL * 2f);
			death_filter = Mathf.Max(0f, death_filter - FRAMETIME_ACTUAL);
			if (game_state == GameState.GS_GAMEPLAY)
			{
				if (sub_state == (int)GameSubState.GAMEPLAY)
				{
					stats_seconds_played += FRAMETIME_ACTUAL;
				}
			}
			else
			{
				pm_back.Update();
				pm_front.Update();
				pm_ring.Update();
			}
		}

		/// <summary>
		/// The menu shown while paused: RESUME [0] or QUIT [1], and QUIT asks END GAME? YES [0] or
		/// NO [1]. Only this menu and the camera move while paused.
		/// </summary>
		public void PauseMenu()
		{
			if (pause_state != 0 && pause_state != 4)
			{
				MouseSelectUpdate();
			}
			pause_timer += FRAMETIME_ACTUAL;
			switch (pause_state)
			{
				case 0:
					ui_manager[2].CreateUIElement(SCREEN_CENTER, 7500, UIElementType.PAUSE_MENU);
					pause_state = 1;
					pause_timer = 0f;
					menu_selection = MenuSelectDefault(0);
					NUM_MENU_OPTIONS = 2;
					break;
				case 1:
					ControllerMenu();
					if (controller.PushedSelect(0) && menu_selection > -1)
					{
						switch (menu_selection)
						{
							case 0: // RESUME (an achievement pop-up on this layer stays)
								ui_manager[2].DestroyType(UIElementType.PAUSE_MENU);
								if (!ui_manager[1].TypeExists(UIElementType.TOUCH_CONTROLS))
								{
									ui_manager[1].CreateUIElement(Vector2.zero, 1500, UIElementType.TOUCH_CONTROLS);
								}
								paused = false;
								menu_selection = -1;
								audio.PlayCue(CT.MENU_SELECT, 1f, 0f);
								break;
							case 1: // QUIT: ask first
								pause_state = 3;
								pause_timer = 0f;
								menu_selection = MenuSelectDefault(1);
								audio.PlayCue(CT.MENU_SELECT, 1f, 0f);
								break;
						}
					}
					break;
				case 3:
					ControllerMenu();
					if (controller.PushedSelect(1) && menu_selection > -1)
					{
						switch (menu_selection)
						{
							case 0: // YES: fade out, then end the run
								ui_manager[2].DestroyAll();
								pause_state = 4;
								pause_timer = 0f;
								audio.PlayCue(CT.MENU_SELECT, 1f, 0f);
								break;
							case 1: // NO: back to the pause choices
								pause_state = 1;
								pause_timer = 0f;
								menu_selection = MenuSelectDefault(0);
								audio.PlayCue(CT.MENU_SELECT, 1f, 0f);
								break;
						}
					}
					break;
				case 4:
					bg_fill_flash = pause_timer / FADE_TIME;
					if (pause_timer > FADE_TIME)
					{
						ReturnToMenu();
					}
					break;
			}
			ui_manager[2].Update(true);
			camera.Update();
		}

		/// <summary>
		/// Ends the run: clears everything in play and the interface, and goes to the main menu.
		/// </summary>
		public void ReturnToMenu()
		{
			ResetGameplay(true);
			paused = false;
			stats_seconds_played = 0f;
			stats_enemies_destroyed = 0;
			next_game_state = GameState.GS_MAIN_MENU;
			sub_state = 0;
			state_timer = 0f;
			menu_selection = -1;
		}

		/// <summary>Signs in to the game services and hands them what was earned before.</summary>
		public void StartGameServices()
		{
			GameServices.SignIn();
			ForcePreviousAchievements();
		}

		/// <summary>
		/// Marks every achievement whose goal is already reached as complete, without a pop-up,
		/// and reports the complete ones to the game services.
		/// </summary>
		public void ForcePreviousAchievements()
		{
			for (int i = 0; i < achievements.achieve_complete.Length; i++)
			{
				if (achievements.achieve_value[i] >= achievements.achieve_goal[i])
				{
					achievements.achieve_complete[i] = true;
				}
				if (achievements.achieve_complete[i])
				{
					GameServices.SetAchievementComplete(i);
				}
			}
		}

		public static string SavePath()
		{
			return Path.Combine(Application.persistentDataPath, SAVE_FILE);
		}

		/// <summary>
		/// Writes the options, graphics levels, progress, score tables and achievements to the save
		/// file. The touch buttons' current places are kept as opt_vc_offset.
		/// </summary>
		public void SaveToDevice()
		{
			for (int i = 0; i < opt_vc_offset.Length; i++)
			{
				opt_vc_offset[i] = controller.touch_button[i].pos;
			}
			SaveData d = new SaveData();
			d.option_volume_sfx = option_volume_sfx;
			d.option_volume_music = option_volume_music;
			d.opt_vc_size = opt_vc_size;
			d.opt_vc_flip = opt_vc_flip;
			d.opt_auto_aim = opt_auto_aim;
			d.opt_vc_offset = opt_vc_offset;
			d.aim_buffer = aim_buffer;
			d.itexture = UnityManager.itexture;
			d.iparticle = UnityManager.iparticle;
			d.iother = UnityManager.iother;
			d.wave_unlocked = wave_unlocked;
			d.challenge_unlocked = challenge_unlocked;
			d.wave_start = wave_start;
			d.challenge = challenge;
			d.difficulty = difficulty;
			d.stats = stats;
			d.achieve_value = achievements.achieve_value;
			d.achieve_complete = achievements.achieve_complete;
			d.achieve_variety = achievements.achieve_variety;
			d.rate_the_game_done = rate_the_game_done;
			d.rate_the_game_kills = rate_the_game_kills;
			d.more_games_used = MoreGames.used;
			Directory.CreateDirectory(Application.persistentDataPath);
			using (FileStream f = File.Create(SavePath()))
			{
				new XmlSerializer(typeof(SaveData)).Serialize(f, d);
			}
			Debug.Log("SAVED TO " + SavePath());
		}

		/// <summary>
		/// Reads the save file back. With no file, or one that cannot be read, everything keeps
		/// its default.
		/// </summary>
		public void LoadFromDevice()
		{
			if (!File.Exists(SavePath()))
			{
				return;
			}
			SaveData d;
			try
			{
				using (FileStream f = File.OpenRead(SavePath()))
				{
					d = (SaveData)new XmlSerializer(typeof(SaveData)).Deserialize(f);
				}
			}
			catch (InvalidOperationException e)
			{
				Debug.Log("SAVE FILE NOT READ, DEFAULTS KEPT: " + e.Message);
				return;
			}
			option_volume_sfx = d.option_volume_sfx;
			option_volume_music = d.option_volume_music;
			opt_vc_size = d.opt_vc_size;
			opt_vc_flip = d.opt_vc_flip;
			opt_auto_aim = d.opt_auto_aim;
			opt_vc_offset = d.opt_vc_offset;
			aim_buffer = d.aim_buffer;
			UnityManager.itexture = d.itexture;
			UnityManager.iparticle = d.iparticle;
			UnityManager.iother = d.iother;
			wave_unlocked = d.wave_unlocked;
			challenge_unlocked = d.challenge_unlocked;
			wave_start = d.wave_start;
			challenge = d.challenge;
			difficulty = d.difficulty;
			stats = d.stats;
			achievements.achieve_value = d.achieve_value;
			achievements.achieve_complete = d.achieve_complete;
			achievements.achieve_variety = d.achieve_variety;
			rate_the_game_done = d.rate_the_game_done;
			rate_the_game_kills = d.rate_the_game_kills;
			if (d.more_games_used)
			{
				MoreGames.SetMoreGamesUsed();
			}
			Debug.Log("LOADED FROM " + SavePath());
		}
	}
}
