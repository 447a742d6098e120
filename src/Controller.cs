/*
 * Turns raw Unity input from the mouse, up to four touches, gamepad axes and buttons, and arrow
 * keys into per-frame state the game reads: two stick vectors plus counters for action and menu
 * buttons. Update picks one input path on each call, and switches between touch and gamepad modes
 * through use_gamepad and game.menu_use_mouse. On the touch path, screen points are raycast onto
 * the overlay box and split by the sign of x into a left and a right finger, and each finger is
 * tracked by its nearness to its last position. Those fingers are then hit-tested against the five
 * TouchButtons built by InitTouch, which must run first. select_up is a one-shot flag that the
 * mouse, touch and select paths set and PushedSelect consumes.
 */
namespace Ralvelia {
using UnityEngine;

public class Controller
{
  /// <summary>
  /// Only this many touches are read per call; it also sizes unity_touch_pos.
  /// </summary>
  public const int UNITY_TOUCHES = 4;
  
  // controls
  public RGame game;
  public bool controller_360;
  /// <summary>
  /// Both stick vectors are zeroed inside a dead zone and scaled to length 1 when longer; positive
  /// y means down, as the down button sets y to 1.
  /// </summary>
  public Vector2 stick_move;
  public Vector2 stick_fire;
  
  /// <summary>
  /// Action counters grow by one per call while held, become -1 on the first call after release,
  /// then 0. For example, held for three calls they read 1, 2, 3, then -1, then 0.
  /// </summary>
  public int button_charge;
  public int button_weapon_next;
  public int button_weapon_prev;
  public int button_pause;
  
  // keyboard
  public bool use_keyboard;
  public bool use_gamepad;
  
  // menu
  public int menu_up;
  /// <summary>
  /// The menu direction counters count consecutive calls the direction is held and drop straight to
  /// 0, with no -1 release step.
  /// </summary>
  public int menu_down;
  public int menu_left;
  public int menu_right;
  
  public int menu_lb;
  public int menu_rb;
  
  /// <summary>
  /// menu_select and menu_back use the same 1, 2, ..., -1, 0 scheme as the action counters;
  /// PushedSelect reacts to the -1 of menu_back.
  /// </summary>
  public int menu_select;
  public int menu_back;
  public int menu_exit;
  
  /// <summary>
  /// Index 0 is the left stick and 1 the right stick; ControllerVirtualJoystick reads 3 as charge,
  /// 2 as next weapon and 4 as pause.
  /// </summary>
  public TouchButton[] touch_button;
  /// <summary>
  /// These count consecutive unpaused gameplay calls with a touch on that half; 0 makes the next
  /// touch on that half be taken without distance tracking.
  /// </summary>
  public int touch_framesL;
  public int touch_framesR;

  private Vector3 raw_mouse_pos; // internal use only, normally
  public Vector2 raw_touch_pos;
  
  /// <summary>
  /// This grows while mouse button 0 or any touch is down; the first call after release sets it to
  /// -1 and raises select_up, and the next idle call sets it to 0.
  /// </summary>
  public int touch_frames_any;
  
  // touch input
  public bool use_touch=true;
  public Vector2 touch_posL=Vector2.up*-1000f;
  public Vector2 touch_posR=Vector2.up*-1000f;
  // tracking which finger is which by position
  public Vector2 touch_lastL=Vector2.up*1000f;
  public Vector2 touch_lastR=Vector2.up*1000f;
  
  /// <summary>
  /// These are points in overlay space with y negated from the raycast hit; an entry keeps its old
  /// value when the ray misses or that touch is absent.
  /// </summary>
  public Vector2[] unity_touch_pos=new Vector2[UNITY_TOUCHES];
  
  /// <summary>
  /// This is static, so constructing any Controller on a tablet lowers it for every instance.
  /// </summary>
  public static float BUTTON_BUFFER=20f;
  
