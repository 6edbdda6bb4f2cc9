/*
 * Plays whole fights through Battle and host commands and checks four cases: replay after dying
 * with the rotation stick held, what is left of a fight after leaving it, the end of the rocket
 * salvo's rockets, and the laser sight after its slot held another boost. The waits are game
 * seconds run by the host, so timed steps finish before each check.
 */
using System.Linq;
using PririLix.Core;
using PririLix.Core.Modules;
using PririLix.Host;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace PririLix.Tests
{
    /// <summary>Issue 10: replay after a death with the stick held, leaving a fight, the rocket salvo, the laser slot.</summary>
    public class FightFaultTests
    {
        /// <summary>
        /// Leaves a fight through the game menu and waits 5 s before the next command.
        /// </summary>
        static void Exit()
        {
            Game.Do("press ButtonOpenGameMenu");
            Game.Do("press ButtonExit");
            Game.Do("wait 5");
        }

        [Fact]
        public void AfterADeathWithTheRotationStickHeldReplayedRobotAimsAndFires()
        {
            Battle.Start();
            Game.Do("wait 3.5");
            // The stick is held from before the death until after the death sequence, and released
            // only then.
            Battle.Hold("RotationStick", 0f);
            Game.Do("wait 0.5");
            Battle.Kill(Game.Robot.transform);
            Game.Do("wait 3.5");
            Battle.Release();
            Game.Do("press ButtonReplay");
            Game.Do("wait 1");
            var ammo = Battle.ActiveSlot.CurrentAmmo;
            // The ammo drop shows the replayed robot fired, and the head must face 90 degrees to
            // within 2 degrees.
            Game.Do("stick rotation 90 1");
            Assert.True(Battle.ActiveSlot.CurrentAmmo < ammo);
            Assert.InRange(Battle.Head.eulerAngles.y, 88f, 92f);
            Assert.DoesNotContain("Exception", Game.Output.ToString());
        }

        [Fact]
        public void LeavingAFightEndsItsWavesSoNothingOfItRunsInTheHangarOrTheNextFight()
        {
            Battle.Start();
            Game.Do("wait 1");
            Exit();
            Assert.Empty(Battle.Bots);

            Game.Do("press ButtonOpenPanelSelectGame");
            Game.Do("press ButtonGoFight");
            Game.Do("wait 1");
            Battle.Kill(Game.Robot.transform);
            Game.Do("wait 1");
            Exit();
            Assert.Empty(Game.Saved.Score);
            Game.Do("press ButtonOpenPanelSelectGame");
            Game.Do("press ButtonGoFight");
            Game.Do("wait 3.5");
            Assert.Empty(Commands.Find("WindowScore"));
            Assert.NotEmpty(Commands.Find("RotationStick"));
        }

        [Fact]
        public void TheRocketSalvosRocketsEndLikeOtherShotsAndTheSalvoGoes()
        {
            Battle.Start(user => Battle.FitBoost(user, 2, (int)Id.Boost.RocketVolley, 1));
            Game.Do("wait 3.5");
            Game.Do("press ButtonBoostSlot 2");
            // The salvo puts four shots with WeaponID 3 into the scene.
            Assert.Equal(4, Object.FindObjectsOfType<Ammo>().Count(a => a.WeaponID == 3));
            // A bot in the way of the salvo is hit; the rockets that miss end with their life.
            var bot = Battle.Nearest();
            var ahead = Battle.Head.position + Battle.Head.forward * 20f;
            // The bot is set 20 units ahead of the head, on the ground plane at y 0.
            bot.transform.position = new Vector3(ahead.x, 0f, ahead.z);
            Game.Do("wait 3.5");
            // A destroyed bot compares equal to null in Unity, so either a kill or a hit passes.
            Assert.True(bot == null || bot.HealthBar.fillAmount < 1f);
            Game.Do("wait 15.5");
            // After 15.5 more seconds no rocket and no salvo object may remain.
            Assert.DoesNotContain(Object.FindObjectsOfType<Ammo>(), a => a.WeaponID == 3);
            Assert.Null(GameObject.Find("Boost_RocketVolley(Clone)"));
            Assert.DoesNotContain("Exception", Game.Output.ToString());
        }

        [Fact]
        public void ATapOnTheLaserSightSlotLeavesTheLaserOnAlsoWhenTheSlotHeldAnotherBoostBefore()
        {
            // The first fight uses the magnetic wave, then the laser sight takes its slot between
            // fights.
            Battle.Start(user => Battle.FitBoost(user, 2, (int)Id.Boost.MagneticWave, 1));
            Exit();
            Battle.FitBoost(SettingsModule.User, 2, (int)Id.Boost.Lasersight, 1);
            Game.Do("press ButtonOpenPanelSelectGame");
            Game.Do("press ButtonGoFight");
            Game.Do("wait 0.5");
            Game.Do("press ButtonBoostSlot 2");
            // An enabled LineRenderer on the robot is taken as the laser being on.
            Assert.True(Game.Robot.GetComponent<LineRenderer>().enabled);
        }
    }
}
