/*
 * Drives the game through the host's text commands to check that panels stay usable when the
 * user's data lacks rows they expect. The first test fits one boost, clears its
 * current-modification flag and spends it in battle, then reopens the boost screens with that
 * boost unflagged and unselected. The second removes a skin, a weapon and a body and walks each
 * equipment screen, then repeats the check on a second robot. Both tests also require that no
 * "Exception" text reached the host's output.
 */
using System.Linq;
using PririLix.Core;
using PririLix.Core.Modules;
using PririLix.Host;
using PririLix.UI.Panels.HangarSelectBoosts;
using PririLix.UI.Panels.HangarSelectSkin;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace PririLix.Tests
{
    /// <summary>Issue 16: a locked panel's double tap, and screens and slots whose rows are missing.</summary>
    public class PanelFaultTests
    {
        [Fact]
        public void ABoostWithoutACurrentModificationKeepsItsSlotAndButtonAndTheScreenOpensWithNoBoostSelected()
        {
            // Cast once so the lambdas below can compare it with the int BoostID.
            var wave = (int)Id.Boost.MagneticWave;
            Battle.Start(user =>
            {
                // Fits one unit into slot 2, which BoostSlots[1] reads below, so a single press
                // spends it down to 0.
                Battle.FitBoost(user, 2, wave, 1);
                foreach (var b in user.Boosts.Where(b => b.BoostID == wave)) b.IsCurrentModification = false;
            });
            Game.Do("wait 3.5");
            Game.Do("press ButtonBoostSlot 2");
            var user = SettingsModule.User;
            Assert.Equal(0, user.Robot.Current.BoostSlots[1].Boost.Quantity);
            Game.Do("press ButtonOpenGameMenu");
            Game.Do("press ButtonExit");
            Game.Do("wait 5");

            // Flagging one row again before the equipment panel opens, then clearing the flags on
            // the select-equipment screen, makes the boosts screen reopen with no current wave
            // row.
            user.Boosts.First(b => b.BoostID == wave).IsCurrentModification = true;
            Game.Do("press ButtonOpenPanelEquipment");
            Game.Do("press ButtonOpenPanelSelectBoosts");
            Game.Do("press ButtonOpenSelectEquipment");
            // The &= with the inequality clears the flag only on wave rows and leaves every other
            // boost's flag as it was; every row is deactivated so nothing is selected.
            foreach (var b in user.Boosts) { b.IsActive = false; b.IsCurrentModification &= b.BoostID != wave; }
            Game.Do("press ButtonOpenPanelSelectBoosts");
            Game.Do("press ButtonSelectBoost 1");
            // The slot's button must still hold the wave boost although none of its rows is
            // current.
            Assert.Contains(Object.FindObjectsOfType<ButtonSelectBoost>(), b => b.Boost.BoostID == wave);
            Assert.DoesNotContain("Exception", Game.Output.ToString());
        }

        [Fact]
        public void EquipmentScreensOpenWhenTheRobotHasFewerRowsThanTheScreenHasButtons()
        {
            Game.Boot();
            var user = SettingsModule.User;
            // Drops robot 1's skin 5, weapon 4 and its highest-numbered body, so each screen has a
            // button without a matching row.
            user.Skins.RemoveAll(s => s.RobotID == 1 && s.SkinID == 5);
            user.Weapons.RemoveAll(w => w.WeaponID == 4);
            user.Bodies.RemoveAll(b => b.RobotID == 1 && b.BodyID == user.Bodies.Where(x => x.RobotID == 1).Max(x => x.BodyID));
            Game.Do("press ButtonOpenPanelEquipment");
            // Each pair gives the screen and item suffixes, e.g. ("Weapons", "Weapon") builds
            // ButtonOpenPanelSelectWeapons and ButtonSelectWeapon 2.
            foreach (var (screen, item) in new[] { ("Skin", "Skin"), ("Weapons", "Weapon"), ("Body", "Body") })
            {
                Game.Do("press ButtonOpenPanelSelect" + screen);
                Game.Do("press ButtonSelect" + item + " 2");
                // The second button must still open its purchase window; cancelling it lets the
                // next screen start with no window open.
                Assert.True(Shop.IsOpen("WindowPurchase" + item));
                Game.Do("press ButtonCancelPurchase" + item);
                Game.Do("press ButtonOpenPanelSelectEquipment");
            }
            // The other robot lacks a skin and a weapon slot that the buttons hold: they keep theirs.
            user.Skins.RemoveAll(s => s.RobotID == 2 && s.SkinID == 4);
            // Robots[1] loses weapon slot 4 and is unlocked before the RHINO press in the main
            // menu.
            user.Robots[1].WeaponSlots.RemoveAll(w => w.SlotID == 4);
            user.Robots[1].IsUnlock = true;
            Game.Do("press ButtonOpenPanelMainMenu");
            Game.Do("press RHINO");
            Game.Do("press ButtonOpenPanelEquipment");
            Game.Do("press ButtonOpenPanelSelectSkin");
            Game.Do("press ButtonSelectSkin 2");
            // Assert.Single demands exactly one skin button with a null Skin: the one whose row
            // was removed.
            Assert.Single(Object.FindObjectsOfType<ButtonSelectSkin>(), b => b.Skin == null);
            Game.Do("press ButtonCancelPurchaseSkin");
            Game.Do("press ButtonOpenPanelSelectEquipment");
            Game.Do("press ButtonOpenPanelSelectWeapons");
            // With slot 4 gone, selecting a weapon still has to open the purchase window.
            Game.Do("press ButtonSelectWeapon 2");
            Assert.True(Shop.IsOpen("WindowPurchaseWeapon"));
            Assert.DoesNotContain("Exception", Game.Output.ToString());
        }
    }
}
