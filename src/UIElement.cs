/*
 * Reusable on-screen interface elements for menus, the HUD, banners and credits; each instance is
 * set up by Create, advanced once per frame by Update and rendered by Draw, all switching on its
 * UIElementType. Update drives a shared fade (alpha rises while fade_in, falls otherwise) and
 * per-type timers kept in the anim_state fields. When a dying element reaches zero alpha, Update
 * clears alive and decrements its owner's element count in game.ui_manager. Draw routes to a
 * type-specific method built from game draw calls, string helpers that apply alpha and font
 * offsets, and menu item helpers that also hit-test the pointer and write
 * game.mouse_menu_selection. Menu draws are bracketed by StartMenuFade and EndMenuFade, which hand
 * a recorded quad index and a scale to game.PreviousQuadsScale while alpha is below 1.
 */
using UnityEngine;

namespace Ralvelia
{

public class UIElement
{
    /// <summary>
    /// Half-extents of menu items: TestMouseInRect measures them from the item centre, so a small
    /// item's raw hit box is 420 by 48 and a large one 500 by 60 before buffers; the heights are
    /// also reused as icon sizes and row spacings.
    /// </summary>
    public const float I_SMALL_W = 210;
    public const float I_SMALL_H = 24;
    public const float I_LARGE_W = 250;
    public const float I_LARGE_H = 30;
    /// <summary>
    /// Base font sizes; the string helpers multiply them by the caller's scale, so scale 0.8 gives
    /// 28.8 for large text and 16.8 for small.
    /// </summary>
    public const float LARGE_STRING = 36f;
    public const float SMALL_STRING = 21f;
    /// <summary>
    /// Per-unit text nudges multiplied by the font scale, and doubled for large text: at scale 0.8
    /// small text shifts 5.6 down and 1.6 left, large text 11.2 down and 3.2 left.
    /// </summary>
    public const float STRING_OFFSET = 7f; // move down
    public const float STRING_X_OFFSET = -2f;
	/// <summary>
	/// Shared game instance given to the constructor; every draw call, controller read and owner
	/// count update goes through it.
	/// </summary>
	RGame game;

    public int element_num;
    /// <summary>
    /// Selects both the Update branch and the Draw method for this element.
    /// </summary>
    public UIElementType type;
    public int sort;
    /// <summary>
    /// Set true by Initialize and false only when a fade_die element reaches zero alpha in Update;
    /// the owner count decrement is tied to that one transition.
    /// </summary>
    public bool alive;
    public bool menu;
    /// <summary>
    /// Centre of the element in UI coordinates; most draws offset from it, while DrawDeathMenu,
    /// DrawPauseMenu and DrawMenuBG use fixed coordinates instead.
    /// </summary>
    public Vector2 position;
    public float rotation;
    /// <summary>
    /// Fade level in 0..1 driven by Update; every draw multiplies its opacity by it, and
    /// EndMenuFade derives the menu scale from it.
    /// </summary>
    public float alpha;
    /// <summary>
    /// Index into game.ui_manager whose num_elements is decremented when this element dies.
    /// </summary>
    public int owner;
    /// <summary>
    /// fade_in picks the fade direction, fade_die makes reaching zero alpha fatal, and done_fading
    /// is read only by ENCOURAGEMENT to fire its particle burst once.
    /// </summary>
    public bool fade_in;
    public bool fade_die;
    public bool done_fading;
    /// <summary>
    /// Alpha change per unit of RGame.FRAMETIME_ACTUAL; the 2.5 set in Initialize means a full fade
    /// takes frame times adding up to 0.4.
    /// </summary>
    public float fade_speed;

    /// <summary>
    /// Per-type slots: anim_state is usually a phase or timer and anim_state2 a 0..1 pulse from it;
    /// anim_state3 and anim_state4 decay toward 0, anim_state4 doubles as a start delay for CREDIT,
    /// CREDIT_TITLE and ACHIEVEMENT_ADD, and for BOSS_METER anim_state holds the boss health
    /// fraction.
    /// </summary>
    public float anim_state;
    public float anim_state2;
    public float anim_state3;
    public float anim_state4;
    public float anim_state5;
    /// <summary>
    /// Text for the type-specific draws; Create blanks all three before an overload fills them, so
    /// unused ones are empty rather than left from an earlier use.
    /// </summary>
    public string display_string;
    public string display_string2;
    public string display_string3;
    public bool unlocked;
    /// <summary>
    /// Countdown to FadeAndDie for the text, credit and achievement types; the -1 from Initialize
    /// disables it for the text and credit branches, and ACHIEVEMENT_ADD counts only while it is
    /// above 0.
    /// </summary>
    public float death_timer;
    /// <summary>
    /// For ACHIEVEMENT_ADD, a one-shot request to play a sound once alpha passes 0.5; Update clears
    /// it as soon as the sound plays.
    /// </summary>
    public bool flash;
    public bool paused;
    public long total;
    public int tex_index;
    /// <summary>
    /// game.quadIndex as recorded by StartMenuFade and read back by EndMenuFade or EndMenuFadePos;
    /// the pair must bracket the same menu's draw calls within one Draw.
    /// </summary>
    public int start_idx;

    /// <summary>
    /// Base opacity of the in-game touch buttons before element alpha; a button's flash adds up to
    /// 0.1 more.
    /// </summary>
    public float TC_ALPHA = 0.3f;
    /// <summary>
    /// Horizontal gap between owned weapon icons in the HUD row.
    /// </summary>
    public float wpn_offset = 52;

