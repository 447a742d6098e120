/*
 * Drives scripted runs of the game through the host's frame loop and checks what gameplay leaves
 * behind: states and sub-states, the ship's position and weapons, items, waves, score, death, and
 * the records that are saved and sent. Each test starts from Play.Run with a script and a frame
 * number. It then moves on with host.Step, host.RunTo or the local StepUntil and reads fields of
 * host.game between frames. StepUntil turns an expected event into a bounded wait, so a run that
 * never reaches it fails at a named frame instead of looping. The two tests that read save.xml
 * pass a folder from Play.NewSaveFolder to Play.Run and read the file from that folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Ralvelia.Tests
{
	/// <summary>
	/// Play from the host's frame loop: the run start, the ship's controls, items, the waves and the
	/// end of a run. Each script in scripts/ says what it plays; the frames named here are the ones
	/// its seeded run reaches.
	/// </summary>
	public class GameplayTests
	{
		/// <summary>Steps frames until done holds; fails past the frame limit.</summary>
		static void StepUntil(UnityHost host, Func<bool> done, int limit)
		{
			// The condition is tested before each step, so a run that already meets it takes no
			// frame, and done is called once per frame and may record state as it goes.
			while (!done())
			{
				// The limit is checked before stepping, so with a limit L the last frame stepped
				// from is L - 1.
				Assert.True(host.frame < limit, "not reached by frame " + limit);
				host.Step();
			}
		}

		static bool HasText(UIManager ui, UIElementType type, string text)
		{
			// Only live elements count, and type and string must both match exactly.
			return ui.ui_element.Any(e => e.alive && e.type == type && e.display_string == text);
		}

		static Player Ship(UnityHost host) { return host.game.player_manager.player[0]; }

		[Fact]
		public void RunStartCreatesTheShipLoadsItsWeaponsGrowsTheArenaAndSpawns()
		{
			UnityHost host = Play.Run("play_challenge.txt", 300);
			RGame game = host.game;
			List<int> seen = new List<int>();
			float width = 0f;
			// Called once per frame, this logs each change of sub_state during gameplay and takes
			// the arena width once, on the first frame of sub-state 2 past one second, while the
			// arena is still changing.
			StepUntil(host, () =>
			{
				if (game.game_state == GameState.GS_GAMEPLAY && (seen.Count == 0 || seen[seen.Count - 1] != game.sub_state))
					seen.Add(game.sub_state);
				if (game.sub_state == 2 && game.state_timer > 1f && width == 0f)
					width = game.ARENA_WIDTH;
				return game.sub_state == 4;
			}, 600);
			// Only changes are logged, so a sub-state held over many frames appears once, and a
			// skipped or repeated step would change this list.
			Assert.Equal(new[] { 11, 0, 1, 2, 3, 4 }, seen);
			Assert.True(game.showed_controls);
			Assert.True(Ship(host).alive);
			// Challenge 1 brings its own loadout: hunter and lancer at level 2, speed and charge 2.
			Assert.Equal(new[] { -1, 2, 2, -1, -1, -1 }, Ship(host).weapon_upgrade);
			Assert.Equal(2, Ship(host).speed_upgrade);
			Assert.True(HasText(game.ui_manager[1], UIElementType.WAVE_TITLE, "SWARM LIGHT"));
			Assert.True(game.ui_manager[1].TypeExists(UIElementType.PLAYER_STATUS_FG));
			// The arena grows from the wave 1 size, 1200 x 700, to this challenge's 1150 x 750.
			Assert.InRange(width, 1151f, 1199f);
			Assert.Equal(1150f, game.ARENA_WIDTH);
			Assert.Equal(750f, game.ARENA_HEIGHT);
			Assert.True(game.spawn_manager.spawn_active);
			Assert.True(game.spawn_manager.num_spawns > 0);
		}

		[Fact]
		public void LeftStickFliesTheShipAndTheArenaWallStopsIt()
		{
			UnityHost host = Play.Run("play_move.txt", 640);
			RGame game = host.game;
			Player ship = Ship(host);
			// Against the right wall, the ship's centre rests between size and size + 2 short of
			// ARENA_RIGHT, and y rounds to 0 at zero decimal places, that is, |y| < 0.5.
			Assert.InRange(ship.position.x, game.ARENA_RIGHT - ship.size - 2f, game.ARENA_RIGHT - ship.size);
			Assert.Equal(0f, ship.position.y, 0);
			float x = ship.position.x;
			// By frame 700 the ship has moved more than 100 units away from the wall and more than
			// 100 units up in y.
			host.RunTo(700);
			Assert.True(ship.position.x < x - 100f);
			Assert.True(ship.position.y > 100f);
		}

		[Fact]
		public void RightStickAimsAndFiresAndAutoAimFiresWhenItIsLetGo()
		{
			UnityHost host = Play.Run("play_wave1.txt", 759);
			RGame game = host.game;
			Player ship = Ship(host);
			// This is the option value the script runs with, and the later firing without the
			// stick depends on it.
			Assert.Equal(2, game.opt_auto_aim);
			// The stick points down-right (0.9, 0.4), and so do the shots.
			Vector2 aim = game.AngleToVector(ship.rotation);
			// (0.9, 0.4) has length sqrt(0.97) ≈ 0.985, so its direction is about (0.914, 0.406),
			// which rounds to 0.91 and 0.41 at two places.
			Assert.Equal(0.91f, aim.x, 2);
			Assert.Equal(0.41f, aim.y, 2);
			int shots = game.stats_shots_fired;
			int kills = game.stats_enemies_destroyed;
			Assert.True(shots > 50);
			Assert.True(kills > 0);
			// The aim is kept here so the test can show that the ship turns on its own once the
			// stick is let go.
			float rotation = ship.rotation;
			host.RunTo(1400);
			// Between frames 759 and 1400 the ship fires over 100 more shots and makes at least
			// one more kill.
			Assert.True(game.stats_shots_fired > shots + 100);
			Assert.True(game.stats_enemies_destroyed > kills);
			Assert.NotEqual(rotation, ship.rotation);
		}

		[Fact]
		public void WeaponButtonsSwitchAmongTheWeaponsHeld()
		{
			UnityHost host = Play.Run("play_challenge.txt", 617);
			Player ship = Ship(host);
			// Only hunter and lancer are held, so a switch from lancer can only land back on
			// hunter.
			Assert.Equal(WeaponType.WT_HUNTER, ship.weapon);
			host.RunTo(619);
			Assert.Equal(WeaponType.WT_LANCER, ship.weapon);
			Assert.True(host.game.tutorial_switched_weapons);
			host.RunTo(679);
			Assert.Equal(WeaponType.WT_HUNTER, ship.weapon);
		}

		[Fact]
		public void HoldingTheUltraButtonFiresTheUltraAndDrainsTheMeter()
		{
			UnityHost host = Play.Run("play_campaign.txt", 7999);
			RGame game = host.game;
			Player ship = Ship(host);
			// The meter starts full and the use counter is read first, so the later check is an
			// exact +1 for one use.
			Assert.Equal(1f, ship.ultra_meter);
			long uses = game.achievements.achieve_value[6];
			int shots = game.stats_shots_fired;
			host.RunTo(8150);
			Assert.Equal(0f, ship.ultra_meter);
			Assert.Equal(uses + 1, game.achievements.achieve_value[6]);
			// The ultra vulcan fires one or two shots every frame, far more than plain fire.
			Assert.True(game.stats_shots_fired - shots > 150);
		}

		[Fact]
		public void TouchingItemsAppliesThemStarsFeedTheUltraAndBothAreCounted()
		{
			UnityHost host = Play.Run("play_campaign.txt", 2000);
			RGame game = host.game;
			Player ship = Ship(host);
			// achieve_value[4] counts the stars taken, and by frame 2000 they have put something
			// into the ultra meter.
			Assert.True(game.achievements.achieve_value[4] > 0);
			Assert.True(ship.ultra_meter > 0f);
			host.RunTo(6890);
			// Single also asserts that exactly one armor pod is alive.
			Item pod = game.item_manager.item.Single(i => i.alive && i.type == ItemType.IT_ARMOR);
			Assert.Equal(0, ship.armor_upgrade);
			int armor = ship.armor;
			long upgrades = game.achievements.achieve_value[3];
			StepUntil(host, () => !pod.alive, 7000);
			Assert.Equal(1, ship.armor_upgrade);
			// The first armor pod raises armor to at least 4 and keeps a higher value: armor 2
			// becomes 4, and 5 stays 5.
			Assert.Equal(Math.Max(armor, 4), ship.armor);
			Assert.Equal(upgrades + 1, game.achievements.achieve_value[3]);
			// The pod was taken by touch, with its centre within both sizes plus 15 units of the
			// ship's centre.
			Assert.True((ship.position - pod.position).magnitude < ship.size + pod.size + 15f);
		}

		[Fact]
		public void FullStarMeterDropsABombAndTakingItFiresTheSwarm()
		{
			UnityHost host = Play.Run("play_campaign.txt", 6700);
			RGame game = host.game;
			Player ship = Ship(host);
			// The meter is below full at 6700, so the test sees it fill rather than start full.
			Assert.True(game.star_bonus < 1f);
			StepUntil(host, () => game.star_bonus >= 1f, 6800);
			Assert.True(game.star_powered);
			// A full meter sets star_powered and leaves exactly one swarm bomb alive.
			Item bomb = game.item_manager.item.Single(i => i.alive && i.type == ItemType.IT_BOMB_SWARM);
			StepUntil(host, () => !bomb.alive, 6900);
			Assert.True(ship.swarm_burst > 0);
			// Taking the bomb sets swarm_burst and empties the meter to exactly 0.
			Assert.Equal(0f, game.star_bonus);
			int kills = game.stats_enemies_destroyed;
			host.RunTo(7300);
			Assert.True(game.stats_enemies_destroyed > kills);
			// The meter fills again; the next bomb is left to fade out, which empties the meter.
			StepUntil(host, () => game.star_bonus >= 1f, 10700);
			bomb = game.item_manager.item.Single(i => i.alive && i.type == ItemType.IT_BOMB_VORTEX);
			StepUntil(host, () => !bomb.alive, 11600);
			// A vortex_burst of 0 shows that the vortex bomb was never taken.
			Assert.Equal(0, ship.vortex_burst);
			Assert.Equal(0f, game.star_bonus);
		}

		[Fact]
		public void WaveSpawnsOverTimeAndEndsWhenTheSpawnsAreDoneAndTheEnemiesDead()
		{
			UnityHost host = Play.Run("play_wave1.txt", 514);
			RGame game = host.game;
			// Sub-state 4 of wave 1 has begun with no enemies yet, so the maximum below counts
			// only this wave.
			Assert.Equal(4, game.sub_state);
			Assert.Equal(0, game.enemy_manager.num_enemies);
			int most = 0;
			StepUntil(host, () =>
			{
				// The number alive is sampled every frame to keep the most seen at once.
				most = Math.Max(most, game.enemy_manager.num_enemies);
				return game.sub_state == 5;
			}, 3200);
			Assert.True(most >= 4);
			Assert.True(game.spawn_manager.finished);
			Assert.False(game.spawn_manager.spawn_active);
			// Sub-state 5 comes with the spawner finished and inactive and no enemies counted.
			Assert.Equal(0, game.enemy_manager.enemy_count);
			Assert.Equal(1, game.wave_num);
			// By 3470 wave 2 has started, with sub-state back at 4 and spawning on.
			host.RunTo(3470);
			Assert.Equal(2, game.wave_num);
			Assert.Equal(4, game.sub_state);
			Assert.True(game.spawn_manager.spawn_active);
		}

		[Fact]
		public void EnemiesWearTheArmorDownWithARecoveryAfterEachHitUntilTheShipDies()
		{
			UnityHost host = Play.Run("play_death.txt", 400);
			RGame game = host.game;
			Player ship = Ship(host);
			Assert.Equal(3, ship.armor);
			StepUntil(host, () => ship.armor < 3, 1300);
			Assert.Equal(2, ship.armor);
			// The recovery time set by the hit is matched to two decimal places.
			Assert.Equal(3f * game.d_inv_period[2], ship.damage_recovery, 2);
			// Sixty frames later armor is still 2, so no further hit counted in that time.
			host.RunTo(host.frame + 60);
			Assert.Equal(2, ship.armor);
			StepUntil(host, () => !ship.alive, 1300);
			Assert.Equal(0, ship.armor);
			// One more step after the death moves the run to sub-state 6, and achieve_value[5]
			// counts this death as 1.
			host.Step();
			Assert.Equal(6, game.sub_state);
			Assert.Equal(1, game.achievements.achieve_value[5]);
		}

		[Fact]
		public void BossHasItsMeterDiesSlowlyAndItsWaveCompletes()
		{
			UnityHost host = Play.Run("play_campaign.txt", 16900);
			RGame game = host.game;
			Assert.Equal(8, game.wave_num);
			// Boss health reads 0 at 16900, before any boss is alive.
			Assert.Equal(0f, game.enemy_manager.GetBossHealth());
			Enemy boss = null;
			// The assignment inside the condition keeps the boss that was found, so the later
			// waits follow that same enemy.
			StepUntil(host, () => (boss = game.enemy_manager.enemy.FirstOrDefault(e => e.alive && e.boss)) != null, 17100);
			Assert.True(game.ui_manager[1].TypeExists(UIElementType.BOSS_METER));
			StepUntil(host, () => boss.dying, 19200);
			Assert.True(game.audio_boss_dying);
			Assert.False(game.ui_manager[1].TypeExists(UIElementType.BOSS_METER));
			// A dying boss is still alive: its meter goes when dying starts, and the wave
			// completes only after the boss is gone.
			Assert.True(boss.alive);
			StepUntil(host, () => !boss.alive, 19200);
			StepUntil(host, () => game.sub_state == 5, 19200);
			Assert.Equal(8, game.wave_num);
			host.RunTo(19400);
			Assert.Equal(9, game.wave_num);
			// audio_boss_dying is cleared by the time wave 9 has begun.
			Assert.False(game.audio_boss_dying);
		}

		[Fact]
		public void KillsScoreByDifficultyStarsAddTheUltraScoreAndTheHudIsUp()
		{
			UnityHost host = Play.Run("play_wave1.txt", 514);
			RGame game = host.game;
			Assert.True(game.ui_manager[1].TypeExists(UIElementType.PLAYER_STATUS_FG));
			Assert.True(game.ui_manager[0].TypeExists(UIElementType.PLAYER_STATUS_BG));
			Assert.True(game.ui_manager[1].TypeExists(UIElementType.TOUCH_CONTROLS));
			Assert.Equal(0, game.score_total);
			// MEDIUM scores a kill at its full value: the first kill is a floater, 150.
			StepUntil(host, () => game.stats_enemies_destroyed > 0, 800);
			Assert.Equal(1, game.stats_enemies_destroyed);
			Assert.Equal(150, game.score_total);
			// A star picked up without a kill adds the difficulty's ultra score, 10 on MEDIUM.
			bool star_seen = false;
			// Each pass compares the state before and after one frame, and a frame that adds one
			// star and no kill isolates the star's score.
			StepUntil(host, () =>
			{
				long score = game.score_total;
				long stars = game.achievements.achieve_value[4];
				int kills = game.stats_enemies_destroyed;
				// StepUntil steps again after each false return, so each pass covers two frames
				// and only the frame stepped here is checked.
				host.Step();
				if (kills == game.stats_enemies_destroyed && game.achievements.achieve_value[4] == stars + 1)
				{
					Assert.Equal(score + 10, game.score_total);
					star_seen = true;
				}
				return star_seen;
			}, 3100);
		}

		[Fact]
		public void ClearedWaveGivesItsBonusesThenTheNextWaveAndItsUnlocks()
		{
			UnityHost host = Play.Run("play_campaign.txt", 9290);
			RGame game = host.game;
			Assert.Equal(4, game.wave_num);
			Assert.Equal(4, game.wave_unlocked);
			Assert.Equal(0, game.challenge_unlocked);
			// The score and stars are read at sub-state 5, before the bonuses land, and compared
			// once micro_state reaches 2.
			StepUntil(host, () => game.sub_state == 5, 9400);
			long score = game.score_total;
			long stars = game.achievements.achieve_value[4];
			StepUntil(host, () => game.micro_state == 2, 9400);
			UIManager ui = game.ui_manager[1];
			Assert.True(HasText(ui, UIElementType.JUST_TEXT, "Wave 5 Start Unlocked in Campaign"));
			Assert.True(HasText(ui, UIElementType.JUST_TEXT_MINOR, "Challenge 2 - Shooter Light Unlocked"));
			Assert.Equal(1, game.challenge_unlocked);
			// Single requires exactly one live Damage Taken line.
			UIElement damage = ui.ui_element.Single(e => e.alive && e.type == UIElementType.ROUND_BONUS && e.display_string.StartsWith("Damage Taken"));
			Assert.True(HasText(ui, UIElementType.ROUND_BONUS, "Difficulty: EASY"));
			// Dropping '+' and the thousands commas turns "+2,500" into 2500, and a fixed 1000 is
			// added; on EASY each star gained meanwhile adds 5.
			long bonus = long.Parse(damage.display_string2.Replace("+", "").Replace(",", "")) + 1000;
			Assert.Equal(score + bonus + 5 * (game.achievements.achieve_value[4] - stars), game.score_total);
			// wave_unlocked follows wave_num to 5 once the next wave starts.
			host.RunTo(9500);
			Assert.Equal(5, game.wave_num);
			Assert.Equal(5, game.wave_unlocked);
			Assert.True(HasText(ui, UIElementType.WAVE_TITLE, "WAVE 5"));
		}

		[Fact]
		public void DeathMenuRecordsTheScoreContinuesOnTheSameWaveOrQuitsToTheMainMenu()
		{
			string save = Play.NewSaveFolder();
			UnityHost host = Play.Run("play_death.txt", 1515, save);
			RGame game = host.game;
			Assert.Equal(7, game.sub_state);
			// At 1515 the run is in sub-state 7, with the death menu in ui_manager[2].
			Assert.True(game.ui_manager[2].TypeExists(UIElementType.DEATH_MENU));
			// The campaign row holds the score and the seconds of wave play: frames 398 to 1272.
			Assert.Equal(game.score_total, game.stats[0].scores[0]);
			Assert.True(game.score_total > 0);
			// (1272 - 398) / 60 is 874 / 60, which integer division makes 14.
			Assert.Equal((1272 - 398) / 60, game.stats[0].seconds[0]);
			// The score is written as a <long> element in save.xml in the folder passed in.
			Assert.Contains("<long>" + game.score_total + "</long>", File.ReadAllText(Path.Combine(save, "save.xml")));
			host.RunTo(1700);
			// By 1700 the continue has restarted wave 1 with a live ship and spawning on.
			Assert.Equal(GameState.GS_GAMEPLAY, game.game_state);
			Assert.Equal(1, game.wave_num);
			Assert.True(Ship(host).alive);
			Assert.True(game.spawn_manager.spawn_active);
			host.RunTo(2880);
			// By 2880 the quit has reached the main menu, with the ship gone and no enemies.
			Assert.Equal(GameState.GS_MAIN_MENU, game.game_state);
			Assert.False(Ship(host).alive);
			Assert.Equal(0, game.enemy_manager.num_enemies);
		}

		[Fact]
		public void ContinueKeepsTheChargeUpgradeAndANewGameStartsWithoutUpgrades()
		{
			UnityHost host = Play.Run("play_death.txt", 1000);
			Player ship = Ship(host);
			// Two charge pods taken before the death.
			ship.UpgradeCharge();
			ship.UpgradeCharge();
			// Both upgrades are applied directly at frame 1000, and the continue by 1700 keeps
			// them.
			host.RunTo(1700);
			Assert.True(ship.alive);
			Assert.Equal(2, ship.charge_upgrade);
			// Two charge upgrades give a charge time of 1.6 s, against 2.9 s with none.
			Assert.Equal(1.6f, ship.charge_full);
			// A new game clears the upgrades: full armor is 3 again and the charge time 2.9 s.
			ship.UpgradeArmor();
			ship.UpgradeArmor();
			// The test relies on CreatePlayers resetting player 0 in place, since ship still
			// refers to it; the two armor upgrades make the reset to 3 visible.
			host.game.player_manager.CreatePlayers(Vector2.zero);
			Assert.Equal(3, ship.armor);
			Assert.Equal(2.9f, ship.charge_full);
		}

		[Fact]
		public void ProjectilePoolFilledAndClearedTakesNewShots()
		{
			UnityHost host = Play.Run("play_wave1.txt", 600);
			ProjectileManager pool = host.game.projectile_manager;
			// CreateProjectile returns -1 once no slot is free, so this loop fills the pool.
			while (pool.CreateProjectile(Vector2.zero, 0f, ProjectileType.PT_PLAYER_VULCAN) > -1) { }
			pool.DestroyAll();
			Assert.True(pool.CreateProjectile(Vector2.zero, 0f, ProjectileType.PT_PLAYER_VULCAN) > -1);
			host.RunTo(660);
			// Play keeps adding shots after the pool was cleared by hand.
			Assert.True(pool.num_projectiles > 1);
		}

		[Fact]
		public void TopTenKeepsTheBestScoresFirstAndDropsTheRest()
		{
			// Stats is built without a game, and AddNewStats takes the score, wave start, wave
			// end, a fourth value not checked here, then the seconds.
			Stats stats = new Stats();
			// An empty table takes any run, even one scoring nothing (MANUAL).
			stats.AddNewStats(0, 1, 2, 10, 60);
			Assert.Equal(new long[] { 0 }, stats.scores.Take(1));
			Assert.Equal(1, stats.wave_start[0]);
			for (int i = 1; i <= 10; i++)
			{
				stats.AddNewStats(i * 100, i, i + 1, 0, i);
			}
			// Eleven runs: the best ten kept, best first, the zero run dropped.
			Assert.Equal(new long[] { 1000, 900, 800, 700, 600, 500, 400, 300, 200, 100 }, stats.scores);
			// The run with i = 10 is best, so it holds place 0.
			Assert.Equal(10, stats.wave_start[0]);
			Assert.Equal(11, stats.wave_end[0]);
			// The tenth place holds the 100-point run from i = 1, which lasted 1 second.
			Assert.Equal(1, stats.seconds[9]);
			// A tie goes below the run already kept; a run below all ten is not kept.
			stats.AddNewStats(500, 20, 21, 0, 99);
			stats.AddNewStats(50, 30, 31, 0, 99);
			Assert.Equal(new long[] { 1000, 900, 800, 700, 600, 500, 500, 400, 300, 200 }, stats.scores);
			// After the tie, 1000 to 500, 500, 400, 300, 200 remain, so the old 100 is gone, and
			// 50, below 200, is never kept.
			Assert.Equal(5, stats.wave_start[5]);
			Assert.Equal(20, stats.wave_start[6]);
		}

		[Fact]
		public void ChallengeTimerEndsTheRunWhichEntersTheTopTenIsSentAndSaved()
		{
			string save = Play.NewSaveFolder();
			UnityHost host = Play.Run("play_challenge.txt", 15104, save);
			RGame game = host.game;
			// At 15104 the timer has ended the run: sub-state 8, with the COMPLETE! title up.
			Assert.Equal(8, game.sub_state);
			Assert.True(HasText(game.ui_manager[1], UIElementType.GROWING_TITLE, "COMPLETE!"));
			List<int> seen = new List<int> { 8 };
			StepUntil(host, () =>
			{
				if (seen[seen.Count - 1] != game.sub_state)
					seen.Add(game.sub_state);
				return game.game_state == GameState.GS_MAIN_MENU;
			}, 16000);
			// After 8 come 9 and 10, then 0 as the game returns to the main menu.
			Assert.Equal(new[] { 8, 9, 10, 0 }, seen);
			long score = game.score_total;
			Assert.True(score > 0);
			Assert.Equal(score, game.stats[1].scores[0]);
			// stats[1] is the challenge row, as stats[0] is the campaign row, and it records 240
			// seconds for this run.
			Assert.Equal(240, game.stats[1].seconds[0]);
			// The last score sent went to leaderboard 1 and matches the final total.
			Assert.Equal(new KeyValuePair<int, long>(1, score), GameServices.scoresSent.Last());
			Assert.Contains("<long>" + score + "</long>", File.ReadAllText(Path.Combine(save, "save.xml")));
		}
	}
}
