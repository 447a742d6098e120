/*
 * Names sound cues by casting SoundEffect values to int, so callers can hand a value such as
 * CT.MENU_SELECT straight to the audio layer, as the pause menu does with PlayCue.
 */
using UnityEngine;

namespace Ralvelia
{
    /// <summary>
    /// Sound cues by name. Each is a SoundEffect value, passed as int to the audio layer.
    /// </summary>
    public static class CT
    {
        /// <summary>
        /// The names do not always follow their SoundEffect members: EXPLODE is player_death1 and
        /// LANCE is fire_lancer1.
        /// </summary>
        public const int EXPLODE = (int)SoundEffect.player_death1;
        public const int PLYRHIT = (int)SoundEffect.player_damage1;
        public const int HEALTH = (int)SoundEffect.player_heal1;
        public const int CHARGE = (int)SoundEffect.charge_up1;
        public const int NEWGUN = (int)SoundEffect.player_switch1;
        public const int MENU_SELECT = (int)SoundEffect.ui_select1;
        public const int SPLITFIRE = (int)SoundEffect.fire_hunter1;
        public const int MULTIFIRE = (int)SoundEffect.fire_spread1;
        public const int COAXFIRE = (int)SoundEffect.fire_vulcan1;
        public const int LANCE = (int)SoundEffect.fire_lancer1;
        public const int IMPULSEFIRE = (int)SoundEffect.fire_impulse1;
        public const int REFLEXFIRE = (int)SoundEffect.fire_reflex1;
    }
}
