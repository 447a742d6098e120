/*
 * Runs the menu screens and the in-round loop as per-frame state machines on the shared game
 * object. Each update method adds FRAMETIME_ACTUAL to state_timer, steps through its own sub_state
 * values, and moves to another screen by setting next_game_state and resetting sub_state and
 * state_timer to zero. Most menu screens follow one pattern: sub_state 0 waits out FADE_TIME and
 * builds a UI element in ui_manager[1], sub_state 1 reads ControllerMenu and PushedSelect to act
 * on menu_selection, and MenuUpdate runs last to tick the camera, the three UI layers and the
 * background. GameplayUpdate runs the wave cycle of arena growth, spawning, bonus tally and death
 * or victory, then updates every manager in a fixed order, with RespawnMenu and MaybeUnlockWave
 * supporting it.
 */
using UnityEngine;
using System.Collections.Generic; //So we can use List!
using Ralvelia;
using System;


namespace Ralvelia {
	//Represents the overall game state - as such should 
	//ONLY hold logically game-scoped data, not anything device or screen related.	
	public partial class RGame {
		
		//ADJUST GAME STATE
		//Allows the player to adjust the position of the touch controls.
		public void AdjustUpdate() {
			// Mouse hover selection is only polled once the menu exists in sub_state 1, so nothing
			// can be picked during the fade-in.
			if(sub_state == 1) {
		        MouseSelectUpdate();
		    }
			Vector2 center_vec = SCREEN_CENTER;
			// state_timer holds real elapsed time since entering this screen; sub_state 0 compares
			// it against FADE_TIME before building the menu.
			state_timer += FRAMETIME_ACTUAL;
			switch (sub_state) {
		        case 0: //Opening fade in, spawns the adjust menu background
		            if (state_timer > FADE_TIME) {
		                ui_manager[1].CreateUIElement(center_vec,7000,UIElementType.ADJUST_MENU);
		                sub_state = 1;
		                // NUM_MENU_OPTIONS is a shared value that every screen overwrites on
		                // entry, so it must be set here together with the default selection.
		                menu_selection = MenuSelectDefault(0);
					    NUM_MENU_OPTIONS = 1;
		            }
		            break;
				case 1: //Main updater
					// Dragging only applies with exactly one finger down, no menu option
					// highlighted (menu_selection below zero) and the touch above y = -60; touches
					// at or below that line never move a button.
					if(controller.touch_frames_any > 0 && Input.touchCount == 1 && 
									menu_selection < 0 && controller.unity_touch_pos[0].y > -60.0f) { // you can touch anywhere on the screen
		                //Moves the nearest touch button on the touched side towards the touch position.
		                float close;
		                float dist;
	                    int i_close;
						int i;
						// The screen is split at x = 0: a left-half touch only considers buttons
						// flagged left_side and measures from touch_posL, while a right-half touch
						// considers the rest and measures from touch_posR.
						if(controller.unity_touch_pos[0].x < 0.0f) {
							// 400 acts as the search radius: a button farther than 400 units from
							// the touch is never chosen, and if none is nearer i_close stays -1
							// and nothing moves.
							close = 400;
							i_close = -1;
							for(i=0;i<4;i++) {
								if(controller.touch_button[i].left_side) {
									dist = (controller.touch_button[i].pos - controller.touch_posL).magnitude;
									if(dist < close) {
										i_close = i;
										close = dist;
									}
	 							}
							}
							if(i_close > -1) { //If we found one
								// Each frame the button moves 3% of the way toward the touch, an
								// exponential ease; for example a button at x = -300 with the
								// touch at x = -200 lands at -297 after one frame.
								// LimitTouchButton is applied right after each move, and flash = 1
								// marks the button being dragged.
								controller.touch_button[i_close].pos = (controller.touch_button[i_close].pos*0.97f) + (controller.touch_posL*0.03f);
								controller.LimitTouchButton(i_close);
								controller.touch_button[i_close].flash = 1.0f;
							}
						}
						else {
							close = 400;
							i_close = -1;
							for(i=0;i<4;i++) {
								if(!controller.touch_button[i].left_side) {
									dist = (controller.touch_button[i].pos - controller.touch_posR).magnitude;
									if(dist < close) {
										i_close = i;
										close = dist;
									}
	 							}
							}
							if(i_close > -1) { //If we found one
								controller.touch_button[i_close].pos = (controller.touch_button[i_close].pos*0.97f) + (controller.touch_posR*0.03f);
								controller.LimitTouchButton(i_close);
								controller.touch_button[i_close].flash = 1.0f;
							}
						}
					}
					// Flash decays by 3 per second down to zero, so a released button fades from
					// full highlight in about a third of a second; this runs every frame whether
					// or not a touch happened.
					for(int i=0;i<4;i++) {
						controller.touch_button[i].flash = Mathf.Max(0,controller.touch_button[i].flash-FRAMETIME_ACTUAL*3.0f);
					}
			        ControllerMenu();
			        if(controller.PushedSelect(1)) {
			            switch (menu_selection) {
			                case 0: //Reset
								// Reset restores the touch positions but keeps the screen open in
								// sub_state 1.
								controller.InitTouchPositions();
								audio.PlayCue((int)SoundEffect.ui_select1,0.6f,0.2f);
								break;
							case 1: //Back
							    ui_manager[1].DestroyAll();
								next_game_state = GameState.GS_OPTIONS;
    	       					// Resetting sub_state and state_timer lets the options screen
    	       					// begin with its own fade-in.
    	       					sub_state = 0;
    							state_timer = 0.0f;
								audio.PlayCue((int)SoundEffect.ui_select1,1.0f,0.0f);
								break;
			            }
			        }
		            break;
			}
			// MenuUpdate runs every frame, including the fade-in, so the camera, UI and background
			// keep animating.
			MenuUpdate();
		}
		
		
		/// <summary>
		/// Shows the rules overlay until its single option is chosen, then returns to the select
		/// screen that matches the current mode.
		/// </summary>
		public void RulesUpdate() {
			if(sub_state == 1) {
		        MouseSelectUpdate();
		    }
			Vector2 center_vec = SCREEN_CENTER;
			state_timer += FRAMETIME_ACTUAL;
			switch (sub_state) {
		        case 0: //Opening fade in, spawns the rules object in the background (group 1)
		            if (state_timer > FADE_TIME) {
		                ui_manager[1].CreateUIElement(center_vec,7000,UIElementType.RULES_OVERLAY);
		                sub_state = 1;
		                menu_selection = MenuSelectDefault(0);
					    NUM_MENU_OPTIONS = 1;
		            }
		            break;
				case 1: //Main updater
			        ControllerMenu();
			        if(controller.PushedSelect(0)) {
			            switch (menu_selection) {
			                case 0:
								ui_manager[1].DestroyAll();
    	       					sub_state = 0;
    							state_timer = 0.0f;
								// A negative challenge is the campaign value set by the main menu,
								// so it returns to wave select; any challenge index returns to
								// challenge select.
								if(challenge <= -1) {
									next_game_state = GameState.GS_WAVES_SELECT;
								} else {
									next_game_state = GameState.GS_CHALLENGE_SELECT;
								}
								audio.PlayCue((int)SoundEffect.ui_select1,1.0f,0.0f);
			                    break;
			            }
			        }
		            break;
			}
			MenuUpdate();
		}
		
		
		/// <summary>
		/// Shows the achievements screen with a back option and, when service buttons are shown, an
		/// option that opens the platform achievements view.
		/// </summary>
		public void AchievementsUpdate() {
			if(sub_state == 1) {
		        MouseSelectUpdate();
		    }
			Vector2 center_vec = SCREEN_CENTER;
			state_timer += FRAMETIME_ACTUAL;
			switch (sub_state) {
		        case 0: //Opening fade in, spawns the achievement menu in the background (group 1)
		            if (state_timer > FADE_TIME) {
		                ui_manager[1].CreateUIElement(center_vec,7000,UIElementType.ACHIEVEMENT_MENU);
		                sub_state = 1;
		                menu_selection = MenuSelectDefault(0);
						// Option 0 is back, and option 1 only exists when service buttons are
						// shown.
						NUM_MENU_OPTIONS = (!GameServices.ShowServiceButtons()) ? 1 : 2; //Two options=achievements and the back button

						ForcePreviousAchievements(); //Show nothing on the first pass!
		            }
		            break;
				case 1: //Main updater
			        ControllerMenu();
			        if(controller.PushedSelect(0)) {
						Debug.Log("PUSHED BUTTON "+menu_selection.ToString());
			            switch (menu_selection) {
			                case 0:
								Debug.Log("BACK");
								ui_manager[1].DestroyAll();
    	       					// Back destroys the UI and moves to sub_state 2, so the switch to
    	       					// the main menu happens on the next call.
    	       					sub_state = 2;
    							state_timer = 0.0f;
								audio.PlayCue((int)SoundEffect.ui_select1,1.0f,0.0f);
			                    break;
							case 1:
								// The service achievements view opens while this screen stays in
								// sub_state 1.
								GameServices.ShowGSAchievements();
								audio.PlayCue((int)SoundEffect.ui_select1,0.5f,0.2f);
								break;
			            }
			        }
					break;
				case 2:
					next_game_state = GameState.GS_MAIN_MENU;
					sub_state = 0;
					state_timer = 0.0f;
					break;
			}
			MenuUpdate();
		}
		
		
		/// <summary>
		/// Runs the main menu and, when its threshold is met, the rate-the-game prompt that
		/// replaces it on entry.
		/// </summary>
		public void MainMenuUpdate() {
			// sub_state above zero covers both the normal menu (1) and the rate prompt (3), which
			// both take mouse input.
			if(sub_state > 0) {
		        MouseSelectUpdate();
		    }
			// center_vec only becomes SCREEN_CENTER when the menu element is built after the fade.
			Vector2 center_vec = Vector2.zero;
			state_timer += FRAMETIME_ACTUAL;
			switch (sub_state) {
		        case 0: //Opening fade in, spawns the main menu
		            if (state_timer > FADE_TIME) {
		                center_vec = SCREEN_CENTER;
						// When the prompt isn't finished and achieve_value[1] is above
						// rate_the_game_kills, the menu opens as the two-option rate prompt in
						// sub_state 3; otherwise it opens the normal five-option menu and only
						// that path runs the news check.
						if(!rate_the_game_done && achievements.achieve_value[1] > rate_the_game_kills) {
							sub_state = 3;
							NUM_MENU_OPTIONS = 2;
						} else {
							NUM_MENU_OPTIONS = 5;
		                	sub_state = 1;
							MoreGames.MaybeShowNews(2);
		                }
		                // The same MAIN_MENU element is built in both cases and kept in menu_ui;
		                // the rate prompt later switches to sub_state 1 without rebuilding it.
		                menu_ui = ui_manager[1].CreateUIElement(center_vec,4000,UIElementType.MAIN_MENU);
		                // Every entry to the main menu resets the player count to one and
		                // menu_state to 0.
		                player_manager.num_players = 1;
		                menu_state = 0;
		                menu_selection = MenuSelectDefault(0);
						PlayMusicTrack(0);
		            }
		            break;
				case 1: //Main settings
			        ControllerMenu();
					// Only menu_state 0 is handled, so input is ignored in any other menu_state.
					switch(menu_state) { //0 is the main menu (with cursor visible)
					case 0:
						if(controller.PushedSelect(5)) {
				            switch (menu_selection) {
								case 0:
									wave_num = 1; //Go back to the beginning in case they cancelled after challenging
									challenge = -1; //Campaign
					                sub_state = 0;
				    	            state_timer = 0.0f;
				                    ui_manager[1].DestroyAll();
									next_game_state = GameState.GS_WAVES_SELECT;
									audio.PlayCue((int)SoundEffect.ui_select1,1.0f,0.0f);
									break;
								case 1:
									// A chosen challenge is kept, so challenge select highlights
									// it again; only the campaign value -1 is replaced by the
									// first challenge.
									if(challenge < 0) {
										challenge = 0;
									}
					                sub_state = 0;
				    	            state_timer = 0.0f;
				                    ui_manager[1].DestroyAll();
									next_game_state = GameState.GS_CHALLENGE_SELECT;
									audio.PlayCue((int)SoundEffect.ui_select1,1.0f,0.0f);
									break;
								case 2:
					                sub_state = 0;
				    	            state_timer = 0.0f;
				                    ui_manager[1].DestroyAll();
									next_game_state = GameState.GS_ACHIEVEMENTS;
									audio.PlayCue((int)SoundEffect.ui_select1,1.0f,0.0f);
									break;
								case 3:
					                sub_state = 0;
				    	            state_timer = 0.0f;
				                    ui_manager[1].DestroyAll();
									next_game_state = GameState.GS_OPTIONS;
									audio.PlayCue((int)SoundEffect.ui_select1,1.0f,0.0f);
									break;
								case 4:
					                sub_state = 0;
				    	            state_timer = 0.0f;
				                    ui_manager[1].DestroyAll();
									next_game_state = GameState.GS_MORE_GAMES;
									audio.PlayCue((int)SoundEffect.ui_select1,1.0f,0.0f);
									break;
								case 5: //Quits!
									// Application.Quit has no effect in the Unity editor, so the
									// sound and the cleared selection still matter there.
									Application.Quit();
								    audio.PlayCue((int)SoundEffect.ui_select1,1.0f,0.0f);
									menu_selection = -1;
									break;
						    }
				        }
						break;
					}
		            break;
				case 3: //Rate the game prompt
					ControllerMenu();
			        if(controller.PushedSelect(1)) {
			            switch (menu_selection) {
			                case 0:
								// Accepting marks the prompt done for good, opens this game's page
								// through MoreGames and saves at once so the choice persists.
								rate_the_game_done = true;
								MoreGames.OpenThisGame();
								SaveToDevice();
								menu_selection = -1;
								NUM_MENU_OPTIONS = 5;
								sub_state = 1;
								state_timer = 0.0f;
								audio.PlayCue((int)SoundEffect.ui_select1,1.0f,0.0f);
			                    break;
							case 1:
								// A first refusal raises the threshold to 15000 so the prompt
								// returns later; a refusal when the threshold is already 15000
								// marks the prompt done.
								if(rate_the_game_kills == 15000) {
									rate_the_game_done = true;
								} else {
									rate_the_game_kills = 15000;
								}
								SaveToDevice();
								// Both choices drop straight into the normal menu with five
								// options, reusing the element built on entry.
								menu_selection = -1;
								NUM_MENU_OPTIONS = 5;
								sub_state = 1;
								state_timer = 0.0f;
								audio.PlayCue((int)SoundEffect.ui_select1,1.0f,0.0f);
								break;
			            }
			        }
					break;
			}
			MenuUpdate();
		}
		
		
		/// <summary>
		/// Each menu row covers four waves: row 0 starts at wave 1, row 1 at wave 5, and row 5 at
		/// wave 21.
		/// </summary>
		public int MenuSelectionToWaveStart(int ms) {
			return(ms*4+1);
		}
		
		
		/// <summary>
		/// Inverse of MenuSelectionToWaveStart by integer division: waves 1 to 4 give row 0 and
		/// waves 5 to 8 give row 1; for example wave 13 gives 12 / 4 = 3.
		/// </summary>
		public int WaveStartToMenuSelection(int ws) {
			return((ws-1)/4);
		}
		
		
		//Wave Select
		//Allows the player to choose a stage to start at
		public void WaveSelectUpdate() {
			if(sub_state > 0) {
		        MouseSelectUpdate();
		    }
			Vector2 center_vec = SCREEN_CENTER;
			state_timer += FRAMETIME_ACTUAL;
			switch (sub_state) {
		        case 0: //Opening fade in, spawns the wave select menu
		            if (state_timer > FADE_TIME) {
						// The highlighted row is restored from the saved wave_start, so returning
						// here shows the last chosen start.
						stage_select = WaveStartToMenuSelection(wave_start);
		                ui_manager[1].CreateUIElement(center_vec,7000,UIElementType.WAVE_SELECT);
		                sub_state = 1;
		                menu_selection = MenuSelectDefault(stage_select);
						NUM_MENU_OPTIONS = (!GameServices.ShowServiceButtons()) ? 8 : 9; //8 options without services, 9 with the leaderboard button
						PlayMusicTrack(0);
		            }
		            break;
				case 1: //Main settings
					int ws;
			        ControllerMenu();
			        if(controller.PushedSelect(7)) {
			            switch (menu_selection) {
			                case 0: 
			                case 1: 
			                case 2: 
			                case 3:
			                case 4: 
			                case 5: 
								// Rows 0 to 5 only record a start and stay on this screen; a row
								// is accepted if its first wave is at most wave_unlocked, so row 2
								// (wave 9) needs wave_unlocked of 9 or more, and otherwise a back
								// sound plays and nothing changes.
								ws = MenuSelectionToWaveStart(menu_selection);
								if(ws <= wave_unlocked) {
									stage_select = menu_selection;
									wave_start = ws;
									challenge = -1;
									audio.PlayCue((int)SoundEffect.ui_select1,0.6f,0.2f);
								} else {
									audio.PlayCue((int)SoundEffect.ui_back1,0.5f,FADE_TIME);
								}
			                    break;
								
							// Option 6 confirms the recorded start through sub_state 2.
							case 6:
								sub_state = 2;
								audio.PlayCue((int)SoundEffect.ui_select1,1.0f,0.0f);
								break;
							case 7:
								next_game_state = GameState.GS_MAIN_MENU;  
					            sub_state = 0;
					            state_timer = 0.0f;
					            ui_manager[1].DestroyAll();
								audio.PlayCue((int)SoundEffect.ui_select1,1.0f,0.0f);
								break;
							case 8:
								GameServices.ShowGSLeaderboard(0);
								audio.PlayCue((int)SoundEffect.ui_select1,0.5f,0.2f);
								break;
							case 20:
					            next_game_state = GameState.GS_RULES;
					            sub_state = 0;
					            state_timer = 0.0f;
								ui_manager[1].DestroyAll();
								audio.PlayCue((int)SoundEffect.ui_select1,1.0f,0.0f);
								break;
			            }
			        }
		            break;
				case 2:
		            // The start wave is rebuilt from stage_select, so the last accepted row is
		            // used rather than the option under the cursor, and wave_num begins there.
		            wave_start = MenuSelectionToWaveStart(stage_select);
		            wave_num = wave_start;
					next_game_state = GameState.GS_DIFFICULTY_SELECT;
		            sub_state = 0;
		            state_timer = 0.0f;
		            ui_manager[1].DestroyAll();
					break;
			}
			MenuUpdate();
		}
		
		
		//Challenge Select
		//Allows the player to choose a challenge stage to start at
		public void ChallengeSelectUpdate() {
			if(sub_state > 0) {
		        MouseSelectUpdate();
		    }
			Vector2 center_vec = SCREEN_CENTER;
			state_timer += FRAMETIME_ACTUAL;
			switch (sub_state) {
		        case 0: //Opening fade in, spawns the challenge select menu
		            if (state_timer > FADE_TIME) {
						// The previous challenge becomes the highlighted row; values outside 0 to
						// 5, such as the campaign value -1, fall back to 0.
						stage_select = challenge;
						if(stage_select < 0 || stage_select > 5) {
							stage_select = 0;
						}
		                ui_manager[1].CreateUIElement(center_vec,7000,UIElementType.CHALLENGE_SELECT);
		                sub_state = 1;
		                menu_selection = MenuSelectDefault(stage_select);
						NUM_MENU_OPTIONS = (!GameServices.ShowServiceButtons()) ? 8 : 9; //8 options without services, 9 with the leaderboard button
						PlayMusicTrack(0);
		            }
		            break;
				case 1: //Main settings
			        ControllerMenu();
			        if(controller.PushedSelect(7)) {
			            switch (menu_selection) {
			                case 0: 
			                case 1: 
			                case 2: 
			                case 3:
			                case 4: 
			                case 5: 
								// A challenge row is selectable only when its index is at most
								// challenge_unlocked, which MaybeUnlockWave raises by one for each
								// fourth campaign wave cleared from 4 to 20, up to 5.
								if(menu_selection <= challenge_unlocked) {
									stage_select = menu_selection;
									challenge = menu_selection;
									audio.PlayCue((int)SoundEffect.ui_select1,0.6f,0.2f);
								} else {
									audio.PlayCue((int)SoundEffect.ui_back1,0.5f,FADE_TIME);
								}
			                    break;
								
							case 6:
								sub_state = 2;
								audio.PlayCue((int)SoundEffect.ui_select1,1.0f,0.0f);
								break;
							case 7:
								next_game_state = GameState.GS_MAIN_MENU;  
					            sub_state = 0;
					            state_timer = 0.0f;
					            ui_manager[1].DestroyAll();
								audio.PlayCue((int)SoundEffect.ui_select1,1.0f,0.0f);
								break;
							case 8:
								GameServices.ShowGSLeaderboard(challenge+1); //+1 because leaderboard 0 is the campaign
								audio.PlayCue((int)SoundEffect.ui_select1,0.5f,0.2f);
								break;
							case 20:
					            next_game_state = GameState.GS_RULES;
					            sub_state = 0;
					            state_timer = 0.0f;
								ui_manager[1].DestroyAll();
								audio.PlayCue((int)SoundEffect.ui_select1,1.0f,0.0f);
								break;
			            }
			        }
		            break;
				case 2:
		            // Challenges always begin at wave 1, whichever challenge is selected.
		            wave_start = 1;
		            wave_num = wave_start;
					next_game_state = GameState.GS_DIFFICULTY_SELECT;
		            sub_state = 0;
		            state_timer = 0.0f;
					ui_manager[1].DestroyAll();
					break;
			}
			MenuUpdate();
		}
		
		
		//DIFFICULTY SELECT STATE
		//Allows the player to choose a difficulty setting.
		public void DifficultySelectUpdate() {
			if(sub_state == 1) {
		        MouseSelectUpdate();
		    }
			Vector2 center_vec = SCREEN_CENTER;
			state_timer += FRAMETIME_ACTUAL;
			switch (sub_state) {
		        case 0: //Opening fade in, spawns the difficulty select menu
		            if (state_timer > FADE_TIME) {
		                ui_manager[1].CreateUIElement(center_vec,7000,UIElementType.DIFFICULTY_SELECT);
		                sub_state = 1;
		                // The cursor starts on the currently stored difficulty.
		                menu_selection = MenuSelectDefault(difficulty);
						NUM_MENU_OPTIONS = 8; //One per difficulty plus the back button
		            }
		            break;
				case 1: //Main selector state
			        ControllerMenu();
			        if(controller.PushedSelect(7)) {
			            switch (menu_selection) {
			                case 0: //Manual
							case 1: //Easy
							case 2: //Medium
							case 3: //Hard
							case 4: //Lightning
							case 5: //Armored
							case 6: //Supersonic
								// Any of the seven difficulties is stored, the UI is cleared and
								// the fade to gameplay starts in sub_state 2; the first player's
								// position is zeroed before play.
								difficulty = menu_selection;
								sub_state = 2;
								state_timer = 0.0f;
								audio.PlayCue((int)SoundEffect.ui_select1,1.0f,0.0f);
								ui_manager[1].DestroyAll();
								player_manager.player[0].position = new Vector2(0.0f,0.0f);
								break;
							case 7: //Back
								// Back returns to the select screen matching the mode: a
								// non-negative challenge means a challenge run.
								next_game_state = (challenge >= 0 ? GameState.GS_CHALLENGE_SELECT : GameState.GS_WAVES_SELECT);
					            sub_state = 0;
					            state_timer = 0.0f;
					            ui_manager[1].DestroyAll();
								audio.PlayCue((int)SoundEffect.ui_select1,1.0f,0.0f);
								break;
			            }
			        }
		            break;
				case 2: //Go to next sub-state
					// bg_fill_flash follows state_timer from 0 to 1 over one second, and gameplay
					// then starts unpaused.
					bg_fill_flash = state_timer;
				    if (state_timer >= 1.0f) {
		                next_game_state = GameState.GS_GAMEPLAY;
			            sub_state = 0;
			            state_timer = 0.0f;
						paused = false;
					}
					break;
			}
			MenuUpdate();
		}
		