    /// <summary>
    /// Starts inactive; nothing becomes live until a Create overload runs Initialize.
    /// </summary>
    public UIElement(RGame g)
    {
        game = g;
        alive = false;
    }
    /// <summary>
    /// The string overloads run the base Create first, which blanks all strings, and then assign
    /// only the strings they receive.
    /// </summary>
    public void Create(Vector2 pos, int e_num, int s, UIElementType ut, int o, string s1)
    {
        Create(pos, e_num, s, ut, o);

        display_string = s1;
    }
    public void Create(Vector2 pos, int e_num, int s, UIElementType ut, int o, string s1, string s2)
    {
        Create(pos, e_num, s, ut, o);

        display_string = s1;
        display_string2 = s2;
    }
    public void Create(Vector2 pos, int e_num, int s, UIElementType ut, int o, string s1, string s2, string s3)
    {
        Create(pos, e_num, s, ut, o);

        display_string = s1;
        display_string2 = s2;
        display_string3 = s3;
    }
    /// <summary>
    /// Sets placement and identity, blanks the strings and calls Initialize, so one instance can be
    /// reused for any type; fields Initialize leaves alone, such as anim_state5, tex_index and
    /// total, keep whatever value they had.
    /// </summary>
    public void Create(Vector2 pos, int e_num, int s, UIElementType ut, int o)
    {
        position = pos;
        type = ut;

        element_num = e_num;
        sort = s;

        display_string = string.Empty;
        display_string2 = string.Empty;
        display_string3 = string.Empty;

        owner = o;

        Initialize();
    }
    /// <summary>
    /// Resets the shared fade and animation state so every element starts invisible at alpha 0 and
    /// fading in.
    /// </summary>
    public void Initialize()
    {
        alive = true;
        menu = false;
        unlocked = true;

        alpha = 0;
        fade_in = true;
        fade_die = false;
        done_fading = false;
        flash = false;
        paused = true;

        fade_speed = 2.5f;

        anim_state = 0;
        anim_state2 = 0;
        anim_state3 = 0;
        anim_state4 = 0;
        rotation = 0;
        // -1 leaves the death countdown off until a caller sets a positive time.
        death_timer = -1;
    }
    public void PostInitialize()
    {
    }
    /// <summary>
    /// The shared fade runs before the per-type branch, so a branch can override alpha for this
    /// frame, as CREDIT and ACHIEVEMENT_ADD do during their start delay.
    /// </summary>
    public void Update()
    {
        if (fade_in)
        {
            // Both directions clamp, so alpha stays within 0..1 however large a frame step is.
            if (alpha < 1.0f)
                alpha = Mathf.Min(1.0f, alpha + fade_speed * RGame.FRAMETIME_ACTUAL);
        }
        else
        {
            if (alpha > 0.0f)
                alpha = Mathf.Max(0.0f, alpha - fade_speed * RGame.FRAMETIME_ACTUAL);
            else
            {
                // Only elements marked by FadeAndDie die here; one that is merely faded out stays
                // alive at alpha 0, and the alive check stops the owner's count from being
                // decremented again on later frames.
                if (fade_die && alive)
				{
					alive = false;
					game.ui_manager[owner].num_elements--;
				}
            }
        }

        switch (type)
        {
		case UIElementType.GROWING_TITLE:          
            // The step shrinks as anim_state nears 4.25 (rate 4.25 at 0, 0.25 at 4.0), an eased
            // approach that never reaches 4.25, so the title dies once it passes 4.0; continuously
            // that takes ln 17, about 2.83 units of frame time.
            anim_state += RGame.FRAMETIME_ACTUAL * Mathf.Min( 4.25f , (4.25f - anim_state) ) ;
            if ( anim_state > 4.0f )
            {
                FadeAndDie();
            }

            break;

		case UIElementType.OVERLAY_GLOW:          
            // anim_state grows without limit and this branch never ends the element;
            // DrawOverlayGlow scales and brightens with it.
            anim_state += RGame.FRAMETIME_ACTUAL ;

            break;

		case UIElementType.ROUND_BONUS:          
            // Fixed lifetimes: the bonus starts fading out after 3.5 units of frame time, and the
            // wave title below after 3.
            anim_state += RGame.FRAMETIME_ACTUAL ;
            if ( anim_state > 3.5f )
            {
                FadeAndDie();
            }

            break;

		case UIElementType.WAVE_TITLE:          
            anim_state += RGame.FRAMETIME_ACTUAL ;
            if ( anim_state > 3f )
            {
                FadeAndDie();
            }

            break;

		case UIElementType.ENCOURAGEMENT:          
            // anim_state2 counts elapsed time; while fading in, anim_state is set to 4(1 -
            // alpha²), falling from 4 at alpha 0 to 3 at alpha 0.5 and toward 0 at full alpha,
            // which shrinks the glow and text in DrawEncouragement.
            anim_state2 += RGame.FRAMETIME_ACTUAL ;

            if ( (!fade_die) && (alpha < 1.0f ) )
            {
                anim_state = 4f * ( 1.0f - alpha*alpha );
                // Raises the shared background flash to at least alpha², and by 0.01 more each
                // frame, so it rises while the banner appears; DrawPlayerStatusBG reads it.
                game.bg_fill_flash = Mathf.Max( (game.bg_fill_flash + 0.01f) , (alpha*alpha) );
            }
            else if ( (!fade_die) && (!done_fading) )
            {
                // Once alpha reaches 1 the particles are spawned a single time, and done_fading
                // blocks any repeat; this branch never calls FadeAndDie itself.
                game.pm_back.CreateParticles( (int)AtlasIndex0.RING_GRADIENT2, position, 3, 0.05f, 0.1f, 0.06f, 0.11f, 4.0f, 5.5f, game.C_blue1, game.C_white, 2.5f, 3f );
                done_fading = true;
            }

            break;

        case UIElementType.PAUSE_MENU:
            // Menu types share one pattern: a phase advanced by FRAMETIME_RATIO and wrapped at
            // RGlobal.DEGREES_360, a 0..1 sine pulse in anim_state2 (0.5 at phase 0, 1 at π/2),
            // and anim_state3/anim_state4 decaying by 3 per unit of frame time, clamped at 0;
            // pause and death menus pulse at half the rate of the others (0.025 against 0.05).
            anim_state = ( anim_state + (0.025f * RGame.FRAMETIME_RATIO) ) % RGlobal.DEGREES_360;
            anim_state2 = 0.5f + Mathf.Sin( anim_state )*0.5f;
            anim_state3 = Mathf.Max( 0 , anim_state3 - (RGame.FRAMETIME_ACTUAL*3.0f) );
            anim_state4 = Mathf.Max( 0 , anim_state4 - (RGame.FRAMETIME_ACTUAL*3.0f) );

            break;

        case UIElementType.DEATH_MENU:
            anim_state = ( anim_state + (0.025f * RGame.FRAMETIME_RATIO) ) % RGlobal.DEGREES_360;
            anim_state2 = 0.5f + Mathf.Sin( anim_state )*0.5f;
            anim_state3 = Mathf.Max( 0 , anim_state3 - (RGame.FRAMETIME_ACTUAL*3.0f) );
            anim_state4 = Mathf.Max( 0 , anim_state4 - (RGame.FRAMETIME_ACTUAL*3.0f) );

            break;
            
        case UIElementType.MAIN_MENU:
            anim_state = ( anim_state + (0.05f * RGame.FRAMETIME_RATIO) ) % RGlobal.DEGREES_360;
            anim_state2 = 0.5f + Mathf.Sin( anim_state )*0.5f;
            anim_state3 = Mathf.Max( 0 , anim_state3 - (RGame.FRAMETIME_ACTUAL*3.0f) );
            anim_state4 = Mathf.Max( 0 , anim_state4 - (RGame.FRAMETIME_ACTUAL*3.0f) );

            break;

        case UIElementType.WAVE_SELECT:
            anim_state = ( anim_state + (0.05f * RGame.FRAMETIME_RATIO) ) % RGlobal.DEGREES_360;
            anim_state2 = 0.5f + Mathf.Sin( anim_state )*0.5f;
            anim_state3 = Mathf.Max( 0 , anim_state3 - (RGame.FRAMETIME_ACTUAL*3.0f) );
            anim_state4 = Mathf.Max( 0 , anim_state4 - (RGame.FRAMETIME_ACTUAL*3.0f) );

            break;

        case UIElementType.CHALLENGE_SELECT:
            anim_state = ( anim_state + (0.05f * RGame.FRAMETIME_RATIO) ) % RGlobal.DEGREES_360;
            anim_state2 = 0.5f + Mathf.Sin( anim_state )*0.5f;
            anim_state3 = Mathf.Max( 0 , anim_state3 - (RGame.FRAMETIME_ACTUAL*3.0f) );
            anim_state4 = Mathf.Max( 0 , anim_state4 - (RGame.FRAMETIME_ACTUAL*3.0f) );

            break;
            
        case UIElementType.DIFFICULTY_SELECT:
            anim_state = ( anim_state + (0.05f * RGame.FRAMETIME_RATIO) ) % RGlobal.DEGREES_360;
            anim_state2 = 0.5f + Mathf.Sin( anim_state )*0.5f;
            anim_state3 = Mathf.Max( 0 , anim_state3 - (RGame.FRAMETIME_ACTUAL*3.0f) );
            anim_state4 = Mathf.Max( 0 , anim_state4 - (RGame.FRAMETIME_ACTUAL*3.0f) );

            break;

        case UIElementType.JUST_TEXT:
            anim_state = ( anim_state + (0.05f*RGame.FRAMETIME_RATIO) ) % RGlobal.DEGREES_360;
            anim_state2 = 0.5f + Mathf.Sin( anim_state )*0.5f;
            anim_state3 = Mathf.Max( 0 , anim_state3 - (RGame.FRAMETIME_ACTUAL*3.0f) );
            anim_state4 = Mathf.Max( 0 , anim_state4 - (RGame.FRAMETIME_ACTUAL*3.0f) );

            // A timer above -1 counts down and clamps at 0; at 0 FadeAndDie is called, and again
            // on each later frame, which only re-sets the same two flags. Example: death_timer 2
            // starts the fade-out after 2 units of frame time.
            if ( death_timer > -1.0f )
            {
                death_timer = Mathf.Max( 0 , death_timer - RGame.FRAMETIME_ACTUAL );
                if ( death_timer == 0 )
                {
                    FadeAndDie();
                }
            }

            break;

        case UIElementType.JUST_TEXT_MINOR:
            anim_state = ( anim_state + (0.05f*RGame.FRAMETIME_RATIO) ) % RGlobal.DEGREES_360;
            anim_state2 = 0.5f + Mathf.Sin( anim_state )*0.5f;
            anim_state3 = Mathf.Max( 0 , anim_state3 - (RGame.FRAMETIME_ACTUAL*3.0f) );
            anim_state4 = Mathf.Max( 0 , anim_state4 - (RGame.FRAMETIME_ACTUAL*3.0f) );

            if ( death_timer > -1.0f )
            {
                death_timer = Mathf.Max( 0 , death_timer - RGame.FRAMETIME_ACTUAL );
                if ( death_timer == 0 )
                {
                    FadeAndDie();
                }
            }

            break;
            
        case UIElementType.CREDIT:
            anim_state = ( anim_state + (0.05f*RGame.FRAMETIME_RATIO) ) % RGlobal.DEGREES_360;
            anim_state2 = 0.5f + Mathf.Sin( anim_state )*0.5f;
            // anim_state4 is a start delay here, decaying at 1 per unit: while positive, alpha is
            // forced to 0 to hold the credit invisible, and afterwards it scrolls by lowering y
            // 0.75 per FRAMETIME_RATIO, toward negative y where this layout puts its titles.
            anim_state4 = Mathf.Max( 0 , anim_state4 - RGame.FRAMETIME_ACTUAL );

            if ( anim_state4 <= 0.0f )
            {
                position.y -= 0.75f * RGame.FRAMETIME_RATIO;
            }
            else
            {
                alpha = 0;
            }

            if ( death_timer > -1.0f )
            {
                death_timer = Mathf.Max( 0 , death_timer - RGame.FRAMETIME_ACTUAL );
                if ( death_timer == 0 )
                {
                    FadeAndDie();
                }
            }

            break;
            
        case UIElementType.CREDIT_TITLE:
            // Same delay, scroll and countdown as CREDIT.
            anim_state = ( anim_state + (0.05f*RGame.FRAMETIME_RATIO) ) % RGlobal.DEGREES_360;
            anim_state2 = 0.5f + Mathf.Sin( anim_state )*0.5f;
            anim_state4 = Mathf.Max( 0 , anim_state4 - RGame.FRAMETIME_ACTUAL );
            if ( anim_state4 <= 0.0f )
            {
                position.y -= 0.75f * RGame.FRAMETIME_RATIO;
            }
            else
            {
                alpha = 0;
            }
            if ( death_timer > -1.0f )
            {
                death_timer = Mathf.Max( 0 , death_timer - RGame.FRAMETIME_ACTUAL );
                if ( death_timer == 0 )
                {
                    FadeAndDie();
                }
            }

            break;

        case UIElementType.BOSS_METER:         
            // anim_state2 advances a fixed 0.1 per update regardless of frame time; anim_state is
            // refreshed every frame from the enemy manager and read by DrawBossMeter as the fill
            // fraction.
            anim_state2 = ( anim_state2 +  (0.1f)      ) % RGlobal.DEGREES_360;
            anim_state = game.enemy_manager.GetBossHealth(); // used for boss meter

            break;

        case UIElementType.ACHIEVEMENT_ADD:
            // anim_state4 is a delay: while positive, alpha is forced back to 0 after the shared
            // fade raised it, so DrawAchievementAdd draws nothing and the real fade-in begins once
            // the delay runs out.
            if ( anim_state4 > 0 )
            {
                alpha = 0;
                anim_state4 = Mathf.Max( 0 , anim_state4 - RGame.FRAMETIME_ACTUAL );
            }
            else
            {
                // The sound plays once, on the first frame alpha exceeds 0.5 after the delay,
                // because flash is cleared right away.
                if ( flash && (alpha > 0.5f) )
                {
                    flash = false;
                    game.audio.PlayCue( (int)SoundEffect.joyjoy_hit , 1.0f , 0.25f );
                }
                anim_state = ( anim_state + (0.08f*RGame.FRAMETIME_RATIO) ) % RGlobal.DEGREES_360;
                anim_state2 = 0.5f + ( 0.5f *Mathf.Sin( anim_state ) );
                // Unlike the text types, only a positive death_timer counts down here, so 0 or -1
                // keeps the banner up.
                if ( death_timer > 0.0f )
                {
                    death_timer = Mathf.Max( 0 , death_timer - RGame.FRAMETIME_ACTUAL );
                    if ( death_timer <= 0.0f )
                    {
                        FadeAndDie();
                    }
                }
            }
            break;
            
        default:
            // Types without their own branch, such as the options, graphics, achievement and
            // overlay menus and the HUD parts, get the slow menu pulse.
            anim_state = ( anim_state + (0.025f * RGame.FRAMETIME_RATIO) ) % RGlobal.DEGREES_360;
            anim_state2 = 0.5f + Mathf.Sin( anim_state )*0.5f;
            anim_state3 = Mathf.Max( 0 , anim_state3 - (RGame.FRAMETIME_ACTUAL*3.0f) );
            anim_state4 = Mathf.Max( 0 , anim_state4 - (RGame.FRAMETIME_ACTUAL*3.0f) );

            break;
        }

    }
    public void FadeAndDie() // starts the end fading process for this UI element
    {
        // Reversing the fade and marking death lets Update fade alpha down from its current value
        // and retire the element at 0; repeated calls change nothing further.
        fade_die = true;
        fade_in = false;
    }
    public void Draw()
    {
        // Pure dispatch on type; a type without a case draws nothing, and TOUCH_CONTROLS takes the
        // in-game form with not_pause false.
        switch (type)
        {
        case UIElementType.CONTROLS_OVERLAY:    DrawControlsOverlay();  break;
        case UIElementType.RULES_OVERLAY:       DrawRulesOverlay();     break;
        case UIElementType.DEATH_MENU:          DrawDeathMenu();        break;
        case UIElementType.PAUSE_MENU:          DrawPauseMenu();        break;
        case UIElementType.DIFFICULTY_SELECT:   DrawDifficultySelect(); break;
        case UIElementType.MAIN_MENU:           DrawMainMenu();         break;
        case UIElementType.JUST_TEXT:           DrawJustText();         break;
        case UIElementType.JUST_TEXT_MINOR:     DrawJustTextMinor();    break;
        case UIElementType.CREDIT:              DrawCredit();           break;
        case UIElementType.CREDIT_TITLE:        DrawCreditTitle();      break;

        case UIElementType.OPTIONS_MENU:        DrawOptionsMenu();      break;
        case UIElementType.ADJUST_MENU:         DrawAdjustMenu();       break;
        case UIElementType.GRAPHICS_MENU:       DrawGraphicsMenu();     break;
        case UIElementType.MORE_GAMES:          DrawMoreGames();        break;
        case UIElementType.WAVE_SELECT:         DrawWaveSelect();       break;
        case UIElementType.CHALLENGE_SELECT:    DrawChallengeSelect();  break;
        case UIElementType.ACHIEVEMENT_MENU:    DrawAchievementMenu();  break;
        case UIElementType.ACHIEVEMENT_ADD:     DrawAchievementAdd();   break;
        case UIElementType.PLAYER_STATUS_FG:    DrawPlayerStatusFG();   break;
        case UIElementType.PLAYER_STATUS_BG:    DrawPlayerStatusBG();   break;
        case UIElementType.BOSS_METER:          DrawBossMeter();        break;

        case UIElementType.GROWING_TITLE:       DrawGrowingTitle();     break;
        case UIElementType.WAVE_TITLE:          DrawWaveTitle();        break;
        case UIElementType.ROUND_BONUS:         DrawRoundBonus();       break;
        case UIElementType.ENCOURAGEMENT:       DrawEncouragement();    break;
        case UIElementType.OVERLAY_GLOW:        DrawOverlayGlow();      break;
        case UIElementType.TOUCH_CONTROLS:      DrawTouchControls();    break;
        }
    }
    /// <summary>
    /// Draws the five buttons from game.controller.touch_button: 0 move, 1 fire, 2 switch, 3 ultra,
    /// 4 the pause icon. not_pause true is the layout form used by DrawAdjustMenu: it draws even
    /// with a gamepad, brightens every button, labels move and fire, skips button 4 and never dims
    /// switch or ultra.
    /// </summary>
    public void DrawTouchControls(bool not_pause = false)
    {
        if ( game.controller.use_gamepad && (!not_pause)  )
        {
            return;
        }
        int i;
        TouchButton button;
        Color c;
        for (i = 0; i < 5; i++)
        {
            button = game.controller.touch_button[i];
            c = Color.Lerp( game.C_blue0 , game.C_white , button.flash);
            // Opacity is (0.3 + 0.1×flash)×alpha; layout mode turns it into 0.1×alpha plus twice
            // that, so at alpha 1 and flash 0 it goes from 0.3 to 0.7.
            c.a = ( TC_ALPHA + (0.1f*button.flash) ) * alpha;
            if ( not_pause )
            {
                c.a = ( 0.1f * alpha) + (c.a * 2.0f);
            }
            if ( i == 1 )
            {
                game.DrawQuadUI( button.pos , 90 , 90 , c , c.a , button.tex_index , EdgeFade.NONE );
                if ( not_pause )
                {
                    DrawStringSmall( "FIRE" , button.pos , 0.8f , StringOffset.CENTER , c , (c.a*0.5f) );
                }
                else
                {
                    // In play, a small glow is drawn 40 times vj_pos_right away from the button
                    // centre; the move button does the same with vj_pos_left.
                    game.DrawQuadUI( button.pos + game.controller.vj_pos_right*40 , I_LARGE_H , I_LARGE_H , c , (c.a*0.5f) , (int)AtlasIndex0.CIRCLE_GLOW2 , EdgeFade.NONE );
                }
            }
            else if ( i == 0 )
            {
                game.DrawQuadUI( button.pos , 90 , 90 , c , c.a , button.tex_index , EdgeFade.NONE );

                if ( not_pause )
                {
                    DrawStringSmall( "MOVE" , button.pos , 0.8f , StringOffset.CENTER , c , (c.a*0.5f) );
                }
                else
                {
                    game.DrawQuadUI( button.pos + game.controller.vj_pos_left*40 , I_LARGE_H , I_LARGE_H , c , (c.a*0.5f) , (int)AtlasIndex0.CIRCLE_GLOW2 , EdgeFade.NONE );
                }
            }
            else if ( i == 3 ) // ultra
            {
                // The ultra button dims to 30% while the meter is empty, and the switch button
                // below while fewer than two weapons are held; layout mode skips both checks.
                if ( (game.player_manager.player[0].ultra_meter <= 0) && !( not_pause ) )
                {
                    c.a = c.a * 0.3f;
                }
                game.DrawQuadUI( button.pos , button.size-20 , button.size-20 , c , c.a , button.tex_index , EdgeFade.NONE );
                DrawStringLarge( "U" , button.pos - Vector2.right*1.5f , ( button.size*0.016f ) , StringOffset.CENTER , c , c.a );
            }
            else if ( i == 4 ) // pulse
            {
                if ( !not_pause )
                {
                    game.DrawQuadUI( button.pos , button.size-20 , button.size-20 , c , c.a , button.tex_index , EdgeFade.NONE );
                    game.DrawQuadUI( button.pos , button.size*0.4f , button.size*0.4f , c , c.a , (int)AtlasIndex0.VC_PAUSE , EdgeFade.NONE );
                }
            }
            else if ( i == 2 ) // switch
            {
                if ( (game.player_manager.player[0].weapon_count < 2) && !( not_pause ) )
                {
                    c.a = c.a * 0.3f;
                }
                game.DrawQuadUI( button.pos , button.size-20 , button.size-20 , c , c.a , button.tex_index , EdgeFade.NONE );
                DrawStringLarge( "S" , button.pos - Vector2.right*3.5f - Vector2.up*1.5f , ( button.size*0.016f ) , StringOffset.CENTER , c , c.a );
            }
        }
    }
    /// <summary>
    /// Scale goes from 0.7 at anim_state 0 to 1.1 at 4.0, where Update ends the title, and text
    /// uses 0.8 of it. The second line appears only when display_string2 is non-empty, 48×scale
    /// above the first.
    /// </summary>
    public void DrawGrowingTitle()
    {
        Color c = game.C_blue2;
        c.a = alpha;
        float scl = 0.7f + (anim_state*0.1f);
        game.DrawQuadBarHorizontal(position, (32f * scl), (32f * scl), (500f * scl), c, (int)AtlasIndex0.RING0);
        DrawStringLarge(display_string, position, scl*0.8f, StringOffset.CENTER, game.C_blue2, 1.0f);
        if ( display_string2 != string.Empty )
        {
            DrawStringSmall( display_string2, ( position - ( Vector2.up*(48f*scl) ) ) , scl*0.8f, StringOffset.CENTER, game.C_blue1, scl );
        }
    }
    public void DrawOverlayGlow()
    {
		// Two stacked glows sized by the unbounded anim_state: at anim_state 1 the outer is 1100
		// across and the inner 700, both at 0.5×alpha; the inner opacity follows the square, so at
		// anim_state 0.5 it is only 0.125×alpha.
		Color c = game.C_white;
		c.a = 0.5f*anim_state*alpha;
		float scl = 700f + 400f*anim_state;
		game.DrawQuadUI( position, scl, scl, c, c.a , (int)AtlasIndex0.CIRCLE_GLOW1 , EdgeFade.NONE);

		c.a = 0.5f*anim_state*anim_state*alpha;
		scl = 400f + 300f*anim_state;
		game.DrawQuadUI( position, scl, scl, c, c.a , (int)AtlasIndex0.CIRCLE_GLOW0 , EdgeFade.NONE);
    }
    public void DrawEncouragement()
    {
        // Opacity flickers randomly between 90% and 100% each draw and dims slightly as
        // anim_state2 grows. Size is 400 + 400×anim_state + 120×anim_state2, about 2000 at the
        // start (anim_state 4) and narrowing as alpha rises; text scale likewise falls from about
        // 5.5 toward 1.5.
        Color c = game.C_white;
        c.a = ( ( 0.8f - anim_state2*0.1f ) * alpha ) * UnityEngine.Random.Range( 0.9f , 1.0f );
        float scl = 400f + (400f*anim_state) + (120f*anim_state2);
        game.DrawQuadUI( position, scl, scl, c, c.a , (int)AtlasIndex0.CIRCLE_GLOW1 , EdgeFade.NONE);

        DrawStringLarge( display_string , position , 1.5f + anim_state - 0.1f*anim_state2 , StringOffset.CENTER , game.C_blue1 , 0.8f - anim_state2*0.15f );
    }
    public void DrawWaveTitle()
    {
        // Scale grows from 0.75 to 1.5 over the 3 units of life set in Update; the bar is 450 long
        // while a challenge is active (game.challenge 0 or above) and 300 otherwise.
        Color c = game.C_blue0;
        c.a = 0.8f * alpha;
        float scl = 0.75f + (anim_state*0.25f);
        game.DrawQuadBarHorizontal(position, (32f * scl), (32f * scl), ((game.challenge >= 0 ? 450f : 300f) * scl), c, (int)AtlasIndex0.RING0);
        DrawStringLarge(display_string, position, scl*0.8f, StringOffset.CENTER, game.C_blue0, 1.0f);

    }
    public void DrawRoundBonus()
    {
        // Two labels at the ends of a 600-long bar: display_string left-aligned at -305 and
        // display_string2 right-aligned at +305.
        Color c = game.C_blue1h;
        c.a = 0.9f * alpha;
        game.DrawQuadBarHorizontal(position, 20f, 20f, 600f, c, (int)AtlasIndex0.CIRCLE1);

        c = game.C_white;
        c.a = alpha;
        game.DrawQuadBarHorizontal(position, 20f, 20f, 600f, c, (int)AtlasIndex0.VC_MED);
        DrawStringSmall( display_string , position - (Vector2.right*305f) , 0.8f , StringOffset.LEFT , game.C_white , 1.0f );
        DrawStringSmall( display_string2 , position + (Vector2.right*305f) , 0.8f , StringOffset.RIGHT , game.C_white , 1.0f );
        
    }
    public void DrawPlayerStatusFG()
    {
        // Builds the HUD top to bottom: score, or RELAX at difficulty 0, at top centre; owned
        // weapons from UI_LEFT + 40; armor 46 lower; the ultra meter near UI_BOTTOM. It reads
        // player 0 and also writes it, clearing ultrafire_active at the end.
        Player p = game.player_manager.player[0];
        Vector2 pos = position;
        pos.y = RGame.UI_TOP + I_LARGE_H;
        pos.x = -5;

        if ( game.difficulty == 0 )
        {
            DrawStringLargeShadow( "RELAX" , pos , 0.8f , StringOffset.CENTER , game.C_white , game.C_blue1 , 1.0f );
        }
        else
        {
            DrawStringLargeShadow( game.ConvertToScore( game.score_total ) , pos , 0.8f , StringOffset.CENTER , game.C_white , game.C_blue1 , 1.0f );
        }
        pos.x = RGame.UI_LEFT + 40;

        Vector2 pos_offset = Vector2.zero;
        Vector2 pos2 = Vector2.zero;

        int weapons_owned = 0;
        int i;

        for ( i = 0; i < 6 ; i++ )
        {
            if (p.weapon_upgrade[i] > -1)
            {
                weapons_owned++;
            }
        }
        // A slot counts as owned when its upgrade level is above -1; only those are drawn, packed
        // left to right at wpn_offset spacing, so gaps in ownership leave no holes in the row.
        for (i = 0; i < 6; i++)
        {
            if (p.weapon_upgrade[i] > -1)
            {
                DrawWeaponSelector(pos + pos_offset + pos2, i, p);
                pos_offset.x += wpn_offset;
            }
        }
        pos.y += 46;
        pos.x = 0;
        DrawPlayerHealth(pos);
        float meter = p.ultra_meter;

        pos.x = 0;
        pos.y = RGame.UI_BOTTOM - 22;
        Color c1;
        // A full meter pulses between two blues with anim_state2; game.ultra_flash then blends
        // toward C_blue0 on top of either colour.
        if ( meter >= 1.0f )
        {
            c1 = Color.Lerp( game.C_blue2 , game.C_blue1h , anim_state2 );
        }
        else
        {
            c1 = game.C_blue2;
        }
        c1 = Color.Lerp( c1 , game.C_blue0 , game.ultra_flash );
        c1.a = alpha;
        game.DrawQuadBarHorizontal( pos , 20f , 20f , 400f , c1 , (int)AtlasIndex0.RING1 );
        Color c2 = Color.Lerp( game.C_blue0 , game.C_white , UnityEngine.Random.Range( 0 , 1.0f ) );
        // Fill opacity is 0.5 + 0.5×meter when anything is stored, else 0.1; the fill spans
        // 400×meter with its centre shifted left by 200 - 200×meter, so meter 0.25 gives a
        // 100-long fill shifted 150 left.
        c2.a = ( meter > 0 ? 0.5f + meter*0.5f : 0.1f) * alpha;
        game.DrawQuadBarHorizontal( pos - (Vector2.right*( 200f-(200f*meter) )) , 11f , 11f , 400f * meter , c2 , (int)AtlasIndex0.CIRCLE_SMALL1 );

        c2 = game.C_white;
        // While ultrafire is active the glow width and opacity are re-randomised each draw;
        // otherwise the glow is 22 wide at 0.2 plus 0.4..0.6×meter, and invisible at an empty
        // meter.
        if ( p.ultrafire_active )
        {
            c2.a = UnityEngine.Random.Range( 0.8f , 1.0f ) * alpha;
            float scl = UnityEngine.Random.Range( 22f , 28f );
            game.DrawQuadBarHorizontal( pos - (Vector2.right*( 200f-(200f*meter) )) , scl , scl , 400f * meter , c2 , (int)AtlasIndex0.CIRCLE_GLOW0 );
        }
        else
        {
            c2.a = ( meter > 0 ? ( 0.2f + ( UnityEngine.Random.Range( 0.4f , 0.6f )*meter ) ) : 0.0f ) * alpha;
            game.DrawQuadBarHorizontal( pos - (Vector2.right*( 200f-(200f*meter) )) , 22f , 22f , 400f * meter , c2 , (int)AtlasIndex0.CIRCLE_GLOW0 );
        }
        // Cleared after every draw, so the active glow shows only on frames where the flag was set
        // again since the previous draw.
        p.ultrafire_active = false;

        DrawStringSmall( "ULTRA" , pos , 0.6f , StringOffset.CENTER , c1 , 1.0f );

    }
    /// <summary>
    /// Draws max = armor_upgrade + 3 slots 32 apart, starting (max - 1)×16 left of pos so the row
    /// is centred on it: with max 3 the slots sit at -32, 0 and +32. A slot is filled while its
    /// index is below armor, and its glow size is re-randomised each draw.
    /// </summary>
    public void DrawPlayerHealth( Vector2 pos ) // draws health at pos
    {
        Player p = game.player_manager.player[0];
        int max = p.armor_upgrade + 3 ;
        pos.x -= ( ( ( max )  - 1 ) * 16 );
        int i;
        for ( i = 0 ; i < max ; i ++ )
        {
            game.DrawQuadUI( pos , 14 , 14 , game.C_blue2   , alpha*0.5f ,    (int)AtlasIndex0.RING1 , EdgeFade.NONE);
            if ( p.armor > i )
            {
                game.DrawQuadUI( pos , 8 , 8 , game.C_blue0    , alpha ,    (int)AtlasIndex0.CIRCLE1 , EdgeFade.NONE);
                float glow_size = UnityEngine.Random.Range( 16f , 20f );
                game.DrawQuadUI( pos , glow_size , glow_size , game.C_white , alpha ,    (int)AtlasIndex0.CIRCLE_GLOW0  , EdgeFade.NONE);
            }
            pos.x += 32;
        }
    }
    public void DrawWeaponSelector( Vector2 pos , int idx , Player p )
    {
        bool selected = false;
        // The selected weapon gets a white-rimmed disc, its name LARGE_STRING above, and a doubled
        // icon offset one unit each way as a shadow; other weapons get one icon at 80% opacity.
        // Icons are rotated by π/4.
        if ( (int)(p.weapon) == idx ) // draw the selector
        {
            selected = true;
            game.DrawQuadUI( pos , 28f , 28f , game.C_white , alpha ,    (int)AtlasIndex0.CIRCLE1  , EdgeFade.NONE);
            game.DrawQuadUI( pos , 26f , 26f , game.C_blue2 , alpha ,    (int)AtlasIndex0.CIRCLE1  , EdgeFade.NONE);
            DrawStringSmallShadow( game.WeaponName( idx ) , pos + Vector2.up*LARGE_STRING, 0.4f , StringOffset.CENTER , game.C_white , game.C_blue2 , 1.0f );
        }
        // The quad under the icon uses atlas index 16 plus the upgrade level, so level 0 draws
        // index 16 and level 2 draws 18.
        game.DrawQuadUI( pos , I_SMALL_H , I_SMALL_H , game.C_white , alpha , 16+p.weapon_upgrade[idx] , EdgeFade.NONE );
        if ( selected )
        {
            game.DrawQuadUIRotated( pos + Vector2.one , I_SMALL_H , I_SMALL_H , Mathf.PI*0.25f , ( !selected ? game.C_blue1 : game.C_blue2), alpha , game.WeaponIcon( idx ) , EdgeFade.NONE );
            game.DrawQuadUIRotated( pos - Vector2.one , I_SMALL_H , I_SMALL_H , Mathf.PI*0.25f , game.C_white , alpha , game.WeaponIcon( idx ) , EdgeFade.NONE);
        }
        else
        {
            game.DrawQuadUIRotated( pos , I_SMALL_H , I_SMALL_H , Mathf.PI*0.25f , game.C_white , alpha * 0.8f , game.WeaponIcon( idx ) , EdgeFade.NONE);
        }
    }
    public void DrawBossMeter()
    {
        // A fixed 500-long frame sits 60 above UI_BOTTOM; the fill is 500×anim_state long with its
        // centre moved left by 250×(1 - anim_state), so health 0.5 gives a 250 fill shifted 125
        // left and health 1 matches the frame. Fill colour and glow opacity are re-randomised each
        // draw.
        Vector2 pos = position;
        pos.y = RGame.UI_BOTTOM - 60;
        Color c;
        c = game.C_red1;
        c.a = alpha;
        game.DrawQuadBarHorizontal(pos, 15f, 15f, 500f, c, (int)AtlasIndex0.CIRCLE1);
        c = game.C_red2;
        c.a = alpha;
        game.DrawQuadBarHorizontal(pos, 11f, 11f, 500f, c, (int)AtlasIndex0.CIRCLE1);

        c = Color.Lerp(game.C_red0, game.C_white, UnityEngine.Random.Range(0, 1.0f));
        c.a = alpha;
        game.DrawQuadBarHorizontal(pos - (Vector2.right*(I_LARGE_W - (I_LARGE_W*anim_state))), 7f, 7f, 500f*anim_state, c, (int)AtlasIndex0.CIRCLE_SMALL1);

        c = game.C_white;
        c.a = UnityEngine.Random.Range(0.5f,0.7f) * alpha;
        game.DrawQuadBarHorizontal(pos - (Vector2.right*(I_LARGE_W - (I_LARGE_W*anim_state))), 16f, 16f, 500f*anim_state, c, (int)AtlasIndex0.CIRCLE_GLOW0);
    }
    public void DrawPlayerStatusBG()
    {
        Color c;
        Vector2 pos = position;
        // Text sits 180 below position: the wave or challenge name, then the difficulty 50 further
        // down.
        pos.y = pos.y + 180;

        // The base colour depends on UnityManager.iother and then blends toward white by
        // game.bg_fill_flash, which ENCOURAGEMENT raises.
        if ( UnityManager.iother <= 0 )
            c = game.C_blue1;
        else
            c = game.C_bg_fill;

        if ( game.bg_fill_flash > 0f )
        {
            c = Color.Lerp( c , game.C_white , game.bg_fill_flash );
        }
        // The bar gets 0.3×alpha, but the strings get alpha×0.5 and alpha×0.3, because the string
        // helpers replace the colour's alpha with their own.
        c.a = 0.3f * alpha;
        game.DrawQuadBarHorizontal( pos, I_LARGE_H, I_LARGE_H, (game.challenge >= 0 ? 400 : I_LARGE_W), c, (int)AtlasIndex0.VC_MED);
        DrawStringSmall( game.GetWaveOrChallengeName() , pos , 1.2f , StringOffset.CENTER , c , 0.5f );
        pos.y += 50;
        DrawStringSmall( game.GetDifficultyName( game.difficulty ) , pos , 0.8f , StringOffset.CENTER , c , 0.3f );
        // Challenges also show the remaining time 136 above position: 240.1 - wave_timer, so a
        // wave_timer of 60 passes 180.1 to FloatToStringTime.
        if ( game.challenge > -1 )
        {
            pos.y =  position.y - 136f;
            game.DrawQuadBarHorizontal(pos, I_SMALL_H, I_SMALL_H, 100f, c, (int)AtlasIndex0.VC_MED);
            DrawStringSmall( game.FloatToStringTime( 240.1f - game.wave_timer  ) , pos , 1.0f , StringOffset.CENTER , c , 0.5f );
        }
    }
	public void DrawSmallMessageHighlight(string s, Vector2 pos)
	{
		Color c;

		c = game.C_blue2h;
		c.a = alpha*0.9f;
		game.DrawSpriteBarHorizontal(pos , 0.3f , 0.3f , 2.4f , c, (int)AtlasIndex0.CIRCLE1);
		c = Color.Lerp( game.C_yellow5, game.C_yellow7, (anim_state2) * 0.5f);
		Color c2 = game.C_orange3;
        DrawStringSmallShadow( s , pos + ( Vector2.up ) , 1.0f , StringOffset.CENTER , c , c2 , 1.0f );
	}
	public void DrawSmallMessage(string s, Vector2 pos)
	{
        Color c;

		c =  Color.Lerp( game.C_orange4, game.C_orange5, (anim_state2) * 0.5f);
		Color c2 = game.C_orange2;
        
        DrawStringSmallShadow( s , pos + ( Vector2.up ) , 1.0f , StringOffset.CENTER , c , c2 , 1.0f );
	}
    public void DrawControlsOverlay()
    {
        // Static help screen: three rule rows 100 apart under the title, then labelled button
        // pictures, and DONE as the only item (index 0).
        StartMenuFade();
        DrawMenuBG( 300f );

        Vector2 pos = position - (Vector2.up*266f);

        DrawTitleBar( pos , "CONTROLS" );
		pos.y += 100f;

        DrawRules( pos , "AUTOFIRE AIMING" , "Ship will autofire, use FIRE control to override" );
		pos.y += 100f;

        DrawRules( pos , "SWITCH WEAPON" , "TAP to switch between up to 6 weapons" );
		pos.y += 100f;

        DrawRules( pos , "ULTRAFIRE" , "Collect stars, then HOLD to activate Ultrafire mode" );

        pos.x = RGame.UI_LEFT + 110;
        pos.y = 175f;
		game.DrawQuadUI( pos , 90f , 90f , game.C_white , 0.3f*alpha , (int)AtlasIndex0.VC_MOVE  , EdgeFade.NONE);
		DrawStringSmallShadow( "MOVE" , pos , 0.8f , StringOffset.CENTER , game.C_blue1 , game.C_blue2 , 1.0f );
		// Each pair is placed by negating x, so MOVE and FIRE sit at ±(UI_LEFT + 110); the smaller
		// pair starts 195 toward negative x from FIRE's position and 40 lower, and is then
		// mirrored the same way.
		pos.x = pos.x*-1;
		game.DrawQuadUI( pos , 90f , 90f , game.C_white , 0.3f*alpha , (int)AtlasIndex0.VC_MOVE  , EdgeFade.NONE);
		DrawStringSmallShadow( "FIRE" , pos , 0.8f , StringOffset.CENTER , game.C_blue1 , game.C_blue2 , 1.0f );

		pos.x -= 195f;
		pos.y += 40f;
		game.DrawQuadUI( pos , 55f , 55f , game.C_white , 0.3f*alpha , (int)AtlasIndex0.VC_MED  , EdgeFade.NONE);
		DrawStringSmallShadow( "SWITCH WEAPON" , pos , 0.6f , StringOffset.CENTER , game.C_blue1 , game.C_blue2 , 1.0f );
		pos.x = pos.x*-1;
		game.DrawQuadUI( pos , 55f , 55f , game.C_white , 0.3f*alpha , (int)AtlasIndex0.VC_MED  , EdgeFade.NONE);
		DrawStringSmallShadow( "ULTRAFIRE" , pos , 0.6f , StringOffset.CENTER , game.C_blue1 , game.C_blue2 , 1.0f );

        pos.x = 0;
        pos.y = 266f;
        // DONE is drawn greyed, and skips hit testing, while game.state_timer is below 1.
        SelectAndDrawHalfItem( "DONE" , pos , 0 , ( game.state_timer < 1 ) );


        EndMenuFade();
    }
    public void DrawRulesOverlay()
    {
        // The text depends on whether a challenge is active (game.challenge above -1); only BACK,
        // index 0, is selectable.
        StartMenuFade();
        DrawMenuBG( 300f );

        Vector2 pos = position - (Vector2.up*266f);
        if (game.challenge > -1)
        {
            DrawTitleBar(pos, "CHALLENGES RULES");
            pos.y+= 140;

            DrawRules(pos, "SET WEAPONS AND UPGRADES", "Weapons and Upgrades are set per challenge");
            pos.y+= 100;

            DrawRules(pos, "SURVIVE FOR 4 MINUTES", "Bonus for surviving the entire challenge");
            pos.y+= 100;

            DrawRules(pos, "HIGH SCORING TIPS", "Destroy enemies quickly and collect stars");
        }
        else
        {
            DrawTitleBar(pos, "WAVES RULES");
            pos.y+= 140;

            DrawRules(pos, "UPGRADE YOUR SHIP", "Destroy powerpods and collect the upgrades");
            pos.y+= 100;

            DrawRules(pos, "24 WAVES TO DEFEAT", "Every 4th wave is special");
            pos.y+= 100;

            DrawRules(pos, "DIFFICULTY SETTINGS", "Higher difficulties score more points");

        }
        pos.y = 266f;
        SelectAndDrawSmallItem( "BACK" , pos , 0 , false );


        EndMenuFade();
    }
    public void DrawRules(Vector2 pos, string s1, string s2)
    {
		Color c = game.C_blue1 ;
		c.a = alpha;
		// One rule row: a 500-long bar carrying the heading, with the description 42 below it.
		game.DrawQuadBarHorizontal( pos , 22f , 22f , 500f , c , (int)AtlasIndex0.VC_MED);
		DrawStringSmallShadow( s1, pos , 0.8f , StringOffset.CENTER , game.C_blue1 , game.C_blue3 , 1.0f );
		DrawStringSmall( s2, ( pos + ( Vector2.up*42 ) ) , 0.6f, StringOffset.CENTER, game.C_blue1h, 1.0f );
    }
    public void DrawDifficultySelect()
    {
        // Seven difficulty rows 62 apart with indices 0..6, and BACK as 7.
        StartMenuFade();
        DrawMenuBG( 300f );

        Vector2 pos = position - (Vector2.up*266f);

        DrawTitleBar( pos , "DIFFICULTY" );
        pos.y += 64;

        for ( int i = 0 ; i < 7 ; i ++ )
        {
            DrawDifficulty( pos , i );
            pos.y += 62;
        }
        pos.y = 266f;
        SelectAndDrawSmallItem( "BACK" , pos , 7 , false );
        EndMenuFade();
    }
    public void DrawDifficulty( Vector2 pos , int idx )
    {
        // Difficulties 5 and 6 stay greyed, and skip hit testing, until game.wave_unlocked reaches
        // 24.
        SelectAndDrawSmallItem( game.GetDifficultyName( idx ) , pos - (Vector2.right*(320f) ) , idx , ( (idx>4) && (game.wave_unlocked < 24) ) );
        DrawStringSmall( game.GetDifficultyDesc( idx ) , pos - (Vector2.right*(80f) ) , 0.6f , StringOffset.LEFT , game.C_blue1h , 1.0f );

    }
    public void StartMenuFade()
    {
        // Records the game's quad index before the menu draws anything; EndMenuFade passes it back
        // to PreviousQuadsScale along with the fade scale.
        start_idx = game.quadIndex;
    }
    public void EndMenuFade()
    {
        // While alpha is below 1 the scale is 1 ∓ 0.15×(1 - alpha)² about the origin: fading in,
        // alpha 0.5 gives 0.9625 and alpha 0 gives 0.85; fading out mirrors this with 1.0375 and
        // 1.15. At full alpha nothing is passed, so a settled menu keeps its size.
        if ( alpha < 1.0f )
        {
            if ( fade_in )
            {
                game.PreviousQuadsScale( start_idx , Vector2.zero ,  ( 1.0f - ((1.0f - alpha)*(1.0f - alpha)*0.15f) ) );
            }
            else
            {
                game.PreviousQuadsScale( start_idx , Vector2.zero ,  ( 1.0f + ((1.0f - alpha)*(1.0f - alpha)*0.15f) ) );
            }
        }
    }
    public void EndMenuFadePos(Vector2 pos)
    {
        // Same scale as EndMenuFade but about pos instead of the origin, for elements like the
        // achievement banner that sit away from the centre.
        if ( alpha < 1.0f )
        {
            if ( fade_in )
            {
                game.PreviousQuadsScale( start_idx , pos ,  ( 1.0f - ((1.0f - alpha)*(1.0f - alpha)*0.15f) ) );
            }
            else
            {
                game.PreviousQuadsScale( start_idx , pos ,  ( 1.0f + ((1.0f - alpha)*(1.0f - alpha)*0.15f) ) );
            }
        }
    }
    public void DrawMoreGames()
    {
        // Four entries 100 apart from MoreGames, each showing its first description line; a NEW!
        // tag pulses with anim_state2 above entries flagged as new, and BACK is index 4.
        StartMenuFade();
        DrawMenuBG( 300f );

        Vector2 pos = position - (Vector2.up*266f);

        DrawTitleBar( pos , "MORE GAMES" );
        pos.y += 42f;
        DrawStringSmall( "TRY MORE GREAT GAMES FROM RALVELIA", pos , 0.6f , StringOffset.CENTER , game.C_blue2 , 1.0f );

        pos.y += 72;

        for ( int i = 0 ; i < 4 ; i ++ )
        {
            DrawGameOption( pos , i , MoreGames.GetGameName(i) , MoreGames.GetGameDesc1(i) , MoreGames.GetGameDesc2(i) , false );
            if ( MoreGames.GetGameIsNew( i ) )
            {
                Color c = Color.Lerp( game.C_blue1 , game.C_blue0 , anim_state2 );
                DrawStringSmallShadow( "NEW!" , pos - (Vector2.up*30f) , 0.6f , StringOffset.CENTER , c , game.C_blue2 , 1.0f );
            }
            pos.y += 100;
        }
        pos.y = position.y + 266f;
        SelectAndDrawSmallItem( "BACK" , pos , 4 , false );
        EndMenuFade();
    }
    public void DrawWaveSelect()
    {
        // Indices: 0..5 wave starts, 6 PLAY, 7 BACK, 8 the services button and 20 RULES. The left
        // column lists starts at x -320 and the right lists ten scores for the current mode at x
        // 300, LARGE_STRING apart.
        StartMenuFade();
        DrawMenuBG( 300f );

        Vector2 pos = position - (Vector2.up*266f);

        DrawTitleBar( pos , "WAVE SELECT" );
        SelectAndDrawHalfItem( "RULES" , pos + ( Vector2.right*(450) ) , 20 , false );

        pos.y += 64f;
        pos.x = -320;
        
        for ( int i = 0 ; i < 6 ; i ++ )
        {
            DrawWaveStart( pos , i );
            pos.y += 62;
        }

        pos.y = position.y - 210;

        pos.x = 300;
        for ( int i = 0 ; i < 10 ; i ++ )
        {
            DrawScore( pos , i , game.challenge );
            pos.y += LARGE_STRING;
        }
        pos.x = 0;
        pos.y = 192; // this is where the score ends
        SelectAndDrawLargeItem( "PLAY" , pos , 6 , false );

        pos.x = 0;
        pos.y = 266f;
        // With service buttons shown, BACK moves to x -280 to make room for the service button at
        // +280; otherwise BACK is centred.
        if ( GameServices.ShowServiceButtons() )
        {
            pos.x = -280;   
        }
        SelectAndDrawSmallItem( "BACK" , pos , 7 , false );
        if ( GameServices.ShowServiceButtons() )
        {
            pos.x = 280;   
            SelectAndDrawSmallItem( GameServices.ServiceName() , pos , 8 , false );
        }
        EndMenuFade();
    }
    public void DrawChallengeSelect()
    {
        // Same layout and indices as DrawWaveSelect with challenge entries in the left column;
        // their locking compares the row index with game.challenge_unlocked.
        StartMenuFade();
        DrawMenuBG( 300f );

        Vector2 pos = position - (Vector2.up*266f);

        DrawTitleBar( pos , "CHALLENGES" );
        SelectAndDrawHalfItem( "RULES" , pos + ( Vector2.right*(450) ) , 20 , false );

        pos.y += 64f;
        pos.x = -320;
        
        for ( int i = 0 ; i < 6 ; i ++ )
        {
            DrawChallengeStart( pos , i );
            pos.y += 62;
        }

        pos.y = position.y - 210;

        pos.x = 300;
        for ( int i = 0 ; i < 10 ; i ++ )
        {
            DrawScore( pos , i , game.challenge );
            pos.y += LARGE_STRING;
        }
        pos.x = 0;
        pos.y = 192; // this is where the score ends
        SelectAndDrawLargeItem( "PLAY" , pos , 6 , false );

        pos.x = 0;
        pos.y = 266f;
        if ( GameServices.ShowServiceButtons() )
        {
            pos.x = -280;   
        }
        SelectAndDrawSmallItem( "BACK" , pos , 7 , false );
        if ( GameServices.ShowServiceButtons() )
        {
            pos.x = 280;   
            SelectAndDrawSmallItem( GameServices.ServiceName() , pos , 8 , false );
        }
        EndMenuFade();
    }
    public void DrawScore(Vector2 pos, int idx, int chal)
    {
        // Row idx of the score table: in wave mode (chal below 0) stats[0] supplies the score and
        // a start-end wave range; for a challenge the table is stats[chal + 1], so challenge 0
        // reads stats[1], with a time in place of the range. Odd rows get a faint stripe.
        string s1 = string.Empty;
        string s2 = string.Empty;

        if (chal < 0)
        {
            s1 = game.ConvertToScore(game.stats[0].scores[idx]);
            s2 = game.stats[0].wave_start[idx].ToString() + "-" + game.stats[0].wave_end[idx].ToString();
        }
        else
        {
            s1 = game.ConvertToScore(game.stats[chal+1].scores[idx]);
            s2 = game.FloatToStringTime(game.stats[chal+1].seconds[idx]);
        }
        if (idx % 2 == 1)
        {
            game.DrawQuadUI(pos, 300, 18, game.C_white, 0.2f * alpha, (int)AtlasIndex0.GRADIENT_LR2, EdgeFade.NONE);
        }

        DrawStringSmallShadow(s1, pos - Vector2.right * 100f, 0.6f, StringOffset.CENTER, game.C_white, game.C_blue2, 1.0f);
        DrawStringSmallShadow(s2, pos + Vector2.right * 100f, 0.6f, StringOffset.CENTER, game.C_blue0, game.C_blue2, 1.0f);
    }
    public void DrawWaveStart(Vector2 pos, int idx)
    {
        // The row matching game.stage_select gets a 372-long backing bar, the same length as a
        // small item's bar; rows whose wave start lies beyond wave_unlocked are greyed and not
        // hit-tested.
        if (idx == game.stage_select)
        {
            Color c = game.C_blue2;
            c.a = alpha;
            float s = 28.5f;
            game.DrawQuadBarHorizontal(pos, s, s, 372f, c ,(int)AtlasIndex0.CIRCLE1);
        }
        SelectAndDrawSmallItem( game.GetWaveStartName( idx ) , pos , idx , ( (game.MenuSelectionToWaveStart(idx) > game.wave_unlocked) )  );
    }
    public void DrawChallengeStart(Vector2 pos, int idx)
    {
        if (idx == game.stage_select)
        {
            Color c = game.C_blue2;
            c.a = alpha;
            float s = 28.5f;
            game.DrawQuadBarHorizontal(pos, s, s, 372f, c, (int)AtlasIndex0.CIRCLE1);
        }
        SelectAndDrawSmallItem(game.GetChallengeName(idx), pos, idx, (idx > game.challenge_unlocked));
    }
    public void DrawGameOption(Vector2 pos, int selection, string name, string s1, string s2, bool fade)
    {
        SelectAndDrawSmallItem( name , pos , selection , fade );
        DrawStringSmall( s1 , pos + ( Vector2.up*42 ) , 0.6f , StringOffset.CENTER , game.C_blue1h , 1.0f );
    }
    public void DrawAdjustMenu()
    {
        // Control layout screen with no backdrop: title near UI_TOP, the touch buttons in layout
        // form, then RESET (0) and BACK (1) 72 apart. The fade bracket still applies, so the
        // buttons scale with the menu.
        StartMenuFade();

        Vector2 pos = position + (Vector2.up*( RGame.UI_TOP + I_LARGE_H ));


        DrawTitleBar( pos , "CONTROL LAYOUT" );
        DrawTouchControls( true );


        pos.y += 72;
        SelectAndDrawSmallItem( "RESET" , pos , 0 , false );

        pos.y += 72;
        SelectAndDrawSmallItem( "BACK" , pos , 1 , false );
        EndMenuFade();
    }
    public void DrawOptionsMenu()
    {
        // Rows 64 apart: five settings (0..4) whose current values come from game getters, CONTROL
        // LAYOUT as 5, GRAPHICS as 6 and BACK as 7 at the bottom.
        StartMenuFade();
        DrawMenuBG( 300f );

        Vector2 pos = position - (Vector2.up*266f);

        DrawTitleBar( pos , "OPTIONS" );
        float h = 64f;

        pos.y += 72;
        DrawOption( pos , "SOUND EFFECTS" , game.GetSFXVolume() , 0 , false );
        pos.y += h;
        DrawOption( pos , "MUSIC" , game.GetMusicVolume() , 1 , false );
        pos.y += h;
        DrawOption( pos , "STICK SENSITIVITY" , game.GetStickSensitivity() , 2 , false );
        pos.y += h;
        DrawOption( pos , "FLIP CONTROLS" , game.GetStickFlip() , 3 , false );
        pos.y += h;
        DrawOption( pos , "AUTO-AIM/FIRE" , game.GetAutoAim() , 4 , false );
        pos.y += h;
        SelectAndDrawSmallItem( "CONTROL LAYOUT" , pos , 5 , false );
        pos.y += h;
        SelectAndDrawSmallItem( "GRAPHICS" , pos , 6 , false );


        pos.y = position.y + 266f;
        SelectAndDrawSmallItem( "BACK" , pos , 7 , false );
        EndMenuFade();
    }
    public void DrawGraphicsMenu()
    {
        // Three settings (0..2) 92 apart, each value from a game getter, and BACK as 3.
        StartMenuFade();
        DrawMenuBG( 300f );

        Vector2 pos = position - (Vector2.up*266f);

        DrawTitleBar( pos , "GRAPHICS" );

        pos.y += 42f;
        DrawStringSmall( "AVAILABLE OPTIONS BASED ON ESTIMATED DEVICE POWER", pos , 0.6f , StringOffset.CENTER , game.C_blue2 , 1.0f );

        pos.y += 80;
        DrawOption( pos , "TEXTURES" , game.GetGFXTextures() , 0 , false );
        pos.y += 92;
        DrawOption( pos , "PARTICLES" , game.GetGFXParticles() , 1 , false );
        pos.y += 92;
        DrawOption( pos , "BACKGROUNDS" , game.GetGFXOther() , 2 , false );

        pos.y = position.y + 266f;
        SelectAndDrawSmallItem( "BACK" , pos , 3 , false );
        EndMenuFade();
    }
    public void DrawOption( Vector2 pos , string s1 , string s2 , int index , bool fade )
    {
		// The label sits left-aligned 380 left of the row and is faint when fade, white when its
		// index equals game.menu_selection, blue otherwise. The value is a small selectable item
		// 200 to the right with the same index, so a pointer hit on it picks the row.
		if (fade)
		{
            DrawStringSmall(s1, pos - (Vector2.right * 380f), 0.8f, StringOffset.LEFT, game.C_blue0, 0.25f);
		}
		else if (game.menu_selection == index)
		{
            DrawStringSmallShadow(s1, pos - (Vector2.right * 380f), 0.8f, StringOffset.LEFT, game.C_white, game.C_blue2, 1.0f);
		}
		else
		{
            DrawStringSmallShadow(s1, pos - (Vector2.right * 380f), 0.8f, StringOffset.LEFT, game.C_blue0, game.C_blue2, 1.0f);
		}
        SelectAndDrawSmallItem( s2 , pos + ( Vector2.right*200 ) , index , fade );
    }
    public void DrawAchievementMenu()
    {
        // Fifteen rows, ids 0..14, spaced I_LARGE_H apart; selection 0 is BACK and 1 the service
        // button when shown.
        StartMenuFade();
        DrawMenuBG( 300f );

        Vector2 pos = position - (Vector2.up*266f);

        DrawTitleBar( pos , "ACHIEVEMENTS" );
        pos.y += 52;

        for ( int i = 0 ; i < 15 ; i ++ )
        {
            DrawAchievementStat( pos , i );
            pos.y += I_LARGE_H;
        }
        pos.x = 0;
        pos.y = 266f;
        if ( GameServices.ShowServiceButtons() )
        {
            pos.x = -280;   
        }
        SelectAndDrawSmallItem( "BACK" , pos , 0 , false );
        if ( GameServices.ShowServiceButtons() )
        {
            pos.x = 280;   
            SelectAndDrawSmallItem( GameServices.ServiceName() , pos , 1 , false );
        }
        EndMenuFade();
    }
    public void DrawAchievementStat( Vector2 pos , int ach_id )
    {
        // Completed achievements get white text and a star icon at -440, others dimmed text whose
        // value switches to C_blue1. The value, formatted like a score, is right-aligned at +420,
        // and odd rows get a stripe.
        if ( ach_id % 2 == 1 )
        {
            game.DrawQuadUI( pos , 500, 16, game.C_white, 0.2f*alpha , (int)AtlasIndex0.GRADIENT_LR2 , EdgeFade.NONE);
        }
        Color c1 , c2;
        if ( game.achievements.achieve_complete[ ach_id ] )
        {
            c1 = game.C_white;
            c2 = game.C_blue2;
            DrawStringSmallShadow( game.achievements.achieve_names[ ach_id ] , pos - (Vector2.right*420f) , 0.6f , StringOffset.LEFT , c1 , c2 , 1.0f );
		    game.DrawQuadUI( pos - (Vector2.right*440f) , 13f , 13f , game.C_blue2 , alpha , (int)AtlasIndex0.CIRCLE1 , EdgeFade.NONE);
		    game.DrawQuadUI( pos - (Vector2.right*440f) , 11f , 11f , game.C_white , alpha , (int)AtlasIndex0.STAR1 , EdgeFade.NONE);
        }
        else
        {
            c1 = game.C_blue0;
            c2 = game.C_blue1h;
            DrawStringSmallShadow( game.achievements.achieve_names[ ach_id ] , pos - (Vector2.right*420f) , 0.6f , StringOffset.LEFT , c1 , c2 , 1.0f );
            c1 = game.C_blue1;

        }
        DrawStringSmallShadow( game.ConvertToScore( game.achievements.achieve_value[ ach_id ] ) , pos + (Vector2.right*420f) , 0.6f , StringOffset.RIGHT , c1 , c2 , 1.0f );
    }
    public void DrawAchievementAdd()
    {
        // Draws nothing at zero alpha, which covers the start delay Update enforces. Three
        // 800-long bars with heights based on LARGE_STRING form the frame, the heading sits above
        // centre and display_string below, and the banner scales about its own position while
        // fading.
        if ( alpha > 0 )
        {
            StartMenuFade();
            Color c1 = game.C_blue2;
            Color c2 = game.C_white;
            c1.a = alpha;
            c2.a = alpha;

            game.DrawQuadBarHorizontal( position, LARGE_STRING, LARGE_STRING, 800f, c1, (int)AtlasIndex0.CIRCLE1);
            game.DrawQuadBarHorizontal( position, (LARGE_STRING + 5f), (LARGE_STRING + 5f), 800f, c2, (int)AtlasIndex0.RING0);
            game.DrawQuadBarHorizontal( position, (LARGE_STRING - 4f), (LARGE_STRING - 4f), 800f, c2, (int)AtlasIndex0.CIRCLE1);

            c1 = game.C_blue1h;
            DrawStringSmall( "ACHIEVEMENT COMPLETE!"  , position - (Vector2.up*(STRING_OFFSET + 10)) , 0.6f , StringOffset.CENTER , c1 , 1.0f );

            c1 = game.C_blue3;
            DrawStringSmall( display_string , position + (Vector2.up*13f) , 0.8f , StringOffset.CENTER , c1 , 1.0f );
            EndMenuFadePos( position );
        }
    }
    public void DrawMenuBG( float sz = 300f )
    {
        // Glow backdrop with horizontal lines at ±sz; 300 is the full menu size and 108 the
        // compact pause and death menus. The extra value passed to DrawQuadUIMidY is 0.5 -
        // sz/1200, giving 0.25 for 300 and 0.41 for 108.
        game.DrawQuadUIMidY( Vector2.zero, 800f, (sz), game.C_white, 0.5f*alpha , (int)AtlasIndex0.CIRCLE_GLOW1  , 0.5f - (sz/1200f) , EdgeFade.NONE);
        game.DrawQuadUI( ( Vector2.up*(sz)), 800f, 1.5f, game.C_blue0, 1.0f*alpha , (int)AtlasIndex0.BOX1  , EdgeFade.NONE);
        game.DrawQuadUI( ( Vector2.up*(-sz)), 800f, 1.5f, game.C_blue0, 1.0f*alpha , (int)AtlasIndex0.BOX1  , EdgeFade.NONE);
    }
    public void DrawDeathMenu()
    {
        // Compact menu at fixed positions: CONTINUE (0) and QUIT (1); outside challenges the label
        // also carries game.wave_num, as in CONTINUE - WAVE 7.
        StartMenuFade();
        DrawMenuBG( 108f );

        Vector2 pos = ( Vector2.up*(-64f) );

        DrawTitleBar( pos , "GAME OVER" );
        pos.y += 64;
        SelectAndDrawSmallItem( "CONTINUE" + ( game.challenge >= 0 ? string.Empty : " - WAVE " + (game.wave_num).ToString() ) , pos , 0 , false );

        pos.y += 64;
        SelectAndDrawSmallItem( "QUIT" , pos , 1 , false );
        EndMenuFade();
    }
    public void DrawMainMenu()
    {
        StartMenuFade();
        DrawMenuBG( 300f );

        Vector2 pos = ( Vector2.up*(-180f) );
        DrawJoyJoy( pos , 0.65f );

        // game.sub_state chooses the content: 4 an exit confirmation, 3 a rating prompt, anything
        // else the normal menu. Each set numbers its items from 0, so a selection's meaning
        // depends on sub_state.
        if ( game.sub_state == 4 )
        {
            DrawStringSmallShadow( "Exit the Game?" , position - (Vector2.up*50f) , 1.0f , StringOffset.CENTER , game.C_blue0 , game.C_blue2 , 1.0f );
            SelectAndDrawLargeItem( "EXIT" , position + ( Vector2.up*(I_LARGE_H) ) , 0 , false );
            SelectAndDrawLargeItem( "CANCEL" , position + ( Vector2.up*120f ) , 1 , false );
        }
        else if ( game.sub_state == 3 )
        {
            DrawStringSmallShadow( "Rate JoyJoy now?" , position - (Vector2.up*50f) , 1.0f , StringOffset.CENTER , game.C_blue0 , game.C_blue2 , 1.0f );
            SelectAndDrawLargeItem( "RATE IT!" , position + ( Vector2.up*(I_LARGE_H) ) , 0 , false );
            SelectAndDrawLargeItem( game.rate_the_game_kills != 15000 ? "NOT NOW" : "NO THANKS" , position + ( Vector2.up*120f ) , 1 , false );
        }
        else
        {
            pos = ( Vector2.up*(-30f) );
            SelectAndDrawLargeItem( "WAVES" , position + pos , 0 , false );

            pos.y += 80f;
            SelectAndDrawLargeItem( "CHALLENGES" , position + pos , 1 , false );

            pos.y += 80f;
            SelectAndDrawSmallItem( "ACHIEVEMENTS" , position + pos , 2 , false );

            // OPTIONS (3) and MORE GAMES (4) share a row 266 below position, 280 either side of
            // centre, with a pulsing NEW! tag above MORE GAMES when MoreGames reports one.
            pos.y = position.y + 266f;
            SelectAndDrawSmallItem( "OPTIONS" , position + pos - ( Vector2.right*280 ) , 3 , false );
            SelectAndDrawSmallItem( "MORE GAMES" , position + pos + ( Vector2.right*280 ) , 4 , false );
            if ( MoreGames.NewGameExists(4) )
            {
                Color c = Color.Lerp( game.C_blue1 , game.C_blue0 , anim_state2 );
                DrawStringSmallShadow( "NEW!" , position + pos - (Vector2.up*I_LARGE_H) + ( Vector2.right*280 ) , 0.6f , StringOffset.CENTER , c , game.C_blue2 , 1.0f );
            }
        }
        EndMenuFade();
    }
    public void DrawJoyJoy( Vector2 pos, float scl )
    {
		// Title art in four layers: a copy offset by 2 in C_blue2 as a shadow, the main copy in
		// C_blue1, a double-size TITLE2 layer pulsing 0.3..0.4, and a TITLE3 layer pulsing
		// 0.4..0.6 with anim_state2.
		game.DrawSpriteUI( pos + Vector2.one*2 , scl , scl , game.C_blue2 , 1.0f*alpha , (int)AtlasIndex0.TITLE1  , EdgeFade.NONE);

        Color c2 = Color.Lerp( game.C_blue1 , game.C_blue0 , anim_state2 );
		game.DrawSpriteUI( pos, scl , scl , game.C_blue1 , 1.0f*alpha , (int)AtlasIndex0.TITLE1  , EdgeFade.NONE);

		game.DrawSpriteUI( pos, scl*2 , scl*2 , game.C_white , ( 0.3f + anim_state2*0.1f )*alpha , (int)AtlasIndex0.TITLE2  , EdgeFade.NONE);

		game.DrawSpriteUI( pos + Vector2.right, scl , scl , game.C_white , ( 0.4f + anim_state2*0.2f )*alpha , (int)AtlasIndex0.TITLE3  , EdgeFade.NONE);
    }

