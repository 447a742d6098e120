/*
 * Declares two enums in the global namespace rather than in Ralvelia, so code in any namespace can
 * name MusicClip and SoundEffect without a using directive. Both number their members implicitly
 * from 0 and end with a member that equals the count of those before it.
 */
using UnityEngine;

/// <summary>
/// MENU is 0, so a default MusicClip is MENU; NUM_MUSIC_CLIPS equals 5.
/// </summary>
public enum MusicClip
{
    MENU,
    GAMEPLAY1,
    GAMEPLAY2,
    GAMEPLAY3,
    ENDING,
    NUM_MUSIC_CLIPS
}

/// <summary>
/// Members are ordered alphabetically with implicit values, so inserting one shifts every later
/// value by one; NUM_SOUNDEFFECTS stays last as the count (67).
/// </summary>
public enum SoundEffect
{
    /// <summary>
    /// The underscore-prefixed names sort first because underscore comes before lowercase letters;
    /// _boss_destroy is 0, ui_back1 is 61 and wave_start is 66, one below the count.
    /// </summary>
    _boss_destroy,
    _enemy_destroy,
    boss_dying0,
    boss_dying1,
    boss_explode1,
    boss_explode2,
    boss_explode3,
    boss_spawn1,
    charge_fire1,
    charge_fire2,
    charge_up1,
    charge_up2,
    enemy_destroy1,
    enemy_destroy2,
    enemy_destroy3,
    enemy_destroy4,
    enemy_explode1,
    enemy_explode2,
    enemy_explode3,
    enemy_explode4,
    enemy_explode5,
    enemy_explode6,
    enemy_fire1,
    enemy_fire2,
    enemy_fire2and1,
    enemy_fire3,
    enemy_fire3and4,
    enemy_fire4,
    enemy_fire5,
    enemy_hit1,
    enemy_hit2,
    enemy_hit3,
    enemy_spawn1,
    enemy_spawn2,
    fire_hunter1,
    fire_impulse1,
    fire_lancer1,
    fire_reflex1,
    fire_spread1,
    fire_vulcan1,
    joyjoy_hit,
    player_damage1,
    player_death1,
    player_heal1,
    player_spawn1,
    player_switch1,
    powerup_burst1,
    powerup_charge1,
    powerup_hunter1,
    powerup_impulse1,
    powerup_lancer1,
    powerup_reflex1,
    powerup_spawn1,
    powerup_speed1,
    powerup_spread1,
    powerup_star_activate1,
    powerup_star_armor1,
    powerup_upgrade_activate1,
    powerup_upgrade_spawn1,
    powerup_vortex1,
    powerup_vulcan1,
    ui_back1,
    ui_move1,
    ui_select1,
    wave_complete1,
    wave_complete2,
    wave_start,
    NUM_SOUNDEFFECTS
}
