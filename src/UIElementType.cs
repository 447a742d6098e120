/*
 * UI element kinds valued 0 to 26, with NUM_UIELEMENT_TYPES equal to 27; a default value is
 * PAUSE_MENU.
 */
using UnityEngine;

namespace Ralvelia
{
    public enum UIElementType
    {
        PAUSE_MENU,
        MAIN_MENU,
        JUST_TEXT,
        JUST_TEXT_MINOR,
        CREDIT,
        CREDIT_TITLE,
        WAVE_SELECT,
        CHALLENGE_SELECT,
        DIFFICULTY_SELECT,
        MORE_GAMES,
        GRAPHICS_MENU,
        /// <summary>
        /// DEATH_MENU is 11; later members are numbered by position, so inserting one above shifts
        /// them all.
        /// </summary>
        DEATH_MENU, 
        PLAYER_STATUS_FG,
        PLAYER_STATUS_BG,
        BOSS_METER,
        GROWING_TITLE,
        WAVE_TITLE,
        ENCOURAGEMENT,
        ROUND_BONUS,
        OVERLAY_GLOW,
        ACHIEVEMENT_ADD,
        ACHIEVEMENT_MENU,
        OPTIONS_MENU,
        ADJUST_MENU,
        RULES_OVERLAY,
        CONTROLS_OVERLAY,
        TOUCH_CONTROLS,
        NUM_UIELEMENT_TYPES
    }
}