    public void DrawTitleBar( Vector2 pos , string s )
    {
        // A 500-long bar of height I_SMALL_H with the title string one unit lower.
        DrawBar( pos , 500 , I_SMALL_H , game.C_blue1h, game.C_white );
        DrawStringSmall( s , pos + ( Vector2.up ) , 1.0f , StringOffset.CENTER , game.C_blue1h , 1.0f );
    }
    public void DrawBar( Vector2 pos , float w , float h , Color c1, Color c2 )
    {
        // Two stacked bars: c1 at height h and c2 at h - 3 on top, which leaves a thin c1 rim.
        Color c = c1;
        c.a = alpha;
        game.DrawQuadBarHorizontal( pos , h , h , w , c , (int)AtlasIndex0.CIRCLE1 );

		c = c2;
		c.a = alpha;
		game.DrawQuadBarHorizontal( pos , h-3 , h-3 , w , c , (int)AtlasIndex0.CIRCLE1 );
    }

    public void SelectAndDrawSmallItem( string s, Vector2 pos , int selection , bool fade )
    {
        // Hit testing is skipped for greyed items and for dying elements, so a menu that is fading
        // out takes no new pointer selection. The highlight reads game.menu_selection, not the
        // mouse_menu_selection that the hit test writes.
        if ( (!fade) && (!fade_die) )
            TestMouseInRect(pos,I_SMALL_W,I_SMALL_H,selection);

        bool highlight = ( game.menu_selection == selection );
        DrawSmallMessageHighlightFade( s , pos , highlight , fade);
    }
    public void SelectAndDrawLargeItem( string s, Vector2 pos , int selection , bool fade)
    {
        if ( (!fade) && (!fade_die) )
            TestMouseInRect(pos,I_LARGE_W,I_LARGE_H,selection);
        bool highlight = (game.menu_selection == selection);
        DrawLargeMessageHighlightFade( s , pos , highlight , fade);
    }
    public void TestMouseInRect( Vector2 pos , float x , float y, int selection )
    {
        // x and y are half-extents around pos: the current selection gets UI_SELECT_BUFFER extra,
        // making it easier to stay on, and every item gets UI_TOUCH_BUFFER, so a small item spans
        // 2×(210 + buffers) by 2×(24 + buffers).
        if ( selection == game.menu_selection )
        {
            x += ( RGame.UI_SELECT_BUFFER );
            y += ( RGame.UI_SELECT_BUFFER );
        }
        x += RGame.UI_TOUCH_BUFFER;
        y += RGame.UI_TOUCH_BUFFER;
        Rect r = new Rect( pos.x - x , 
                           pos.y - y , 
                           x*2 , 
                           y*2 );
        if ( r.Contains( game.controller.unity_touch_pos[0] ) )
        {
            // With touch input a press must be in progress (touch_frames_any above 0); otherwise
            // hovering is enough. Items are tested in draw order, so where rects overlap the last
            // one drawn wins.
            if ( (game.controller.touch_frames_any > 0) || !game.controller.use_touch )
            {
                game.mouse_menu_selection = selection;
            }
        }
    }
    public void SelectAndDrawHalfItem( string s, Vector2 pos , int selection , bool fade)
    {
        // Half-width item used for RULES and DONE: hit half-width 105, and the bar is built with
        // w_modifier 0.5.
        if ( (!fade) && (!fade_die) )
            TestMouseInRect(pos,105f,I_SMALL_H,selection);
        bool highlight = (game.menu_selection == selection);
        DrawSmallMessageHighlightFade( s , pos , highlight , fade , 0.5f);
    }
    public void DrawSmallMessageHighlightFade(string s, Vector2 pos, bool highlight, bool fade, float w_modifier = 1.0f )
    {
        Color c;

        // Bar length is (I_SMALL_W×w_modifier - I_SMALL_H)×2: 372 at full width and 162 at half.
        float len = (I_SMALL_W*w_modifier - I_SMALL_H)*2;
        float len2 = I_SMALL_H;

        // Highlighted items blend both bar layers with game.pulse_out2; greyed items draw at a
        // quarter of the opacity and their text has no shadow.
        if (highlight)
        {
            c = Color.Lerp( game.C_white, game.C_blue0, game.pulse_out2 ); // thin light dark to dark heavy lblue
            c.a = alpha;

            game.DrawQuadBarHorizontal(pos, len2 + 2, len2 + 2, len, c, (int)AtlasIndex0.VC_MED);

            c = Color.Lerp( game.C_blue0, game.C_blue1, game.pulse_out2 );
            c.a = alpha;
            
            game.DrawQuadBarHorizontal(pos, len2 - 5, len2 - 5, len, c, (int)AtlasIndex0.CIRCLE1);
        }
        else
        {
            c = game.C_blue1;
            c.a = alpha * ( fade ? 0.25f : 1 );
            
            game.DrawQuadBarHorizontal(pos, len2 + 2, len2 + 2, len, c, (int)AtlasIndex0.VC_MED);
            
            c = game.C_blue1h;
            c.a = alpha * ( fade ? 0.25f : 1 );
            
            game.DrawQuadBarHorizontal(pos, len2 - 5, len2 - 5, len, c, (int)AtlasIndex0.CIRCLE1);
        }
        Color c2;
        if ( highlight )
        {
            c = game.C_white;
            c2 = game.C_blue1h;
        }
        else
        {
            c = game.C_blue0;
            c2 = game.C_blue2;
        }
        if ( fade )
        {
            DrawStringSmall( s , pos , 0.8f , StringOffset.CENTER , c , 0.25f );
        }
        else
        {
            DrawStringSmallShadow( s , pos , 0.8f , StringOffset.CENTER , c , c2 , 1.0f );
        }
    }
    public void DrawLargeMessageHighlightFade(string s, Vector2 pos, bool highlight, bool fade)
    {
        Color c;

        // Same look as the small version but with a fixed 440 bar, I_LARGE_H height and text scale
        // 1.2.
        float len = 440f; // fixed size
        float len2 = I_LARGE_H;

        if (highlight)
        {
            c = Color.Lerp( game.C_white, game.C_blue0, game.pulse_out2 ); // thin light dark to dark heavy lblue
            c.a = alpha;

            game.DrawQuadBarHorizontal(pos, len2 + 2, len2 + 2, len, c, (int)AtlasIndex0.VC_MED);

            c = Color.Lerp( game.C_blue0, game.C_blue1, game.pulse_out2 );
            c.a = alpha;
            
            game.DrawQuadBarHorizontal(pos, len2 - 5, len2 - 5, len, c, (int)AtlasIndex0.CIRCLE1);
        }
        else
        {
            c = game.C_blue1;
            c.a = alpha * ( fade ? 0.25f : 1 );
            
            game.DrawQuadBarHorizontal(pos, len2 + 2, len2 + 2, len, c, (int)AtlasIndex0.VC_MED);
            
            c = game.C_blue1h;
            c.a = alpha * ( fade ? 0.25f : 1 );
            
            game.DrawQuadBarHorizontal(pos, len2 - 5, len2 - 5, len, c, (int)AtlasIndex0.CIRCLE1);
        }
        Color c2;
        if ( highlight )
        {
            c = game.C_white;
            c2 = game.C_blue1h;
        }
        else
        {
            c = game.C_blue0;
            c2 = game.C_blue2;
        }
        if ( fade )
        {
            DrawStringSmall( s , pos , 1.2f , StringOffset.CENTER , c , 0.25f );
        }
        else
        {
            DrawStringSmallShadow( s , pos , 1.2f , StringOffset.CENTER , c , c2 , 1.0f );
        }
    }
    public void DrawPauseMenu()
    {
        StartMenuFade();
        DrawMenuBG( 108f );

        Vector2 pos = ( Vector2.up*(-64f) );

        // pause_state 3 or 4 shows the end-game confirmation with YES and NO; any other state
        // shows RESUME and QUIT. Both use indices 0 and 1, so their meaning depends on
        // pause_state.
        if ( ( game.pause_state != 3 ) && ( game.pause_state != 4 ) )
        {
            DrawTitleBar( pos , "PAUSED" );
            pos.y += 64;
            SelectAndDrawSmallItem( "RESUME" , pos , 0 , false );

            pos.y += 64;
            SelectAndDrawSmallItem( "QUIT" , pos , 1 , false );
        }
        else
        {
            DrawTitleBar( pos , "END GAME?" );
            pos.y += 64;
            SelectAndDrawSmallItem( "YES" , pos , 0 , false );

            pos.y += 64;
            SelectAndDrawSmallItem( "NO" , pos , 1 , false );
        }
        EndMenuFade();
    }
    public void DrawUIBG( Vector2 pos, float sz)
    {
		game.DrawQuadUI(pos, 800f, sz, game.C_blue2, (0.6f*alpha), (int)AtlasIndex0.BOX1 , EdgeFade.NONE);
		game.DrawQuadUI(pos, 600f, sz, game.C_blue1, (0.6f*alpha), (int)AtlasIndex0.GRADIENT_LR1 , EdgeFade.NONE);

        Color c =  Color.Lerp( game.C_orange5, game.C_yellow4, ( anim_state2 ) ) ;
		game.DrawQuadUI(pos - (Vector2.up*(sz + 2)), 800, 3f, c, alpha , (int)AtlasIndex0.BOX1 , EdgeFade.NONE);
		game.DrawQuadUI(pos + (Vector2.up*(sz + 2)), 800, 3f, c, alpha , (int)AtlasIndex0.BOX1 , EdgeFade.NONE);
    }
    public void DrawJustText()
    {
        // The colour pulses with anim_state2 and flashes toward yellow by anim_state3, which
        // Update decays at 3 per unit of frame time.
        Color c1 = game.C_orange2 ;
		Color c2 = Color.Lerp( game.C_orange5, game.C_orange6, ( anim_state2 ) * 0.5f ) ;
		c2 = Color.Lerp(c2, game.C_yellow6, anim_state3);
		DrawStringLargeShadow(display_string, position + Vector2.up*3, 0.75f, StringOffset.CENTER, c2, c1 , 1.0f );

    }
    public void DrawJustTextMinor()
    {
        // Smaller, blue counterpart of DrawJustText without the yellow flash.
        Color c1 = Color.Lerp( game.C_blue4, game.C_blue5, ( anim_state2 ) * 0.5f ) ;
		Color c2 = game.C_blue1;
		DrawStringSmallShadow(display_string, position + Vector2.up*1, 0.75f, StringOffset.CENTER, c1, c2 , 1.0f );
    }
    public void DrawCredit()
    {
        Color c1 = Color.Lerp( game.C_blue5, game.C_blue6, ( anim_state2 ) * 0.5f ) ;
		Color c2 = game.C_blue1;
		DrawStringSmallShadow(display_string, position + Vector2.up*2, 1.5f, StringOffset.CENTER, c1, c2 , 1.0f );
    }
    public void DrawCreditTitle()
    {
        // Drawn as an unhighlighted large item, but through the draw-only helper, so it is never
        // hit-tested.
        DrawLargeMessageHighlightFade( display_string , position , false , false );
    }