		//MENU UPDATE FUNCTION
		//MenuUpdate is relevant to all MENU states - e.g. DIFFICULTY, CHALLENGE, STAGE etc.
		//It updates the ui_manager, and the camera properly for all of them.  
		public void MenuUpdate() {
			camera.Update();
			// All three UI layers are updated every menu frame, in order from layer 0 to layer 2.
			ui_manager[0].Update(true);
			ui_manager[1].Update(true);
			ui_manager[2].Update(true);
			BackgroundUpdate();		
		}
		
		
		//Clears out everything in play before a new round or a respawn
		public void ResetGameplay(bool all) { //If all is true then we need to destroy the UI, else do not
			if(all) {
				ui_manager[0].DestroyAll();
				ui_manager[1].DestroyAll();
				ui_manager[2].DestroyAll();
			}
			// The gameplay managers are always cleared; only the UI depends on all, and
			// RespawnMenu passes false so the status UI survives a respawn.
			player_manager.DestroyAll();
			enemy_manager.DestroyAll();
			item_manager.DestroyAll();
			projectile_manager.DestroyAll();
			spawn_manager.ResetCurrentWave();
			pm_back.DestroyAll();
			pm_front.DestroyAll();
			// respawn_player is cleared here, so a caller that wants a respawn must set it after
			// this call, as RespawnMenu does.
			respawn_player = false;
		}
		
