/*
 * Drives whole fights through the host's commands and checks the battle's state, then ends with
 * two plain unit checks of WaveRow and Timer. Each fight test calls Battle.Start, which boots,
 * lets the test edit the user profile, and then presses the buttons that open the fight. Game time
 * moves on in the Game.Do waits, the stick commands and the Battle.WaitUntil loops, and each
 * assert reads the state left by the last of them. The Battle helpers look up live objects again
 * on every call. Hold stores the pressed stick in a static field that Release lifts, so Release
 * must follow a Hold.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using PririLix.Core;
using PririLix.Core.Common;
using PririLix.Core.Modules;
using PririLix.Core.Modules.Resources;
using PririLix.Data;
using PririLix.Host;
using PririLix.UI.Panels.Fight;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using Object = UnityEngine.Object;

namespace PririLix.Tests
{
    /// <summary>Issue 6: the fight starts, waves of bots come, the player moves, aims and fires, hits count both ways.</summary>
    public class BattleTests
    {
        [Fact]
        public void FightStartsAtARespawnPointWithItsWeaponsAndTheFirstWaveIsBorn()
        {
            // Start does no waiting of its own, so the asserts before the first wait read the
            // fight right after ButtonGoFight.
            Battle.Start();
            Assert.Equal(GameStates.Fight, Messages.Main.GetCurrentGameState.Request());
            Assert.Equal(ControlMode.Fight1, Messages.Main.GetCurrentControlMode.Request());
            // GetComponentsInChildren puts the tagged root's own Transform first; Skip(1) drops it
            // so that only the respawn points remain.
            var points = GameObject.FindWithTag("PlayerRespawns").GetComponentsInChildren<Transform>().Skip(1);
            Assert.Contains(points, p => Vector3.Distance(p.position, Game.Robot.transform.position) < 0.01f);
            // Without a profile edit, slot 1 carries weapon 1.
            Assert.Equal(1, Battle.Head.Find("Slot1").GetComponentInChildren<IdentifierWeapon>().WeaponID);
            Assert.True(Game.Robot.GetComponent<LineRenderer>().enabled);
            // The robot's one weapon and one boost; the other slots are hidden.
            Assert.Single(Commands.Find("ButtonWeaponSlot"));
            Assert.Single(Commands.Find("ButtonBoostSlot"));
            // Armour starts full: fill 1.
            Assert.Equal(1f, Object.FindObjectOfType<ArmorBar>().Filler.fillAmount);
            Assert.Equal("SCORE 0", Game.Texts("ScoreLabel"));

            // The wave label shows after 1.1 s, but the bots only exist after a further 2.2 s (3.3
            // s in all).
            Game.Do("wait 1.1");
            Assert.Equal("WAVE 1", Game.Texts("StartWaveLabel"));
            Assert.Equal("WAVE 1", Game.Texts("WaveLabel"));
            Game.Do("wait 2.2");
            Assert.Equal(3, Battle.Bots.Count);
            foreach (var bot in Battle.Bots)
            {
                // Single also proves that each bot's ProfileID matches exactly one row of
                // BotProfiles.
                var profile = DataModule.BotProfiles.Single(p => p.ProfileID == bot.GetComponent<IdentifierRobot>().ProfileID);
                Assert.Contains(profile.ProfileID, new[] { 1, 2 });
                Assert.Equal(profile.Speed, bot.GetComponent<NavMeshAgent>().speed);
                Assert.Equal(2, bot.GetComponentsInChildren<PririLix.Weapons.Gun>().Length);
                // The skin is read back from the renderer's property block; its main texture is
                // named "BotSkin_" plus the profile's SkinID.
                var block = new MaterialPropertyBlock();
                bot.GetComponentInChildren<MeshRenderer>().GetPropertyBlock(block);
                Assert.Equal("BotSkin_" + profile.SkinID, block.GetTexture("_MainTex").name);
                Messages.Weapon.Damage.Send(bot.gameObject, 15f);
                // 15 damage leaves (Health − 15) / Health; for a health of 100 that is 0.85,
                // compared to 4 decimals.
                Assert.Equal((profile.Health - 15f) / profile.Health, bot.HealthBar.fillAmount, 4);
            }
        }

        [Fact]
        public void AWaveStartsThreeBotsAndReplacesTheDestroyedUntilItsNumberThenTheNextWaveStarts()
        {
            Battle.Start();
            Game.Do("wait 3.5");
            var wave = SettingsModule.Map.Value.Waves[0];
            // The first wave of the default map has 9 bots, which the loop below kills one by one.
            Assert.Equal(9, wave.NumberOfBots);
            for (var killed = 1; killed <= 9; killed++)
            {
                // At most 3 bots are alive at once: before kill 1 to 7 there are 3, before kill 8
                // there are 2, and before kill 9 there is 1 (10 − killed).
                Assert.Equal(Math.Min(3, 10 - killed), Battle.Bots.Count);
                Battle.Kill(Battle.Bots[0]);
                Game.Do("wait 0.1");
                // Every kill lets a replacement be born until the total of 9: after kill 1 there
                // are 4 born, and from kill 6 on there are 9.
                Assert.Equal(Math.Min(9, killed + 3), wave.BornBots);
            }
            // 9 kills at 50 points each is 450.
            Assert.Equal("SCORE 450", Game.Texts("ScoreLabel"));
            Assert.Empty(Battle.Bots);
            // 3.2 s later the second wave has started its first three bots, drawn only from
            // profiles 3 and 4.
            Game.Do("wait 3.2");
            Assert.Equal("WAVE 2", Game.Texts("WaveLabel"));
            Assert.Equal(3, Battle.Bots.Count);
            Assert.All(Battle.Bots, b => Assert.Contains(b.GetComponent<IdentifierRobot>().ProfileID, new[] { 3, 4 }));
        }

        [Fact]
        public void TheBotPickReachesEveryProfileOfTheWave()
        {
            // Waves of two bots from two profiles, one of each: each start picks twice.
            Battle.Start(user => user.SourceMaps[0].Waves = Enumerable.Range(1, 8).Select(id => new WaveRow
            {
                WaveID = id, On = true, PauseBeforeWave = 0.1f, BonusExperience = 1, BonusSilver = 1, BonusPoints = 1,
                Bots = new List<BotInWaveRow> { new BotInWaveRow { ProfileID = 1, TotalBots = 1 }, new BotInWaveRow { ProfileID = 2, TotalBots = 1 } }
            }).ToList());
            // The loop collects the profile of every bot that gets born and kills it at once, so
            // the next wave can start.
            var picked = new HashSet<int>();
            // It ends as soon as both profiles have been seen, after at most 40 rounds of 0.3 s
            // (12 s of game time).
            for (var i = 0; i < 40 && picked.Count < 2; i++)
            {
                Game.Do("wait 0.3");
                foreach (var bot in Battle.Bots)
                {
                    picked.Add(bot.GetComponent<IdentifierRobot>().ProfileID);
                    Battle.Kill(bot);
                }
            }
            // Sorting makes the check independent of the order in which the profiles were picked.
            Assert.Equal(new[] { 1, 2 }, picked.OrderBy(p => p));
        }

        [Fact]
        public void SticksMoveTheRobotCameraRelativeInFight1AndByTheRightStickInFight2WhereTouchAims()
        {
            Battle.Start();
            var robot = Game.Robot.transform;
            // The camera turned a quarter to the right, as a drag on the view does.
            Messages.Camera.SetCameraEuler.Send(new Vector3(0f, 90f, 0f));
            Game.Do("wait 1");
            var start = robot.position;
            var camera = Camera.main.transform.position;
            // Direction 0 pushes the stick straight up the screen; with the camera at yaw 90 the
            // robot moves along world +x and stays near z.
            Battle.Hold("MotionStick", 0f);
            Game.Do("wait 1.5");
            Assert.True(Game.Robot.GetComponent<Animation>().IsPlaying("Walk"));
            Battle.Release();
            Game.Do("wait 0.5");
            var moved = robot.position - start;
            Assert.InRange(moved.x, 8f, 16f);
            Assert.InRange(moved.z, -2f, 2f);
            // The camera follows the robot: its shift is within 2 units of the robot's own.
            Assert.True(Vector3.Distance(Camera.main.transform.position - camera, moved) < 2f);

            // The pause menu switches the control mode to Fight2 and then resumes.
            Game.Do("press ButtonOpenGameMenu");
            Game.Do("press ButtonControlMode2");
            Game.Do("press ButtonResume");
            Assert.Equal(ControlMode.Fight2, Messages.Main.GetCurrentControlMode.Request());
            Messages.Camera.SetCameraEuler.Send(new Vector3(0f, 90f, 0f));
            var slot = Battle.ActiveSlot;
            var ammo = slot.CurrentAmmo;
            var head = Battle.Head.eulerAngles.y;
            start = robot.position;
            // In Fight2 the stick pushed up moves the robot along world +z even though the camera
            // is at yaw 90; the stick is not read relative to the camera.
            Game.Do("stick rotation up 2");
            Game.Do("wait 0.5");
            moved = robot.position - start;
            // Only ModuleMotionFightMode2 moves the robot, at the body's speed along the stick's world direction.
            Assert.InRange(moved.z, 12f, 20f);
            Assert.InRange(moved.x, -2f, 2f);
            // Neither the ammo nor the head yaw changes, so in this mode the stick neither fires
            // nor aims.
            Assert.Equal(ammo, slot.CurrentAmmo);
            Assert.Equal(head, Battle.Head.eulerAngles.y, 1);
            // A swipe over the view turns the head and fires, which the lower ammo count proves.
            Game.Do("swipe 300 0");
            Assert.NotEqual(head, Battle.Head.eulerAngles.y, 1);
            Assert.True(slot.CurrentAmmo < ammo);

            Game.Do("press ButtonOpenGameMenu");
            Game.Do("press ButtonControlMode1");
            Game.Do("press ButtonResume");
            start = robot.position;
            // Back in Fight1, the rotation stick at 180 turns the head to about 180 and leaves the
            // robot where it was.
            Game.Do("stick rotation 180 1");
            Game.Do("wait 0.5");
            Assert.True(Vector3.Distance(start, robot.position) < 0.01f);
            Assert.InRange(Battle.Head.eulerAngles.y, 178f, 182f);
        }

        [Fact]
        public void TheRotationStickFiresTheActiveWeaponAndHitsDestroyABotForTheWavesPoints()
        {
            // Weapon 2 is fitted in slot 2, so that the second half of the test can switch to it.
            Battle.Start(user => Battle.FitWeapon(user, 2, 2));
            // Waits up to 30 s for a bot within 35 units on the ground plane.
            Assert.True(Battle.WaitUntil(() => Battle.Bots.Any(b => Battle.Distance(b) < 35f), 30f));
            var slot = Battle.ActiveSlot;
            Battle.Aim(Battle.Nearest(), 1f);
            // The machine gun fires while held, one round per between-shot delay (Rate 1000: 0.06 s).
            Assert.InRange(200 - slot.CurrentAmmo, 8, 28);
            var hurt = false;
            // Keeps aiming half-second bursts at the nearest bot, at most 40 times, until the
            // first kill changes the score; it also notes whether any health bar dropped.
            for (var i = 0; i < 40 && Game.Texts("ScoreLabel") == "SCORE 0"; i++)
            {
                hurt |= Battle.Bots.Any(b => b.HealthBar.fillAmount < 1f);
                Battle.Aim(Battle.Nearest(), 0.5f);
            }
            Assert.True(hurt);
            // One kill is worth 50 points, and a floating label shows "+50 Exp".
            Assert.Equal("SCORE 50", Game.Texts("ScoreLabel"));
            Assert.Contains(Object.FindObjectsOfType<FloatHUD>(), f => f.Label.text == "+50 Exp");
            Game.Do("wait 0.1");
            // Shortly after the kill, the wreck's rigidbodies appear under the object named
            // "Destroyed".
            Assert.NotEmpty(GameObject.Find("Destroyed").GetComponentsInChildren<Rigidbody>());

            // The shotgun of slot 2 fires once, on release, and then waits its between-shot delay.
            Game.Do("wait 0.5");
            Game.Do("press ButtonWeaponSlot 2");
            var shotgun = Battle.ActiveSlot;
            Assert.Equal(2, shotgun.Slot.SlotID);
            // The stick is held for 0.5 s and released; that one shot takes the magazine from 8 to
            // 7.
            Game.Do("stick rotation 90 0.5");
            Game.Do("wait 0.4");
            Assert.Equal(7, shotgun.CurrentAmmo);
            // IsReloadAmmo marks the between-shot delay; by 1.1 s after the release it has ended.
            Assert.True(shotgun.IsReloadAmmo);
            Game.Do("wait 0.7");
            Assert.False(shotgun.IsReloadAmmo);
            // Two more presses of the already active slot start a full reload, which is over
            // within 6 s and refills the magazine to 8.
            Game.Do("press ButtonWeaponSlot 2");
            Game.Do("press ButtonWeaponSlot 2");
            Assert.True(shotgun.IsReloadWeapon);
            Game.Do("wait 6");
            Assert.False(shotgun.IsReloadWeapon);
            Assert.Equal(8, shotgun.CurrentAmmo);
        }

        [Fact]
        public void BotsWalkUpAndFireAndTheArmourBarFollowsWithTheAlarmAtFivePercent()
        {
            Battle.Start(user => user.Body.Current.Armor = 200);
            Game.Do("wait 3.5");
            // Records how far the nearest bot is at the start, so that their approach can be shown
            // later.
            var far = Battle.Bots.Min(Battle.Distance);
            var bar = Object.FindObjectOfType<ArmorBar>();
            // Waits up to 40 s for the first hit on the robot.
            Assert.True(Battle.WaitUntil(() => bar.Filler.fillAmount < 1f, 40f));
            // By then the nearest bot is closer than at the start and within 45 units.
            Assert.True(Battle.Bots.Min(Battle.Distance) < Math.Min(far, 45f));
            // The label shows the fill as a truncated percent: a fill of 0.937 shows "93%".
            Assert.Equal((int)(bar.Filler.fillAmount * 100) + "%", bar.Label.text);
            Assert.False(Battle.Playing("Sound_Health_Alarm", loop: true));
            // A hit that leaves 10 of 200, 5%: the alarm loops from there.
            Messages.Weapon.Damage.Send(Game.Robot, Mathf.Round(bar.Filler.fillAmount * 200f) - 10f);
            Game.Do("wait 0.02");
            Assert.True(Battle.Playing("Sound_Health_Alarm", loop: true));
            // The range goes below 0.05 so that bot hits in the 0.02 s wait still pass.
            Assert.InRange(bar.Filler.fillAmount, 0.01f, 0.05f);
        }

        [Fact]
        public void AWaveIsCompleteWhenItsBotsAreDestroyed()
        {
            // IsComplete compares DestroyedBots with the sum of TotalBots, here 5 + 4 = 9.
            var wave = new WaveRow { Bots = new List<BotInWaveRow> { new BotInWaveRow { TotalBots = 5 }, new BotInWaveRow { TotalBots = 4 } } };
            wave.DestroyedBots = 8;
            Assert.False(wave.IsComplete);
            wave.DestroyedBots = 9;
            Assert.True(wave.IsComplete);
            // With no bots the total is 0, so a new wave with no bots is already complete.
            Assert.True(new WaveRow { Bots = new List<BotInWaveRow>() }.IsComplete);
        }

        [Fact]
        public void TimerValueIsZeroBeforeAndAfterARunAndGrowsDuringIt()
        {
            var timer = new Timer();
            Assert.Equal(0f, timer.Value);
            // Start(2) sets a run of 2 s; IsTime adds the step it is given and reports whether the
            // run is over.
            timer.Start(2f);
            Assert.False(timer.IsTime(0.5f));
            // Value is the share of the run that has passed: 0.5 of 2 s is 0.25.
            Assert.Equal(0.25f, timer.Value, 4);
            // 0.5 + 1.5 reaches 2 s, so IsTime returns true and Value falls back to 0.
            Assert.True(timer.IsTime(1.5f));
            Assert.Equal(0f, timer.Value);
        }
    }

    /// <summary>Plays a fight as the host's commands do and reads the battle's state.</summary>
    static class Battle
    {
        /// <summary>Boots, lets the test set the profile, and starts the first map as a player does.</summary>
        public static void Start(Action<UserData> profile = null)
        {
            Game.Boot();
            // The edit runs after the boot has loaded SettingsModule.User and before the fight
            // starts, so the fight uses the changed profile.
            profile?.Invoke(SettingsModule.User);
            Game.Do("press ButtonOpenPanelSelectGame");
            Game.Do("press ButtonGoFight");
        }

        /// <summary>Unlocks a weapon slot of the current robot and fits the weapon's current modification.</summary>
        public static void FitWeapon(UserData user, int slotId, int weaponId)
        {
            // slotId counts from 1. First throws if the user has no current modification of that
            // weapon.
            var slot = user.Robot.Current.WeaponSlots[slotId - 1];
            slot.IsUnlock = true;
            slot.Weapon = user.Weapons.First(w => w.WeaponID == weaponId && w.IsCurrentModification);
        }

        /// <summary>Unlocks a boost slot of the current robot and puts the boost's current modification there with a quantity.</summary>
        public static void FitBoost(UserData user, int slotId, int boostId, int quantity)
        {
            var slot = user.Robot.Current.BoostSlots[slotId - 1];
            slot.IsUnlock = true;
            slot.Boost = user.Boosts.First(b => b.BoostID == boostId && b.IsCurrentModification);
            // The boost itself is unlocked too, and its quantity is set directly.
            slot.Boost.IsUnlock = true;
            slot.Boost.Quantity = quantity;
        }

        /// <summary>
        /// Every access searches the scene again and returns a new list, so destroyed bots drop out
        /// of it.
        /// </summary>
        public static List<AIDamage> Bots { get { return Object.FindObjectsOfType<AIDamage>().ToList(); } }

        public static Transform Head { get { return Messages.Player.GetPlayerHeadTransform.Request(); } }

        /// <summary>
        /// First throws when no weapon slot is active.
        /// </summary>
        public static ButtonWeaponSlot ActiveSlot { get { return Object.FindObjectsOfType<ButtonWeaponSlot>().First(b => b.Slot.IsActive); } }

        public static float Distance(Component bot)
        {
            // The height is ignored: the distance is measured on the x/z plane only.
            var d = bot.transform.position - Game.Robot.transform.position;
            return new Vector2(d.x, d.z).magnitude;
        }

        /// <summary>
        /// First throws when no bot is alive.
        /// </summary>
        public static AIDamage Nearest() { return Bots.OrderBy(Distance).First(); }

        /// <summary>What a hit sends (Ammo, BoostMine): enough damage to destroy any bot.</summary>
        public static void Kill(Component bot) { Messages.Weapon.Damage.Send(bot.gameObject, 100000f); }

        /// <summary>Holds the rotation stick toward the bot (the camera looks north) for the given seconds.</summary>
        public static void Aim(Component bot, float seconds)
        {
            var d = bot.transform.position - Game.Robot.transform.position;
            // Atan2(x, z) gives degrees clockwise from world +z: a bot due east is 90, and a bot
            // due south is 180 or −180.
            var degrees = Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg;
            // The invariant culture keeps '.' as the decimal sign that the command parser reads.
            Game.Do("stick rotation " + degrees.ToString("F1", CultureInfo.InvariantCulture) + " " + seconds.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>Runs the game until done holds, at most the given seconds.</summary>
        public static bool WaitUntil(Func<bool> done, float seconds, float step = 0.1f)
        {
            // Runs the engine in steps of the given size until done holds or the time is spent;
            // with 30 s and 0.1 that is at most 300 steps. The final call reports the state after
            // the last step.
            for (var t = 0f; t < seconds && !done(); t += step) EngineLoop.Run(step);
            return done();
        }

        /// <summary>
        /// Shared by Hold and Release; Release lifts whatever the last Hold pressed.
        /// </summary>
        static GameObject held;

        /// <summary>Puts a finger on a stick and pushes it toward the direction (degrees from up), as the host's stick command does.</summary>
        public static void Hold(string stick, float degrees)
        {
            held = Commands.Find(stick).First();
            var start = PointerSimulator.ScreenPoint(held);
            // The finger goes down at the stick's own screen point, and one engine step lets the
            // press register before the drag.
            PointerSimulator.Down(held, start);
            EngineLoop.Step();
            // A 100-pixel push: 0 degrees gives (0, 100), straight up; 90 gives (100, 0), to the
            // right.
            PointerSimulator.Move(start + new Vector2(Mathf.Sin(degrees * Mathf.Deg2Rad), Mathf.Cos(degrees * Mathf.Deg2Rad)) * 100f, held);
        }

        public static void Release() { PointerSimulator.Up(held); }

        /// <summary>Whether the pool's sound plays (looped, where asked).</summary>
        public static bool Playing(string sound, bool loop = false)
        {
            var pool = Object.FindObjectsOfType<SoundPool>().First(p => p.PoolName == sound);
            // First throws if there is no pool of that name. With loop set, only looping sounds
            // count.
            return pool.Sounds.Any(s => s.GetComponent<Sound>().IsPlaying && (!loop || s.GetComponent<AudioSource>().loop));
        }
    }
}
