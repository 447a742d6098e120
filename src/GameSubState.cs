/*
 * Twelve gameplay phases valued 0 to 11, with no count member; a default GameSubState is
 * START_GAME.
 */
using UnityEngine;

namespace Ralvelia
{
    public enum GameSubState
    {
        START_GAME,
        SPAWN_PLAYER,
        SPAWN_WAIT,
        SPAWN_WAVE,
        GAMEPLAY,
        WAVE_COMPLETE,
        PLAYER_DEAD,
        RESPAWN_WAIT,
        FINISHED_START,
        FINISHED_WAIT1,
        FINISHED_WAIT2,
        CONTROL_OVERLAY
    }
}