		/// <summary>
		/// The counter only grows here and is zeroed by GameplayUpdate at each round start, so
		/// every kill from the 100th onward reports the current weapon to the variety achievement.
		/// </summary>
		public void KillEnemyInARow() { //For variety achievement
			kills_in_a_row++;
			if(kills_in_a_row >= 100) {
				achievements.AchieveVariety((int)AchieveType.KILL_X_ENEMIES_ALL_WEAPONS,(int)player_manager.player[0].weapon);
			}
		}
		
		
		//Gameplay: spawns the waves, tallies the bonuses and updates everything in play
		public void GameplayUpdate() {
			Vector2 center_vec = SCREEN_CENTER;
			// While paused only PauseMenu runs and nothing in play updates; the sorting at the end
			// of the method runs either way.
			if(!paused) { 
				// Mouse selection is only polled in the states with clickable UI: 4 (mid-wave
				// pause option), 7 (death menu) and 11 (controls overlay).
				if(sub_state == 4 || sub_state == 7 || sub_state == 11) {
					MouseSelectUpdate();
				}
				
				state_timer += FRAMETIME_ACTUAL;
				switch (sub_state) {
					case 0: //Fading in for the game (creates the player)
						// Dismissing the overlay returns to sub_state 0, which then takes the
						// normal branch because showed_controls is set true below.
						if(!showed_controls && (wave_num == 1 || challenge == 0)) { //First gameplay on wave 1 or the first challenge: show the controls
							sub_state = 11;
							ui_manager[1].CreateUIElement(SCREEN_CENTER,2000,UIElementType.CONTROLS_OVERLAY);
							MusicFadeOut(0.25f);
							menu_selection = MenuSelectDefault(0);
						} else {
							ui_manager[1].CreateUIElement(SCREEN_CENTER,2000,UIElementType.PLAYER_STATUS_FG);
							ui_manager[0].CreateUIElement(SCREEN_CENTER,1000,UIElementType.PLAYER_STATUS_BG);
							// MakeGamePause destroys the touch controls element, and this check
							// keeps a second copy from being created when one is already present.
							if(!ui_manager[1].TypeExists(UIElementType.TOUCH_CONTROLS)) {
								ui_manager[1].CreateUIElement(Vector2.zero,1500,UIElementType.TOUCH_CONTROLS);
							}

			                // These per-round totals are reset on every pass through state 0,
			                // including a respawn, so a respawned run restarts its score from
			                // zero.
			                spawn_manager.corner_count = 0;
			                score_total = 0;
			                wave_timer = 0;
			                star_bonus = 0;
							kills_in_a_row = 0;
			                player_manager.player[0].ultra_meter = 0.0f;
			                menu_selection = -1;
							// After a death RespawnMenu sets respawn_player, so the existing
							// players are respawned and loaded_weapons keeps its value; a fresh
							// run creates the players and clears loaded_weapons so case 1 may load
							// starting weapons.
							if(respawn_player) {
								player_manager.RespawnPlayers(Vector2.zero);
							} else {
								loaded_weapons = false;
			        			player_manager.CreatePlayers(Vector2.zero);
							}
			                sub_state = 1;
							PlayMusicTrack(DesiredMusicTrack());
						}
						showed_controls = true;
						break;
					case 11://Showing the controls overlay UNTIL player presses the button 
						// Dismissal needs more than one second in this state's timer, a press, and
						// option 0 highlighted.
						if(state_timer > 1.0f && controller.PushedSelect(0) && menu_selection == 0) { //delay by a few frames
							audio.PlayCue((int)SoundEffect.ui_back1,0.5f,0.0f);
							ui_manager[1].DestroyType(UIElementType.CONTROLS_OVERLAY);
							sub_state = 0;
						}
						break;
					case 1: //New step: Move to start "arena" size, then proceed
						// Every wave entry clears the previous encouragement text, shows the wave
						// or challenge title and heals all players.
						ui_manager[0].DestroyType(UIElementType.ENCOURAGEMENT);
						ui_manager[1].CreateUIElement(SCREEN_CENTER,7000,UIElementType.WAVE_TITLE,GetWaveOrChallengeName());
						player_manager.HealAllPlayers();
						// Challenges load their own weapon set on every wave; the campaign loads a
						// set only on the first wave of a run: waves 5 to 8 one set, 9 to 12
						// another, 13 and up the turbo set, while a wave 1 to 4 start loads
						// nothing but still sets loaded_weapons.
						if(challenge > -1) {
							player_manager.LoadChallengeWeapons(challenge);
						} else if(!loaded_weapons && wave_start == wave_num) { //LOAD BIG GUNS
							if(wave_num >= 13) {
								player_manager.LoadTurboWeapons();
							} else 	if(wave_num >= 9) {
								player_manager.LoadWave21Weapons();
							} else if(wave_num >= 5) {
								player_manager.LoadWave11Weapons();
							}
							loaded_weapons = true;
						}
		                state_timer = 0.0f;
		                sub_state = 2;
            			// The new arena size is set here and case 2 then grows the arena toward
            			// it.
            			spawn_manager.SetNewArenaSize();
						break;
					case 2:
						// The arena grows over two seconds with fraction state_timer / 2, for
						// example 0.5 at one second, and is set to exactly 1.0 past two seconds
						// before spawning.
						if(state_timer > 2.0f) {
							spawn_manager.UpdateArenaSize(1.0f);
				          	sub_state = 3;
						} else {
							spawn_manager.UpdateArenaSize(state_timer/2.0f);
						}
						break;
					case 3:
		                Debug.Log("SPAWNING THE WAVE: "+wave_num.ToString());
						// The score before the wave is recorded before its enemies spawn.
						wave_start_score = score_total;
						spawn_manager.SpawnNextWave(true);
						// Every fourth wave gets a banner and sound: multiples of 8 (8, 16, 24)
						// announce a boss, the others (4, 12, 20) a swarm.
						if(wave_num%4 == 0) {
							if(wave_num%8 == 0) {
								ui_manager[1].CreateUIElement(Vector2.up*120.0f,7000,UIElementType.GROWING_TITLE,"INCOMING BOSS!");
							} else {
								ui_manager[1].CreateUIElement(Vector2.up*120.0f,7000,UIElementType.GROWING_TITLE,"INCOMING SWARM!");
							}
							audio.PlayCue((int)SoundEffect.wave_start,1.0f,-0.25f);
						}
		        	    sub_state = 4;
		 	           wave_timer = 0.0f;
		                state_timer = 0.0f;
						if(challenge > -1) {
							achievements.AchieveVariety((int)AchieveType.PLAY_ALL_CHALLENGES,challenge);
						}
						break;
					case 4: //Main ROUND SPAWNING state!
						wave_timer += FRAMETIME_ACTUAL;
						// The win check comes before the death check, so a frame where the wave
						// finishes and the player dies at once counts as cleared.
						if(spawn_manager.finished || (challenge > -1 && wave_timer > CHALLENGE_TIME)) { //Challenges always end after CHALLENGE_TIME
					  		sub_state = 5;
							micro_state = 0;
		        	        state_timer = 0.0f;
							audio.PlayCue((int)SoundEffect.wave_complete2,1.0f,0.0f);
							// score_mod is looked up from score_modifier by num_cheats once per
							// wave and scales both bonuses in case 5.
							score_mod = score_modifier[num_cheats];
							if(challenge < 0) {
								// Campaign messages are indexed by wave, so wave 1 uses
								// fun_strings[0]; challenges pick one of four per challenge, so
								// challenge 2 uses indices 8 to 11, as integer Random.Range
								// excludes its upper bound.
								ui_manager[0].CreateUIElement(Vector2.up*-230,8000,UIElementType.ENCOURAGEMENT,fun_strings[wave_num-1]);
								MaybeUnlockWave();
							} else {
								//Challenges get random funny string
								ui_manager[0].CreateUIElement(Vector2.up*-230,8000,UIElementType.ENCOURAGEMENT,fun_strings[challenge*4+UnityEngine.Random.Range(0,4)]);
								// A timed-out challenge can still have enemies alive, so they are
								// killed and spawning stopped.
								enemy_manager.KillAll();
								spawn_manager.Stop();
							}
							projectile_manager.DestroyAllEnemy(); //Clear out any bullets/etc. still left around from the dudes you've beaten
							if(wave_num == MAX_WAVES) {
								PlayMusicTrack(4);
							}
					    } else if(player_manager.Killed()) { //Player loses
							ui_manager[1].DestroyAll();
							enemy_manager.KillAll(); //So invincible or arena-waiting enemies don't make the screen go crazy
							spawn_manager.Stop();
							player_manager.Destroy();
							star_powered = false;
			                sub_state = 6;
							// The final score banner is only shown on difficulties above 0.
							if(difficulty > 0) {
								string desc = "FINAL SCORE";
			                	ui_manager[1].CreateUIElement(Vector2.zero,7500,UIElementType.ROUND_BONUS,desc,ConvertToScore(score_total));
							}
							state_timer = 0.0f;
						}
						break;
			        case 5: //Wave finished. MICROSTATES: 0=damage taken bonus, 1=difficulty bonus
                    // micro_state only advances when difficulty is above 0, so on difficulty 0 no
                    // bonus appears and the state just waits for the three-second mark.
                    if(state_timer > 0.0f && micro_state == 0) {
						if(difficulty > 0) {
							// Hits are counted as 3 + armor_upgrade - armor for each player; for
							// example armor_upgrade 1 and armor 2 gives 2 hits.
							int hurt = 3+player_manager.player[0].armor_upgrade-player_manager.player[0].armor;
							if(player_manager.num_players > 1) {
								hurt += 3+player_manager.player[1].armor_upgrade-player_manager.player[1].armor;
							}
							// No hits pays 10000, otherwise 7500 minus 2500 per hit floored at
							// zero (1 hit 5000, 2 hits 2500, 3 or more none), doubled for
							// challenges and then scaled by score_mod; 1 hit in a challenge with
							// score_mod 0.5 gives 5000 * 2 * 0.5 = 5000.
							int bonus = (((hurt == 0) ? 10000 : Mathf.Max(0,7500-hurt*2500)))*(challenge >= 0 ? 2 : 1);
							string desc;
							bonus = (int)(bonus*score_mod);
							desc = "Damage Taken: "+hurt.ToString()+((hurt != 1) ? " Hits" : " Hit");
			                ui_manager[1].CreateUIElement(center_vec+Vector2.up*180.0f,7500,UIElementType.ROUND_BONUS,desc,"+"+ConvertToScore(bonus));
							score_total += bonus;
							micro_state = 1;
						}
					} else if(state_timer > 0.5f && micro_state == 1 && difficulty > 0) {
						// Half a second in, the difficulty bonus comes from d_score_bonus by
						// difficulty, doubled for challenges and scaled by score_mod.
						int difficulty_bonus = d_score_bonus[difficulty]*(challenge >= 0 ? 2 : 1);
						difficulty_bonus = (int)(difficulty_bonus*score_mod);
						string desc = "Difficulty: "+d_name[difficulty];
	                    ui_manager[1].CreateUIElement(center_vec+Vector2.up*230.0f,7500,UIElementType.ROUND_BONUS,desc,"+"+ConvertToScore(difficulty_bonus));
						score_total += difficulty_bonus;
						micro_state = 2;
					}
					if(state_timer > 3.0f) {
						if(challenge > -1) { //They just finished a challenge wave!
							// Challenge achievements nest: difficulty 1 or more credits moderate,
							// 3 or more also hard, and exactly 4 also expert.
							if(difficulty >= 1) {
								achievements.AchieveVariety((int)AchieveType.BEAT_CHALLENGES_MODERATE,challenge);
								if(difficulty >= 3) {
									achievements.AchieveVariety((int)AchieveType.BEAT_CHALLENGES_HARD,challenge);
									if(difficulty == 4) {
										achievements.AchieveAdd((int)AchieveType.BEAT_CHALLENGE_EXPERT);
									}
								}
							}
							ui_manager[1].DestroyType(UIElementType.PLAYER_STATUS_FG);
		                	sub_state = 8;
		            	    state_timer = 0.0f;
							ui_manager[1].CreateUIElement(Vector2.zero,7000,UIElementType.GROWING_TITLE,"COMPLETE!",GetChallengeName(challenge));
						} else if(wave_num == MAX_WAVES) {
							achievements.AchieveAdd((int)AchieveType.BEAT_X_WAVES);
							if(difficulty >= 1) {
								achievements.AchieveAdd((int)AchieveType.BEAT_WAVES_MODERATE);
								// The hard one-life achievement needs difficulty 3 or more and a
								// run that started at wave 1.
								if(difficulty >= 3 && wave_start <= 1) {
									achievements.AchieveAdd((int)AchieveType.BEAT_WAVES_HARD_1LIFE);
								}
							}
							ui_manager[1].DestroyType(UIElementType.PLAYER_STATUS_FG);
		                	sub_state = 8;
		            	    state_timer = 0.0f;
							ui_manager[1].CreateUIElement(Vector2.zero,7000,UIElementType.GROWING_TITLE,"WAVES COMPLETE!");
						} else {
							// Otherwise the next wave starts through sub_state 1 and wave_unlocked
							// is raised to it; clearing wave 4 makes it at least 5, which opens
							// row 1 in wave select.
							achievements.AchieveVariety((int)AchieveType.BEAT_WAVE_ALL_DIFFICULTIES,difficulty);
							achievements.AchieveAdd((int)AchieveType.BEAT_X_WAVES);
							sub_state = 1;  
							wave_num++;
							//if wave_num is the largest we've ever seen
							wave_unlocked = Mathf.Max(wave_unlocked,wave_num);
							audio_boss_dying = false;
							PlayMusicTrack(DesiredMusicTrack());
						}
					}
					break;
			        case 6: //Player has lost
		            	// After four seconds on the defeat screen the score is recorded and saved
		            	// once, then the death menu takes over.
		            	if(state_timer > 4.0f) {
		                	AddNewScore(wave_timer);
							SaveToDevice();
			                sub_state = 7;
							pause_timer = 0.0f;
							pause_state = 0;
						}
						break;
					case 7:
						RespawnMenu();
						break;
			        case 8:
                        // Victory runs three timed steps: after 3 seconds the score is saved and
                        // the final score shown unless difficulty is 0, after 5 more the glow
                        // overlay appears, and after 2 more the game returns to the menu.
                        if(state_timer > 3.0f) {
	                        AddNewScore(wave_timer);
							SaveToDevice();
							if(difficulty != 0) {
								string desc = "FINAL SCORE";
			                	ui_manager[1].CreateUIElement(Vector2.zero,7500,UIElementType.ROUND_BONUS,desc,ConvertToScore(score_total));
							}
			                sub_state = 9;
			                state_timer = 0.0f;
			            }
			            break;
			        case 9:
			            if(state_timer > 5.0f) {
			                ui_manager[1].CreateUIElement(Vector2.zero,8100,UIElementType.OVERLAY_GLOW);
			                sub_state = 10;
			                state_timer = 0.0f;
			            }
			            break;
			        case 10:
			    		// bg_fill_flash reaches 1 at the two-second mark, when the return happens.
			    		bg_fill_flash = state_timer*0.5f;
			            if(state_timer > 2.0f) {
							ReturnToMenu();
							next_game_state = GameState.GS_MAIN_MENU;
						}
			            break;
				}
				// The managers update after the state step on every unpaused frame, whatever the
				// sub_state.
				player_manager.Update();
				item_manager.Update();
 				projectile_manager.Update();
				enemy_manager.Update();
				//Must call after enemy and projectiles, which signal the spawn manager
				spawn_manager.Update();
				pm_back.Update();
				pm_front.Update();
				pm_ring.Update();
				ui_manager[0].Update(true);
				ui_manager[1].Update(true);
				ui_manager[2].Update(true);
				camera.Update();
				BackgroundUpdate();
				// Pause can only be chosen mid-wave in sub_state 4 with option 0 highlighted, and
				// is checked after the frame's updates.
				if(sub_state == 4 && controller.PushedSelect(0)) {
					if(menu_selection > -1) {
						switch (menu_selection) {
							case 0:
								MakeGamePause();
								audio.PlayCue((int)SoundEffect.ui_select1,1.0f,0.0f);
								break;
						}
					}
				}
			} else { //Paused
				PauseMenu();
			}
			projectile_manager.SortProjectiles(); //Sorting for particles
			enemy_manager.SortEnemies(); //Sorting for particles
		}
		
		
		/// <summary>
		/// Called when a campaign wave is cleared, before wave_num increases, so it matches the
		/// cleared wave. It only shows the wave-start messages, since case 5 raises wave_unlocked
		/// afterwards, while challenge unlocks are written here and the message shows only the
		/// first time.
		/// </summary>
		public void MaybeUnlockWave() {
			switch(wave_num) {
				case 4:
					if(wave_unlocked < 5) {
				    	UnlockCheatMessage("Wave 5 Start Unlocked in Campaign",false);
					} 
					if(challenge_unlocked < 1) {
						challenge_unlocked = 1;
						UnlockCheatMessage("Challenge 2 - Shooter Light Unlocked",true);
					}
					break;
				case 8:
					if(wave_unlocked < 9) {
				    	UnlockCheatMessage("Wave 9 Start Unlocked in Campaign",false);
					}
					if(challenge_unlocked < 2) {
						challenge_unlocked = 2;
						UnlockCheatMessage("Challenge 3 - Swarm Heavy Unlocked",true);
					}
					break;
				case 12:
					if(wave_unlocked < 13) {
				    	UnlockCheatMessage("Wave 13 Start Unlocked in Campaign",false);
					}
					if(challenge_unlocked < 3) {
						challenge_unlocked = 3;
						UnlockCheatMessage("Challenge 4 - Shooter Heavy Unlocked",true);
					}
					break;
				case 16:
					if(wave_unlocked < 17) {
				    	UnlockCheatMessage("Wave 17 Start Unlocked in Campaign",false);
					}
					if(challenge_unlocked < 4) {
						challenge_unlocked = 4;
						UnlockCheatMessage("Challenge 5 - Variety Hour Unlocked",true);
					}
					break;
				case 20:
					if(wave_unlocked < 21) {
				    	UnlockCheatMessage("Wave 21 Start Unlocked in Campaign",false);
					}
					if(challenge_unlocked < 5) {
						challenge_unlocked = 5;
						UnlockCheatMessage("Challenge 6 - Boss Rush Unlocked",true);
					}
					break;
				case 24:
					if(wave_unlocked < 25) {
				    	UnlockCheatMessage("Bonus Difficulties (Lightning and Armored) Unlocked",false);
					}
					break;
			}
		}
		