  /// <summary>
  /// This is indexed by game.opt_vc_size, so that option must stay in 0..2.
  /// </summary>
  public float[] stick_sens={3f,1.65f,1f};
  
  /// <summary>
  /// These are axis names passed to Input.GetAxisRaw; each must be defined in the project's input
  /// settings, or Unity throws when it is read.
  /// </summary>
  public string joy_x_axis="Axis1";
  public string joy_y_axis="Axis2";
  public string joy2_x_axis="Axis3";
  public string joy2_y_axis="Axis4";
  
  public bool show_360_names=true;
  public bool no_axis_conflict=true;
  
  /// <summary>
  /// The constructor's call to ConfigureControllerButtons overwrites every kc_gp_ value, so these
  /// initial values are replaced before any Update.
  /// </summary>
  public KeyCode kc_gp_select=KeyCode.JoystickButton14;
  public KeyCode kc_gp_back=KeyCode.JoystickButton13;
  public KeyCode kc_gp_charge=KeyCode.JoystickButton14;
  public KeyCode kc_gp_weapon_next=KeyCode.JoystickButton8;
  public KeyCode kc_gp_weapon_prev=KeyCode.JoystickButton9;
  public KeyCode kc_gp_pause=KeyCode.JoystickButton0;
  public KeyCode kc_gp_up=KeyCode.JoystickButton4;
  public KeyCode kc_gp_down=KeyCode.JoystickButton6;
  public KeyCode kc_gp_left=KeyCode.JoystickButton7;
  public KeyCode kc_gp_right=KeyCode.JoystickButton5;
  
  public KeyCode kc_kb_menu_up=KeyCode.UpArrow;
  public KeyCode kc_kb_menu_down=KeyCode.DownArrow;
  public KeyCode kc_kb_menu_left=KeyCode.LeftArrow;
  public KeyCode kc_kb_menu_right=KeyCode.RightArrow;
  
  public KeyCode kc_ms_select=KeyCode.Mouse0;
  
  /// <summary>
  /// This holds unity_touch_pos[0] from before the current call's reads, and is refreshed whenever
  /// the touch count changes.
  /// </summary>
  public Vector2 last_touch_pos;
  public int last_touch_count;
  
  /// <summary>
  /// These are the last virtual stick vectors; once released they decay by 0.95 per call instead of
  /// snapping to zero.
  /// </summary>
  public Vector2 vj_pos_left;
  public Vector2 vj_pos_right;

  public Controller(RGame g)
  {
    game=g;
    
    // A tablet also gets smaller, nudged touch buttons in InitTouchPositions.
    if(UnityManager.tablet)BUTTON_BUFFER=5f;
    
    // default preference start:
    use_touch=true;
    ConfigureControllerButtons();
  }
  
  /// <summary>
  /// The two branches differ only in the pause button and, in the editor branch, the second-stick
  /// axes.
  /// </summary>
  public void ConfigureControllerButtons()
  {
    // 360 check goes here:
    controller_360=Application.isEditor;
    
    if(controller_360)
    {
      kc_gp_select=KeyCode.JoystickButton0;
      kc_gp_back=KeyCode.JoystickButton1;
      
      kc_gp_charge=KeyCode.JoystickButton4;
      kc_gp_weapon_next=KeyCode.JoystickButton5;
      kc_gp_weapon_prev=KeyCode.JoystickButton3;
      kc_gp_pause=KeyCode.JoystickButton7;
      
      kc_gp_up=KeyCode.JoystickButton15; // get away from these overlaps
      kc_gp_down=KeyCode.JoystickButton15;
      kc_gp_left=KeyCode.JoystickButton15;
      kc_gp_right=KeyCode.JoystickButton15;
      
      // Only the editor branch moves the fire stick to Axis4/Axis5; otherwise it stays on
      // Axis3/Axis4.
      joy2_x_axis="Axis4";
      joy2_y_axis="Axis5";
    }
    else
    {
      kc_gp_select=KeyCode.JoystickButton0;
      kc_gp_back=KeyCode.JoystickButton1;
      
      kc_gp_charge=KeyCode.JoystickButton4;
      kc_gp_weapon_next=KeyCode.JoystickButton5;
      kc_gp_weapon_prev=KeyCode.JoystickButton3;
      kc_gp_pause=KeyCode.JoystickButton10;
      
      kc_gp_up=KeyCode.JoystickButton15; // get away from these overlaps
      kc_gp_down=KeyCode.JoystickButton15;
      kc_gp_left=KeyCode.JoystickButton15;
      kc_gp_right=KeyCode.JoystickButton15;
    }
  }

