using UnityEngine;

namespace Ralvelia
{
    /// <summary>
    /// What the save file holds: the fields RGame.SaveToDevice writes and LoadFromDevice reads
    /// back, in the shape XmlSerializer writes.
    /// </summary>
    public class SaveData
    {
        public int option_volume_sfx;
        public int option_volume_music;
        public int opt_vc_size;
        public bool opt_vc_flip;
        public int opt_auto_aim;
        public Vector2[] opt_vc_offset;
        public int aim_buffer;
        public int itexture;
        public int iparticle;
        public int iother;
        public int wave_unlocked;
        public int challenge_unlocked;
        public int wave_start;
        public int challenge;
        public int difficulty;
        public Stats[] stats;
        public long[] achieve_value;
        public bool[] achieve_complete;
        public bool[][] achieve_variety;
        public bool rate_the_game_done;
        public int rate_the_game_kills;
        public bool more_games_used;
    }
}