		public void ResetCameraData() {
			// Only the first player's position is used for the camera focus.
			camera.focus = player_manager.player[0].position; //ONE PLAYER ONLY
		}
		
		public void MakeGamePause() {
			// Pausing is refused in the defeat states 6 and 7 and on the controls overlay 11;
			// pause_state and pause_timer are shared with RespawnMenu and reset here.
			if(!paused && sub_state != 6 && sub_state != 7 && sub_state != 11) {
				paused = true;
				pause_state = 0;
				pause_timer = 0.0f;
				ui_manager[1].DestroyType(UIElementType.TOUCH_CONTROLS); //Touch buttons aren't necessary during the pause menu
			}
		}		
		
		//Handles the menu shown after the player has been killed:
		//respawn on the current wave or return to the main menu.
		public void RespawnMenu() {
			// Mouse selection is skipped in pause_state 0, before the death menu is built.
			if(pause_state != 0 && pause_state != 4) {
				MouseSelectUpdate();
			}
			Vector2 center_vec = SCREEN_CENTER;
			pause_timer += FRAMETIME_ACTUAL;
			switch (pause_state) {
				case 0:
					// The death menu lives on UI layer 2, so each choice destroys only that layer.
					ui_manager[2].CreateUIElement(center_vec,7500,UIElementType.DEATH_MENU);
					pause_state = 1;
					pause_timer = 0.0f;
					menu_selection = MenuSelectDefault(0);
					NUM_MENU_OPTIONS = 2;
					break;
				case 1:
					ControllerMenu();
					// Option 0 respawns through pause_state 3 and option 1 returns to the main
					// menu through pause_state 2.
					if(controller.PushedSelect(1) && menu_selection > -1) {
						switch (menu_selection) {
							case 0:
								ui_manager[2].DestroyAll();
								pause_state = 3;
								pause_timer = 0.0f;
								audio.PlayCue((int)SoundEffect.ui_select1,1.0f,0.0f);
								break;
							case 1:
								ui_manager[2].DestroyAll();
								pause_state = 2;
								pause_timer = 0.0f;
								audio.PlayCue((int)SoundEffect.ui_select1,1.0f,0.0f);
								break;
						}
					}
					break;
				case 2:
					//DONT RESPAWN, RETURN TO MAIN MENU!
					bg_fill_flash = pause_timer/FADE_TIME;
					// Both exits fade bg_fill_flash from 0 to 1 over FADE_TIME before acting.
					if(pause_timer > FADE_TIME) {
					    ReturnToMenu();
					}
					break;
				case 3:
					//Fade out, then respawn on the current wave
					bg_fill_flash = pause_timer/FADE_TIME;
					if(pause_timer > FADE_TIME) {
				    	// The field is cleared but UI layers 0 and 1 are kept, respawn_player is
				    	// set after ResetGameplay cleared it, and the run restarts at the current
				    	// wave; loaded_weapons stays as it was, so weapons that were already
				    	// loaded are not loaded again.
				    	ResetGameplay(false);
						respawn_player = true;
				        wave_start = wave_num;
					    sub_state = 0;
				    	paused = false;
					}
					break;
			}
		}
	}
}