  /// <summary>
  /// In touch mode with a gamepad, touch drives input while menu_use_mouse is set, and pad select,
  /// directions or pause leave it; otherwise the pad drives input, and any touch returns to mouse
  /// mode and drops the gamepad. Without a gamepad, select, pause, next weapon or charge switch to
  /// it. In non-touch mode, mouse and keyboard or joystick both run every call.
  /// </summary>
  public void Update()
  {
    if(use_touch)
    {
      if(use_gamepad)
      {
        if(game.menu_use_mouse)
        {
          // During unpaused gameplay ControllerTouch itself also calls
          // ControllerKeyboardOrJoystick when use_gamepad is set.
          ControllerTouch(); // mouse support for touch-capable devices if they have not pushed a controller button yet
          
          if(Input.GetKey(kc_gp_select)||
            Input.GetKey(kc_gp_up)||
            Input.GetKey(kc_gp_down)||
            Input.GetKey(kc_gp_pause)||
            Input.GetKey(kc_gp_left)||
            Input.GetKey(kc_gp_right))
          {
            game.menu_use_mouse=false;
          }
          
        }
        else
        {
          ControllerKeyboardOrJoystick();
          if(Input.touchCount>0)
          {
            game.menu_use_mouse=true;
            use_gamepad=false;
            
          }
        }
      }
      else
      {
        ControllerTouch();
        if(Input.GetKey(kc_gp_select)||
          Input.GetKey(kc_gp_pause)||
          Input.GetKey(kc_gp_weapon_next)||
          Input.GetKey(kc_gp_charge))
        {
          game.menu_use_mouse=false;
          
          use_gamepad=true;
          
        }
      }
    }
    else
    {
      ControllerMouse();
      if(ControllerKeyboardOrJoystick())game.menu_use_mouse=false;
    }
    
    // This is an editor-only key that grants achievements 0, 2 and 12, so achieve_names needs at
    // least 13 entries.
    if(Application.isEditor && Input.GetKeyDown(KeyCode.A))
    {
      game.NewAchievement(game.achievements.achieve_names[0],0);
      game.NewAchievement(game.achievements.achieve_names[2],2);
      game.NewAchievement(game.achievements.achieve_names[12],12);
    }
  }
  
  /// <summary>
  /// This must run before ControllerTouch or ControllerVirtualJoystick, which index touch_button
  /// directly.
  /// </summary>
  public void InitTouch()
  {
    touch_button=new TouchButton[5];
    
    for(int i=0;i<5;++i)touch_button[i]=new TouchButton();
    
    InitTouchPositions();

  }
  
