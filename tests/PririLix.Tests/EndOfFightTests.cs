/*
 * Plays fights to their end and checks what is credited. Quantity reads the in-memory profile and
 * SavedQuantity reads the saved one, so a test can show that a spent boost is also saved. The
 * tests cover boost use, the pause menu's stop and exit, the player's death with the score window
 * and replay, level bonuses paid once, and the sums of experience, silver and points over the
 * waves that are switched on.
 */
using System.Linq;
using PririLix.Boosts;
using PririLix.Core;
using PririLix.Core.Modules;
using PririLix.Host;
using PririLix.Player;
using PririLix.UI.Panels.Fight;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace PririLix.Tests
{
    /// <summary>Issue 7: boosts in battle, the pause menu, the end of the fight with its rewards, level-up and score window.</summary>
    public class EndOfFightTests
    {
        static int Quantity(int boostId) { return SettingsModule.User.Boosts.First(b => b.BoostID == boostId && b.IsCurrentModification).Quantity; }

        static int SavedQuantity(int boostId) { return Game.Saved.Boosts.First(b => b.BoostID == boostId && b.IsCurrentModification).Quantity; }

        [Fact]
        public void BoostsSpendAUnitAndDoTheirWorkAndTheLaserFollowsTheWeaponSlot()
        {
            Battle.Start(user =>
            {
                Battle.FitWeapon(user, 2, 2);
                Battle.FitBoost(user, 2, 2, 2); // Magnetic Wave
                Battle.FitBoost(user, 3, 4, 1); // Acceleration
                Battle.FitBoost(user, 4, 5, 1); // Mines
            });
            var laser = Game.Robot.GetComponent<LineRenderer>();
            Assert.True(laser.enabled);
            // The laser starts at the head's Laser1 point and moves to Laser2 when slot 2 is
            // selected.
            Assert.True(Vector3.Distance(Battle.Head.Find("Laser1").position, laser.GetPosition(0)) < 0.01f);
            Game.Do("press ButtonWeaponSlot 2");
            Assert.True(Vector3.Distance(Battle.Head.Find("Laser2").position, laser.GetPosition(0)) < 0.01f);

            // Magnetic Wave: the bots within its range (30) freeze, with sparks; the slot cools down.
            Assert.True(Battle.WaitUntil(() => Battle.Bots.Any(b => Battle.Distance(b) < 25f), 40f));
            var frozen = Battle.Nearest();
            Game.Do("press ButtonBoostSlot 2");
            // One press spends one of the two units, both in memory and in the saved profile.
            Assert.Equal(1, Quantity(2));
            Assert.Equal(1, SavedQuantity(2));
            Assert.True(Battle.Playing("Sound_Boost_Magnetic_Wave"));
            Assert.NotNull(Game.Robot.transform.Find("Effect_MagneticWave(Clone)"));
            Assert.NotNull(frozen.transform.Find("Effect_MagneticWaveSparks(Clone)"));
            var at = frozen.transform.position;
            Game.Do("wait 1");
            Assert.True(Vector3.Distance(at, frozen.transform.position) < 0.01f);
            // The second child's Image is the cooldown fill; it is below 1 while the slot cools
            // down.
            Assert.True(Commands.Find("ButtonBoostSlot")[1].transform.GetChild(1).GetComponent<Image>().fillAmount < 1f);
            // A press during the cooldown spends nothing.
            Game.Do("press ButtonBoostSlot 2");
            Assert.Equal(1, Quantity(2));

            // Acceleration: speed x1.1 and damage x1.2 for 8 seconds.
            Game.Do("press ButtonBoostSlot 3");
            Assert.Equal(0, Quantity(4));
            Assert.Equal(1.2f, PlayerModel.TryGetModel(Game.Robot).DamageMultiplier);
            // The robot walks right for 1 s to reach speed, and then its distance over the next
            // second is measured.
            Battle.Hold("MotionStick", 90f);
            Game.Do("wait 1");
            var from = Game.Robot.transform.position;
            Game.Do("wait 1");
            // The narrow window only passes at the raised speed.
            Assert.InRange(Vector3.Distance(from, Game.Robot.transform.position), 8.5f, 9.1f);
            Battle.Release();

            // Mines: eight thrown around the robot; a bot that walks onto one takes its damage (400).
            Game.Do("press ButtonBoostSlot 4");
            Assert.Equal(0, Quantity(5));
            Game.Do("wait 2.5");
            var mines = Object.FindObjectsOfType<BoostMine>();
            Assert.NotEmpty(mines);
            var mine = mines[0];
            var victim = Battle.Nearest();
            // The bot is put on the ground at the mine's x and z.
            victim.transform.position = new Vector3(mine.transform.position.x, 0f, mine.transform.position.z);
            Game.Do("wait 0.1");
            // Unity's == is true for destroyed objects, so the mine and the bot are both gone.
            Assert.True(mine == null);
            Assert.True(victim == null);
            // No units left: the slot does nothing.
            var left = Object.FindObjectsOfType<BoostMine>().Length;
            Game.Do("press ButtonBoostSlot 4");
            Game.Do("wait 1");
            // The mine count does not grow, and the saved quantity stays 0.
            Assert.True(Object.FindObjectsOfType<BoostMine>().Length <= left);
            Assert.Equal(0, SavedQuantity(5));

            Game.Do("wait 4");
            // By now 9.6 s have passed since Acceleration was pressed, more than its 8, so the
            // speed multiplier is back to 1.
            Assert.Equal(1f, PlayerModel.TryGetModel(Game.Robot).SpeedMultiplier);
        }

        [Fact]
        public void PauseStopsTimeResumeRestartsItAndExitReturnsToTheHangarWithNothingCredited()
        {
            Battle.Start();
            Game.Do("wait 3.5");
            Battle.Kill(Battle.Bots[0]);
            Game.Do("press ButtonOpenGameMenu");
            // Pausing sets timeScale to 0; a stick held for 1 s then neither moves a bot nor
            // fires.
            Assert.Equal(0f, Time.timeScale);
            Assert.NotEmpty(Commands.Find("WindowGameMenu"));
            var where = Battle.Bots.Select(b => b.transform.position).ToList();
            var ammo = Battle.ActiveSlot.CurrentAmmo;
            Game.Do("stick rotation up 1");
            Assert.Equal(where, Battle.Bots.Select(b => b.transform.position));
            Assert.Equal(ammo, Battle.ActiveSlot.CurrentAmmo);

            Game.Do("press ButtonResume");
            Assert.Equal(1f, Time.timeScale);
            Assert.Empty(Commands.Find("WindowGameMenu"));
            Game.Do("wait 0.5");
            // After the resume, the bots move again.
            Assert.NotEqual(where, Battle.Bots.Select(b => b.transform.position));

            Game.Do("press ButtonOpenGameMenu");
            Game.Do("press ButtonExit");
            Game.Do("wait 3.5");
            Assert.Equal(GameStates.HangarMainMenu, Messages.Main.GetCurrentGameState.Request());
            Assert.Equal(1f, Time.timeScale);
            // Although one bot was killed, exiting credits nothing: experience stays 0, silver
            // 1000, and no score is kept, in memory or saved.
            foreach (var user in new[] { SettingsModule.User, Game.Saved })
            {
                Assert.Equal(0, user.Experience);
                Assert.Equal(1000, user.Silver);
                Assert.Empty(user.Score);
            }
        }

        [Fact]
        public void ThePlayersDeathEndsTheFightWithItsRewardsSavedAndTheScoreWindowThenReplayStartsAgain()
        {
            Battle.Start();
            Game.Do("wait 3.5");
            Battle.Kill(Battle.Bots[0]);
            Game.Do("wait 0.1");
            var at = Game.Robot.transform.position;
            Battle.Kill(Game.Robot.transform);
            Game.Do("wait 0.1");
            // After the robot is destroyed, Game.Robot is null, and the wreck lies within 15 units
            // of where it stood.
            Assert.Null(Game.Robot);
            Assert.Contains(GameObject.Find("Destroyed").GetComponentsInChildren<Rigidbody>(), r => Vector3.Distance(r.transform.position, at) < 15f);
            // The score window only appears after a delay; 3.5 s later it is shown.
            Assert.Empty(Commands.Find("WindowScore"));

            Game.Do("wait 3.5");
            Assert.NotEmpty(Commands.Find("WindowScore"));
            // One kill in the first wave: 50 points, 1 wave, 1 bot, 50 experience, 10 silver.
            Assert.Equal(new[] { "50", "1", "1", "50", "10" },
                new[] { "ScoreValue", "WavesValue", "BotsKilledValue", "TotalExpValue", "TotalSilverValue" }.Select(Game.Texts));
            foreach (var user in new[] { SettingsModule.User, Game.Saved })
            {
                Assert.Equal(50, user.Experience);
                // Silver is 1000 + 10.
                Assert.Equal(1010, user.Silver);
                var score = Assert.Single(user.Score);
                Assert.Equal((50, 1, 1), (score.Points, score.Killed, score.Waves));
            }

            Game.Do("press ButtonReplay");
            Game.Do("wait 0.5");
            Assert.Equal(GameStates.Fight, Messages.Main.GetCurrentGameState.Request());
            Assert.NotNull(Game.Robot);
            Assert.Empty(Commands.Find("WindowScore"));
            // Replay starts a new fight with the score back at 0.
            Assert.Equal("SCORE 0", Game.Texts("ScoreLabel"));
        }

        [Fact]
        public void ReachedLevelsPayTheirBonusGoldOnceAndGarageShowsTheCongratulation()
        {
            // Levels 2 and 3 and their 25 gold came in earlier runs; 7990 + 50 for one bot reaches level 4 (8000)
            // and pays its 15 alone, in this fight only.
            Battle.Start(user => { user.Level = 3; user.Experience = 7990; user.Gold = 25; });
            // Two fights with one kill each: experience is 8040 after the first and 8090 after the
            // second, but gold stays 25 + 15 = 40 both times.
            for (var fight = 1; fight <= 2; fight++)
            {
                if (fight == 2) Game.Do("press ButtonReplay");
                Game.Do("wait 3.5");
                Battle.Kill(Battle.Bots[0]);
                Battle.Kill(Game.Robot.transform);
                Game.Do("wait 3.5");
                Assert.Equal(7990 + 50 * fight, SettingsModule.User.Experience);
                Assert.Equal(4, SettingsModule.User.Level);
                Assert.Equal(40, SettingsModule.User.Gold);
                Assert.Equal(40, Game.Saved.Gold);
            }

            Game.Do("press ButtonGarage");
            Game.Do("wait 1");
            Assert.Equal(GameStates.HangarMainMenu, Messages.Main.GetCurrentGameState.Request());
            // Texts joins a panel's texts with '|': the message, then the bonus of 15.
            Assert.Equal("Congratulations!\n\rYou reached 4 level!|15", Game.Texts("PanelGirl"));
            // Level 4, gold 40, and silver 1000 + 10 + 10.
            Assert.Equal("LEVEL 4|40|1020", Game.Texts("PanelHangarHeader"));
            Game.Do("press ButtonOpenPanelSelectGame");
            // The two fights are kept as two scores of 50.
            Assert.Equal("50", Game.Texts("Points1"));
            Assert.Equal("50", Game.Texts("Points2"));
        }

        [Fact]
        public void TheLastWavesEndSumsEachWavesExperienceSilverAndPointsPerKill()
        {
            // Only the first wave (9 bots, 50 exp, 10 silver, 50 points each) and the third (12 bots, 50, 10, 60).
            Battle.Start(user =>
            {
                var waves = user.SourceMaps[0].Waves;
                for (var i = 0; i < waves.Count; i++) waves[i].On = i == 0 || i == 2;
            });
            // The bots are destroyed once the wave's three have started, as a player far from the respawns does.
            Assert.True(Battle.WaitUntil(() =>
            {
                // Finds the switched-on wave whose number the battle reports as current.
                var wave = SettingsModule.Map.Value.Waves.First(w => w.On && w.WaveID == Messages.Waves.GetCurrentWaveNumber.Request());
                // Kills every bot once three are alive, or once the wave's last bots have been
                // born.
                if (Battle.Bots.Count == 3 || wave.BornBots == wave.NumberOfBots) foreach (var bot in Battle.Bots) Battle.Kill(bot);
                return Commands.Find("WindowScore").Count > 0;
            }, 40f, 0.2f));
            var user = Game.Saved;
            // Experience is 9 × 50 + 12 × 50 = 1050; silver is 1000 + 21 × 10 = 1210; the level
            // stays 1, and no gold is paid.
            Assert.Equal((1050, 1210, 1, 0), (user.Experience, user.Silver, user.Level, user.Gold));
            var score = Assert.Single(user.Score);
            // Points are 9 × 50 + 12 × 60 = 1170, from 21 kills over 2 waves.
            Assert.Equal((1170, 21, 2), (score.Points, score.Killed, score.Waves));
            // The score window shows the same total a little later.
            Game.Do("wait 2.5");
            Assert.Equal("1170", Game.Texts("ScoreValue"));
        }
    }
}
