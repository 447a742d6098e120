/*
 * Twelve screen states valued 0 to 11, with no count member; a default GameState is GS_MAIN_MENU.
 */
using UnityEngine;

namespace Ralvelia
{
    public enum GameState
    {
        GS_MAIN_MENU,
        GS_OPTIONS,
        GS_CHEATS,
        GS_GRAPHICS,
        GS_ADJUST,
        GS_MORE_GAMES,
        GS_ACHIEVEMENTS,
        GS_WAVES_SELECT,
        GS_CHALLENGE_SELECT,
        GS_DIFFICULTY_SELECT,
        GS_RULES,
        GS_GAMEPLAY
    }
}