  /// <summary>
  /// Left-side buttons sit at negative x and right-side ones at positive x, matching the x &lt; 0
  /// split in ControllerTouch. The order is defaults, then custom offsets, then the flip, then
  /// button 4, then tablet scaling.
  /// </summary>
  public void InitTouchPositions()
  {
    // LEFT
    touch_button[0].pos.x=RGame.UI_LEFT+145f; // left stick
    touch_button[0].pos.y=RGame.UI_BOTTOM-145;
    touch_button[0].size=110;
    touch_button[0].left_side=true;
    touch_button[0].tex_index=110;
    
    // RIGHT
    touch_button[1].pos.x=RGame.UI_RIGHT-145;
    touch_button[1].pos.y=RGame.UI_BOTTOM-145f;
    touch_button[1].size=110;
    touch_button[1].tex_index=110;
    touch_button[1].left_side=false;
    
    touch_button[3].pos.x=RGame.UI_LEFT+350;
    touch_button[3].pos.y=RGame.UI_BOTTOM-95;
    touch_button[3].size=70;
    touch_button[3].left_side=true;
    touch_button[3].tex_index=109;
    // RIGHT
    touch_button[2].pos.x=RGame.UI_RIGHT-350; // right button
    touch_button[2].pos.y=RGame.UI_BOTTOM-95;
    touch_button[2].size=70;
    touch_button[2].tex_index=109;
    touch_button[2].left_side=false;
    
    // CUSTOM TOUCH BUTTON POSITIONS
    for(int i=0;i<4;++i)
    {
      // A nonzero saved offset replaces the position, and x is forced to the button's side: for
      // left stick 0, an offset of (200, -300) becomes (-200, -300).
      if(game.opt_vc_offset[i]!=Vector2.zero)
      {
        touch_button[i].pos=game.opt_vc_offset[i];
        if(touch_button[i].pos.x>0f && touch_button[i].left_side)touch_button[i].pos.x*=-1f;
        if(touch_button[i].pos.x<0f && !touch_button[i].left_side)touch_button[i].pos.x*=-1f;
          
      }
    }
    
    // The flip runs after customization, so custom positions are mirrored too.
    if(game.opt_vc_flip)FlipTouchButtons();
    
    // Button 4 is placed after the offset and flip loops, so neither option moves it.
    touch_button[4].pos.x=RGame.UI_RIGHT-70f;
    touch_button[4].pos.y=RGame.UI_TOP+70f;
    touch_button[4].size=70;
    touch_button[4].limited_range=true;
    touch_button[4].tex_index=109;
    
    // Every button shrinks to 85% size, and each is nudged 10 to 15 units.
    if(UnityManager.tablet)
    {
      for(int i=0;i<5;++i)
      {
        touch_button[i].size*=0.85f;
      }
      
      touch_button[0].pos.x-=10;
      touch_button[0].pos.y+=10;
      touch_button[1].pos.x+=10;
      touch_button[1].pos.y+=10;
      
      touch_button[3].pos.x-=15;
      touch_button[3].pos.y+=10;
      touch_button[2].pos.x+=15;
      touch_button[2].pos.y+=10;
      
      touch_button[4].pos.x+=10;
      touch_button[4].pos.y-=10;
  
    }
  }
  
  /// <summary>
  /// This mirrors buttons 0 to 3 across x = 0 and swaps their side; calling it twice restores them.
  /// </summary>
  public void FlipTouchButtons()
  {
    for(int i=0;i<4;++i)
    {
      touch_button[i].left_side=!touch_button[i].left_side;
      touch_button[i].pos.x*=-1f;
    }
  }
  
  /// <summary>
  /// This clamps a button inside its half with a 10-unit margin from the centre line and edges,
  /// using its current size, so scaling first changes the bounds.
  /// </summary>
  public void LimitTouchButton(int idx)
  {
    float size=touch_button[idx].size;
    if(touch_button[idx].left_side)
    {
      
      touch_button[idx].pos.x=Mathf.Clamp(touch_button[idx].pos.x,RGame.UI_LEFT+touch_button[idx].size+10f,-10f-touch_button[idx].size);
      touch_button[idx].pos.y=Mathf.Clamp(touch_button[idx].pos.y,-100f+size,RGame.UI_BOTTOM-size-10f);
      
    }
    else
    {
      
      touch_button[idx].pos.x=Mathf.Clamp(touch_button[idx].pos.x,10f+touch_button[idx].size,RGame.UI_RIGHT-touch_button[idx].size-10f);
      touch_button[idx].pos.y=Mathf.Clamp(touch_button[idx].pos.y,-100f+size,RGame.UI_BOTTOM-size-10f);
    }
  }
  