    public void DrawStringLargeShadow(string s, Vector2 pos, float scale, StringOffset so, Color c1, Color c2, float alpha_mod)
    {
        // The shadow in c2 is drawn first at +2,+2, so the c1 call comes after it. Offsets use
        // twice STRING_OFFSET and STRING_X_OFFSET times scale, and both colours' alpha is replaced
        // by alpha×alpha_mod, so any alpha the caller set on them is ignored.
        pos.y += STRING_OFFSET*scale*2;
        pos.x += STRING_X_OFFSET*scale*2;
        c1.a = alpha*alpha_mod;
        c2.a = alpha*alpha_mod;

        switch (so)
        {
        case StringOffset.CENTER: game.DrawStringAlignCenter( s , pos + (Vector2.one*2), (LARGE_STRING * scale), c2 , -1f , 0.8f ); game.DrawStringAlignCenter( s , pos, (LARGE_STRING * scale), c1, -1f , 0.8f); break;
		case StringOffset.RIGHT: game.DrawStringAlignRight( s , pos + (Vector2.one*2), (LARGE_STRING * scale), c2 , -1f , 0.8f ); game.DrawStringAlignRight( s , pos, (LARGE_STRING * scale), c1, -1f , 0.8f); break;
		case StringOffset.LEFT:  game.DrawStringAlignLeft( s , pos + (Vector2.one*2), (LARGE_STRING * scale), c2 , -1f , 0.8f );  game.DrawStringAlignLeft( s , pos, (LARGE_STRING * scale), c1, -1f , 0.8f);  break;
        }
    }
    public void DrawStringLarge(string s, Vector2 pos, float scale, StringOffset so, Color c1, float alpha_mod)
    {
        // Same offsets and alpha rule as DrawStringLargeShadow, with no shadow.
        pos.y += STRING_OFFSET*scale*2;
        pos.x += STRING_X_OFFSET*scale*2;
        c1.a = alpha*alpha_mod;

        switch (so)
        {
        case StringOffset.CENTER: game.DrawStringAlignCenter( s , pos, (LARGE_STRING * scale), c1, -1f , 0.8f ); break;
		case StringOffset.RIGHT: game.DrawStringAlignRight( s , pos, (LARGE_STRING * scale), c1, -1f , 0.8f); break;
		case StringOffset.LEFT:  game.DrawStringAlignLeft( s , pos, (LARGE_STRING * scale), c1, -1f , 0.8f);  break;
        }
    }
    public void DrawStringSmallShadow(string s, Vector2 pos, float scale, StringOffset so, Color c1, Color c2, float alpha_mod)
    {
        // Same as the large shadow version but with single offsets and SMALL_STRING as the base
        // size.
        pos.y += STRING_OFFSET*scale;
        pos.x += STRING_X_OFFSET*scale;
        c1.a = alpha*alpha_mod;
        c2.a = alpha*alpha_mod;

        switch (so)
        {
        case StringOffset.CENTER: game.DrawStringAlignCenter( s , pos + (Vector2.one*2), (SMALL_STRING * scale), c2 , -1f , 0.8f ); game.DrawStringAlignCenter( s , pos, (SMALL_STRING * scale), c1, -1f , 0.8f); break;
		case StringOffset.RIGHT: game.DrawStringAlignRight( s , pos + (Vector2.one*2), (SMALL_STRING * scale), c2 , -1f , 0.8f ); game.DrawStringAlignRight( s , pos, (SMALL_STRING * scale), c1, -1f , 0.8f); break;
		case StringOffset.LEFT:  game.DrawStringAlignLeft( s , pos + (Vector2.one*2), (SMALL_STRING * scale), c2 , -1f , 0.8f );  game.DrawStringAlignLeft( s , pos, (SMALL_STRING * scale), c1, -1f , 0.8f);  break;
        }
    }
    public void DrawStringSmall(string s, Vector2 pos, float scale, StringOffset so, Color c1, float alpha_mod)
    {
        // Same offsets and alpha rule as DrawStringSmallShadow, with no shadow.
        pos.y += STRING_OFFSET*scale;
        pos.x += STRING_X_OFFSET*scale;
        c1.a = alpha*alpha_mod;

        switch (so)
        {
        case StringOffset.CENTER: game.DrawStringAlignCenter( s , pos, (SMALL_STRING * scale), c1, -1f , 0.8f ); break;
		case StringOffset.RIGHT: game.DrawStringAlignRight( s , pos, (SMALL_STRING * scale), c1, -1f , 0.8f); break;
		case StringOffset.LEFT:  game.DrawStringAlignLeft( s , pos, (SMALL_STRING * scale), c1, -1f , 0.8f);  break;
        }
    }
}
}
