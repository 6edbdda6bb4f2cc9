/*
 * Starts a fresh profile, checks its starting level, silver, gold and robot and that it is stored
 * under the PririLix_User key, then resets statics so SettingsModule.User must build a new object
 * from the saved preferences.
 */
using PririLix.Core.Modules;
using UnityEngine;
using Xunit;

namespace PririLix.Tests
{
    public class ProfileTests
    {
        [Fact]
        public void NewProfileIsSavedAndLoadsBack()
        {
            Fresh.Start();
            var user = SettingsModule.User;
            Assert.Equal(1, user.Level);
            Assert.Equal(1000, user.Silver);
            Assert.Equal(0, user.Gold);
            Assert.Equal("RAPTOR", user.Robot.Current.Name);
            Assert.True(PlayerPrefs.HasKey("PririLix_User"));

            PlayerPrefs.Save();
            Fresh.ResetStatics();
            var loaded = SettingsModule.User;
            Assert.NotSame(user, loaded);
            Assert.Equal(1, loaded.Level);
            Assert.Equal(1000, loaded.Silver);
            Assert.Equal(user.Robot.Current.RobotID, loaded.Robot.Current.RobotID);
        }
    }
}