  public void ControllerMouse()
  {
    last_touch_pos=unity_touch_pos[0];
    
    raw_mouse_pos=Input.mousePosition;
    // The mouse ray from the overlay camera is cast against the box; on a miss, unity_touch_pos[0]
    // keeps its previous point.
    if(game.game_manager.box.Raycast(game.game_manager.camera_script.overlay_camera
      .ScreenPointToRay(raw_mouse_pos),out game.raycast_hit,Mathf.Infinity))
    {
      unity_touch_pos[0].x=game.raycast_hit.point.x;
      unity_touch_pos[0].y=-game.raycast_hit.point.y;
    }
    
    if(Input.GetMouseButton(0))
    {
      game.menu_use_mouse=true;
      touch_frames_any++;
    }
    else if(touch_frames_any>0)
    {
      
      touch_frames_any=-1;
      
      select_up=true;
      
    }
    else
    {
      touch_frames_any=0;
    }
    
    // The right and middle buttons only switch to mouse mode; they feed no counter.
    if(Input.GetMouseButton(1)||Input.GetMouseButton(2))
    {
      game.menu_use_mouse=true;
    }
  }
  
  public void ControllerTouch()
  {
    last_touch_pos=unity_touch_pos[0];
    
    
    // These hold the best squared distance so far on each side; the huge start lets the first
    // candidate win.
    float lTD=9999999f;
    float rTD=9999999f;
    
    // The previous finger positions are saved before the loop overwrites them; the button hold
    // test below compares against them.
    touch_lastL=touch_posL;
    touch_lastR=touch_posR;
    
    float testD;
    bool touching_left=false;
    bool touching_right=false;
    
    Touch touch;
    int i;
    for(i=0;i<UNITY_TOUCHES;++i)
    {
      if(Input.touchCount>i)
      {
        
        touch=Input.GetTouch(i);
        
        raw_touch_pos=touch.position;
        
        if(game.game_manager.box.Raycast(game.game_manager.camera_script.overlay_camera
          .ScreenPointToRay(raw_touch_pos),out game.raycast_hit,Mathf.Infinity))
        {
          unity_touch_pos[i].x=game.raycast_hit.point.x;
          unity_touch_pos[i].y=-game.raycast_hit.point.y;
        }
        
        // A touch at x exactly 0 counts as right.
        if(unity_touch_pos[i].x<0)
        {
          touching_left=true;
          
          // With no touch on this side last call, each touch here overwrites touch_posL, so the
          // highest-index one wins. touch_framesL only changes in unpaused gameplay, so elsewhere
          // this test uses a stale count.
          if(touch_framesL==0)
          {
            touch_posL=unity_touch_pos[i];
            lTD=0;
          }
          else
          {
            // With the previous point (-300, 400), a touch at (-310, 405) scores 125 and one at
            // (-100, 200) scores 80000, so the first is kept as the same finger.
            testD=(touch_lastL-unity_touch_pos[i]).SqrMagnitude();
            if(testD<lTD)
            {
              touch_posL=unity_touch_pos[i];
              lTD=testD;
            }
          }
        }
        else
        {
          touching_right=true;
          
          if(touch_framesR==0)
          {
            touch_posR=unity_touch_pos[i];
            rTD=0;
          }
          else
          {
            testD=(touch_lastR-unity_touch_pos[i]).SqrMagnitude();
            if(testD<rTD)
            {
              touch_posR=unity_touch_pos[i];
              rTD=testD;
            }
          }
        }
      }
    }
    
    
    i=Input.touchCount;
    if(i>0)
    {
      game.menu_use_mouse=true;
      
      // When fingers are added or removed, the reference point jumps to the current first touch.
      if(i!=last_touch_count)
      {
        last_touch_pos=unity_touch_pos[0];
      }
      touch_frames_any++;
    }
    else if(touch_frames_any>0)
    {
      
      touch_frames_any=-1;
      
      select_up=true;
      
    }
    else
    {
      touch_frames_any=0;
    }
    last_touch_count=i;
    
    // The finger counters and buttons update only in unpaused gameplay; otherwise they keep their
    // last values.
    if(game.game_state==GameState.GS_GAMEPLAY && !game.paused)
    {
    
      if(touching_left)
      {
        touch_framesL++;
      }
      else
      {
        touch_framesL=0;
      }
      
      if(touching_right)
      {
        touch_framesR++;
      }
      else
      {
        touch_framesR=0;
      }
      
      bool this_frame;
      // A button stays held while its last_pos exactly equals its side's previous finger position.
      // A new finger can grab a button only in its first two frames, except the sticks 0 and 1,
      // which also grab a finger that slides in later and reset down_pos to it.
      for(i=0;i<5;++i)
      {
        this_frame=false;
        if(touch_button[i].left_side)
        {
          
          // left side
          if(touch_framesL>0)
          {
          
            if(touch_button[i].last_pos==touch_lastL)
            {
              this_frame=true;
            }
            else if(touch_framesL<3 && touch_button[i].Contains(touch_posL))
            {
              this_frame=true;
            }
            else if(i==0 || i==1)
            {
              if(touch_button[i].Contains(touch_posL) && touch_framesL>=3)
              {
                touch_button[i].down_pos=touch_posL;
                this_frame=true;
              }
            }
            
          }
          if(this_frame)
          {
            if(touch_framesL==1)
            {
              touch_button[i].down_pos=touch_posL;
            }
            touch_button[i].last_pos=touch_posL;
            touch_button[i].frames++;
            touch_button[i].flash=1;
          }
          else
          {
            // On release, flash decays by 0.1 per call, from 1 to 0 in ten calls.
            touch_button[i].last_pos=Vector2.zero;
            touch_button[i].frames=0;
            touch_button[i].flash=Mathf.Max(0,touch_button[i].flash-0.1f);
          }
        }
        else
        {
          // right side
          if(touch_framesR>0)
          {
            
            if(touch_button[i].last_pos==touch_lastR)
            {
              if(touch_button[i].limited_range)
              {
                // A limited-range button drops a held finger once it slides out of
                // ContainsLimited, even though the finger still matches.
                if(touch_button[i].ContainsLimited(touch_posR))this_frame=true;
              }
              else this_frame=true;
            }
            else if(touch_framesR<3&&touch_button[i].Contains(touch_posR))
            {
              this_frame=true;
            }
            else if(i==0 || i==1)
            {
              if(touch_button[i].Contains(touch_posR) && touch_framesR>=3)
              {
                touch_button[i].down_pos=touch_posR;
                this_frame=true;
              }
            }
            
          }
          if(this_frame) // store last position if in range
          {
            if(touch_framesR==1)
            {
              touch_button[i].down_pos=touch_posR;
            }
            touch_button[i].last_pos=touch_posR;
            touch_button[i].frames++;
            touch_button[i].flash=1f;
          }
          else // clears when touch ends, no error margin
          {
            touch_button[i].last_pos=Vector2.zero;
            touch_button[i].frames=0;
            touch_button[i].flash=Mathf.Max(0,touch_button[i].flash-0.1f);
          }
        }
      }
      
      // Stealing SHOOT touch for Ultra Mode charge button...
      if(touch_button[3].frames>0 && touch_button[0].frames>0)
      {
        // While the left stick and button 3 are both held and player 0 has no ultra meter, button
        // 3 is released each call. Setting last_pos to its own pos breaks the exact-match hold,
        // and a finger older than two frames cannot regrab it.
        if(game.player_manager.player[0].ultra_meter<=0)
        {
          touch_button[3].frames=0;
          touch_button[3].last_pos=touch_button[3].pos;
          
        }
      }
      
      // In gameplay, the gamepad path replaces the virtual stick and button output.
      if(use_gamepad)
      {
        ControllerKeyboardOrJoystick();
      }
      else
      {
        ControllerVirtualJoystick();
      }
      
    }
  }
  
