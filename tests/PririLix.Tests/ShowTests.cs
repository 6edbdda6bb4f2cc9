/*
 * Checks the text that the host's show command prints: the touch lines listing what press accepts
 * on the open panel and any open window, the fight panel's RELOAD label, the boosts line after an
 * upgrade and a purchase, and the FPS line. Line returns the first trimmed line that starts with
 * the given prefix; First throws when none does, so a missing line fails the test.
 */
using System.Linq;
using PririLix.Core.Modules;
using PririLix.Host;
using Xunit;

namespace PririLix.Tests
{
    /// <summary>Issue 11: what the host's show prints of the screen.</summary>
    public class ShowTests
    {
        static string Line(string show, string start) { return show.Split('\n').Select(l => l.Trim()).First(l => l.StartsWith(start)); }

        [Fact]
        public void ShowNamesWhatPressTakesOnEachPanelAndOpenWindow()
        {
            Game.Boot();
            Game.Do("press ButtonOpenPanelEquipment");
            Game.Do("press ButtonOpenPanelSelectWeapons");
            Game.Do("press ButtonSelectWeapon 2");
            var show = Game.Do("show");
            // Buttons of one kind collapse into ranges such as 1-4, and an open window gets its
            // own line led by its name.
            Assert.Equal("touch: ButtonSelectWeapon 1-4, ButtonSelectWeaponSlot 1-4, ButtonRequestUpgradeWeapon, ButtonOpenPanelSelectEquipment",
                Line(show, "touch:"));
            Assert.Equal("WindowPurchaseWeapon touch: ButtonAcceptPurchaseWeapon, ButtonCancelPurchaseWeapon", Line(show, "WindowPurchaseWeapon"));
            Game.Do("press ButtonCancelPurchaseWeapon");
            Assert.DoesNotContain("WindowPurchaseWeapon", Game.Do("show"));
        }

        [Fact]
        public void AWeaponSlotsReloadLabelShowsWhileTheReloadRuns()
        {
            Battle.Start();
            Game.Do("wait 1");
            Assert.DoesNotContain("RELOAD", Line(Game.Do("show"), "PanelFight:"));
            // Two presses of the weapon slot put it into a reload, whose label must be gone 7 s
            // later.
            Game.Do("press ButtonWeaponSlot");
            Game.Do("press ButtonWeaponSlot");
            Assert.Contains("RELOAD", Line(Game.Do("show"), "PanelFight:"));
            Game.Do("wait 7");
            Assert.DoesNotContain("RELOAD", Line(Game.Do("show"), "PanelFight:"));
        }

        [Fact]
        public void TheBoostsLineShowsTheUpgradedModificationThatTheSlotUses()
        {
            Game.Boot();
            // Fits 3 units of boost 2 in slot 2 and sets gold before the paid upgrade and
            // purchase.
            Battle.FitBoost(SettingsModule.User, 2, 2, 3);
            SettingsModule.User.Gold = 100;
            Game.Do("press ButtonOpenPanelEquipment");
            Game.Do("press ButtonOpenPanelSelectBoosts");
            Game.Do("press ButtonSelectBoost 2");
            Game.Do("press ButtonRequestUpgradeBoost");
            Game.Do("press ButtonAcceptUpgradeBoost");
            Game.Do("press ButtonRequestAddBoost");
            Game.Do("press ButtonAcceptAddBoost");
            var current = SettingsModule.User.Boosts.First(b => b.BoostID == 2 && b.IsCurrentModification);
            // The upgrade moves the current row to level 2 and the added unit takes 3 to 4; the
            // boosts line must name this row and quantity.
            Assert.Equal((2, 4), (current.ModificationLevel, current.Quantity));
            Assert.Contains("2:" + current.Name + " x" + current.Quantity + ",", Line(Game.Do("show"), "boosts"));
        }

        [Fact]
        public void TheFpsOptionShowsTheFrameCounter()
        {
            Game.Boot();
            Assert.DoesNotContain("FPS:", Game.Do("show"));
            // The flag only shows after the second Boot; finally restores the static so later
            // tests boot without the counter.
            Scenes.ShowFPS = true;
            try
            {
                Game.Boot();
                // The regex needs "FPS:" and digits on a line of their own.
                Assert.Matches(@"\nFPS: \d+\n", Game.Do("show"));
            }
            finally { Scenes.ShowFPS = false; }
        }
    }
}
