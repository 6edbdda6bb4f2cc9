/*
 * Checks what a boot leaves: the hangar state and control mode, robot 1 with a weapon in its first
 * slot, and the header and panel texts. Another test changes a setting, quits, clears the engine
 * and the statics, and boots again without a fresh profile, so only what was saved can carry the
 * setting over. A last test shows that a swipe turns the hangar robot.
 */
using PririLix.Core;
using PririLix.Core.Modules;
using PririLix.Host;
using UnityEngine;
using Xunit;

namespace PririLix.Tests
{
    public class BootTests
    {
        [Fact]
        public void BootReachesHangarMainMenuWithRobotAndHeader()
        {
            Game.Boot();
            Assert.Equal(GameStates.HangarMainMenu, Messages.Main.GetCurrentGameState.Request());
            Assert.Equal(ControlMode.Hangar, Messages.Main.GetCurrentControlMode.Request());
            var robot = Game.Robot;
            Assert.NotNull(robot);
            Assert.Equal(1, robot.GetComponent<Core.Modules.Resources.IdentifierRobot>().RobotID);
            Assert.NotNull(robot.transform.Find("Head/Slot1").GetComponentInChildren<Core.Modules.Resources.IdentifierWeapon>());
            var header = Game.Texts("PanelHangarHeader");
            // 1000 is the silver of a new profile, the same amount the fight tests expect at the
            // start.
            Assert.Contains("1000", header);
            Assert.Contains("Hi soldier!", Game.Texts("PanelGirl"));
        }

        [Fact]
        public void ProfileSavedByOneRunIsLoadedByTheNext()
        {
            Game.Boot();
            Game.Do("press ButtonOpenWindowOptions");
            Game.Do("press ButtonSelectLowGraphic");
            Assert.Equal(0, SettingsModule.User.Settings.QualityLevel);
            // Quitting saves the profile; the resets then clear everything held in memory before
            // the second boot reads the saved data.
            Application.Quit();

            EngineLoop.Reset();
            Fresh.ResetStatics();
            Game.Boot(fresh: false);
            Assert.Equal(0, SettingsModule.User.Settings.QualityLevel);
            // The loaded setting is also applied to the engine's quality level at boot.
            Assert.Equal(0, QualitySettings.GetQualityLevel());
        }

        [Fact]
        public void TouchDragOverTheViewTurnsTheHangarRobot()
        {
            Game.Boot();
            var before = Game.Robot.transform.eulerAngles.y;
            Game.Do("swipe 200 0");
            Assert.NotEqual(before, Game.Robot.transform.eulerAngles.y, 1);
        }
    }
}