  /// <summary>
  /// This is set on touch or mouse release and on the first call of a select press; it stays set
  /// until PushedSelect consumes it.
  /// </summary>
  public bool select_up;
  
  public bool PushedSelect(int back_selection=-1)
  {
    // A pending select is consumed first, so it wins over a back press in the same call.
    if(select_up)
    {
      select_up=false;
      return true;
    }
    
    // menu_back is -1 only on the frame the back button is released; Escape fires on the frame it
    // goes down. back_selection of -1 means the caller has no back option, and then both are
    // ignored. Otherwise menu_back is reset to 0, so a second call in the same frame does not fire
    // again.
    if(menu_back==-1 || Input.GetKeyDown(KeyCode.Escape))
    {
      if(back_selection>-1)
      {
        menu_back=0;
        game.menu_selection=back_selection;
        return true;
      }
    }
    
    return false;
  }
  
  public void ControllerVirtualJoystick()
  {
    stick_move=Vector2.zero;
    
    float mag;
    
    if(touch_button[0].frames>0)
    {
      stick_move.x=touch_button[0].GetX(stick_sens[game.opt_vc_size]);
      stick_move.y=touch_button[0].GetY(stick_sens[game.opt_vc_size]);
  
      mag=stick_move.magnitude;
      // This is a 0.1 dead zone with clamping to unit length: (1.2, 0.9) has length 1.5 and
      // becomes (0.8, 0.6).
      if(mag<0.1f)
      {
        stick_move=Vector2.zero;
      }
      else if(mag>1)
      {
        stick_move.x/=mag;
        stick_move.y/=mag;
      }
      
      vj_pos_left=stick_move;
    }
    else // fade
    {
      // At 0.95 per call, the displayed stick falls below half its length after 14 calls.
      vj_pos_left*=0.95f;
    }
    
    stick_fire=Vector2.zero;
    
    if(touch_button[1].frames>0)
    {
      stick_fire.x=touch_button[1].GetX(stick_sens[game.opt_vc_size]);
      stick_fire.y=touch_button[1].GetY(stick_sens[game.opt_vc_size]);
      
      mag=stick_fire.magnitude;
      if(mag<0.1f)
      {
        stick_fire=Vector2.zero;
      }
      else if(mag>1)
      {
        stick_fire.x/=mag;
        stick_fire.y/=mag;
      }
      vj_pos_right=stick_fire;
    }
    else // fade
    {
      vj_pos_right*=0.95f;
    }
    
    // The touch path drives only charge, next weapon and pause; button_weapon_prev keeps whatever
    // value it last had.
    if(touch_button[3].frames>0)
      button_charge++;
    else if(button_charge>0)
      button_charge=-1;
    else
      button_charge=0;
    
    if(touch_button[2].frames>0)
      button_weapon_next++;
    else if(button_weapon_next>0)
      button_weapon_next=-1;
    else
      button_weapon_next=0;
    
    if(touch_button[4].frames>0)
      button_pause++;
    else if(button_pause>0)
      button_pause=-1;
    else
      button_pause=0;
      
  }
  
  /// <summary>
  /// An axis beyond ±0.45 counts as a held menu direction.
  /// </summary>
  public const float JOY_DIR_TOL=0.45f;
  
  /// <summary>
  /// This returns true when any menu direction, pause, select or back is held; charge and weapon
  /// buttons do not count as menu use.
  /// </summary>
  public bool ControllerKeyboardOrJoystick()
  {
    bool using_menu=false;
    
    stick_move.x=Input.GetAxisRaw(joy_x_axis);
    stick_move.y=Input.GetAxisRaw(joy_y_axis);
    
    float mag=stick_move.magnitude;
    // The move stick uses a 0.2 dead zone, while the fire stick uses 0.1.
    if(mag<0.2f)
    {
      stick_move=Vector2.zero;
    }
    else if(mag>1)
    {
      stick_move.x/=mag;
      stick_move.y/=mag;
    }
    
    // Pad direction buttons override the stick axis on their axis entirely, so up gives y = -1
    // whatever the stick reads.
    if(Input.GetKey(kc_gp_up))stick_move.y=-1;
    if(Input.GetKey(kc_gp_down))stick_move.y=1;
    if(Input.GetKey(kc_gp_left))stick_move.x=-1;
    if(Input.GetKey(kc_gp_right))stick_move.x=1;
    
    
    stick_fire.x=Input.GetAxisRaw(joy2_x_axis);
    stick_fire.y=Input.GetAxisRaw(joy2_y_axis);
    
    mag=stick_fire.magnitude;
    if(mag<0.1f)
    {
      stick_fire=Vector2.zero;
    }
    else if(mag>1)
    {
      stick_fire.x/=mag;
      stick_fire.y/=mag;
    }
    
    // The raw axis is read again, without the dead zone, so menu directions use their own 0.45
    // threshold.
    float axis=Input.GetAxisRaw(joy_x_axis);
    
    if(Input.GetKey(kc_gp_left))axis=-1;
    else if(Input.GetKey(kc_gp_right))axis=1;
    
    if(Input.GetKey(kc_kb_menu_left) || axis<-JOY_DIR_TOL)
    {
      using_menu=true;
      menu_left++;
    }
    else menu_left=0;
    
    if(Input.GetKey(kc_kb_menu_right) || axis>JOY_DIR_TOL)
    {
      using_menu=true;
      menu_right++;
    }
    else menu_right=0;
    
    axis=Input.GetAxisRaw(joy_y_axis);
    if(Input.GetKey(kc_gp_up))axis=-1;
    else if(Input.GetKey(kc_gp_down))axis=1;
    
    if(Input.GetKey(kc_kb_menu_up) || axis<-JOY_DIR_TOL)
    {
      using_menu=true;
      menu_up++;
    }
    else menu_up=0;
    
    if(Input.GetKey(kc_kb_menu_down) || axis>JOY_DIR_TOL)
    {
      using_menu=true;
      menu_down++;
    }
    else menu_down=0;
    
    if(Input.GetKey(kc_gp_charge))
      button_charge++;
    else if(button_charge>0)
      button_charge=-1;
    else
      button_charge=0;
    
    if(Input.GetKey(kc_gp_weapon_next))
      button_weapon_next++;
    else if(button_weapon_next>0)
      button_weapon_next=-1;
    else
      button_weapon_next=0;
    
    if(Input.GetKey(kc_gp_weapon_prev))
      button_weapon_prev++;
    else if(button_weapon_prev>0)
      button_weapon_prev=-1;
    else
      button_weapon_prev=0;
    
    if(Input.GetKey(kc_gp_pause))
    {
      using_menu=true;
      button_pause++;
    }
    else if(button_pause>0)
      button_pause=-1;
    else
      button_pause=0;
    
    if(Input.GetKey(kc_gp_select))
    {
      using_menu=true;
      menu_select++;
      // Gamepad select fires on the press, while touch and mouse fire on release.
      if(menu_select==1)select_up=true;
    }
    else if(menu_select>0)
      menu_select=-1;
    else
      menu_select=0;
    
    if(Input.GetKey(kc_gp_back))
    {
      // Escape is read on its press in PushedSelect, so it does not drive menu_back, and only the
      // gamepad back button counts as menu use for switching out of mouse mode.
      using_menu=true;
      menu_back++;
    }
    else if(menu_back>0)
      menu_back=-1;
    else
      menu_back=0;
    
    return using_menu;
  }
}
}
