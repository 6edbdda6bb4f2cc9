/*
 * Drives the hangar's equipment screens from end to end and checks body, weapon, boost and slot
 * selection, purchase, upgrade and back navigation against the live profile, the saved profile and
 * the panels' labels. The scene tests boot the whole game with Game.Boot, press named elements
 * through Game.Do, then read results through Shop, Game.Saved and Find. The tests after the
 * separator skip the scenes: they call Fresh.Start and work on the UserData rules directly. Every
 * test starts fresh, so gold, silver and unlock flags come from the default profile, which these
 * tests expect to hold 0 gold and 1000 silver.
 */
using System.Globalization;
using System.Linq;
using PririLix.Core;
using PririLix.Core.Modules;
using PririLix.Core.Modules.Resources;
using PririLix.Host;
using PririLix.UI.Panels.HangarSelectBody;
using PririLix.UI.Panels.HangarSelectBoosts;
using PririLix.UI.Panels.HangarSelectWeapons;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace PririLix.Tests
{
    public class EquipmentTests
    {
        /// <summary>
        /// Returns the first loaded object of type T, so it relies on each panel type being loaded
        /// once while the screen under test is open; it yields null when none is loaded.
        /// </summary>
        static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }

        /// <summary>
        /// Every equipment screen is reached in two presses: first the equipment panel, then the
        /// button that opens the given screen.
        /// </summary>
        static void Open(string screen)
        {
            Game.Do("press ButtonOpenPanelEquipment");
            Game.Do("press " + screen);
        }

        /// <summary>
        /// The invariant culture gives expected texts a dot as decimal separator whatever the
        /// machine's culture, so the panels must print values the same way for the equality checks
        /// to hold.
        /// </summary>
        static string Text(float value) { return value.ToString(CultureInfo.InvariantCulture); }

        /// <summary>
        /// Only bodies of robot 1 are searched, so the body tests are tied to the first robot;
        /// modification 1 is the base row, and First throws when no row matches.
        /// </summary>
        static Data.BodyRow Body(int id, int modification = 1)
        {
            return Shop.User.Bodies.First(b => b.RobotID == 1 && b.BodyID == id && b.ModificationLevel == modification);
        }

        /// <summary>
        /// Unlike Body, weapon rows are not filtered by robot.
        /// </summary>
        static Data.WeaponRow Weapon(int id, int modification = 1)
        {
            return Shop.User.Weapons.First(w => w.WeaponID == id && w.ModificationLevel == modification);
        }

        static Data.BoostRow Boost(int id, int modification = 1)
        {
            return Shop.User.Boosts.First(b => b.BoostID == id && b.ModificationLevel == modification);
        }

        [Fact]
        public void SelectingAnOwnedBodyFitsItRespawnsTheRobotAndShowsItsValues()
        {
            Game.Boot();
            // Unlocking the row in memory before opening the panel makes the press a plain
            // selection rather than a purchase, which is why no purchase window is expected.
            var body = Body(2);
            body.IsUnlock = true;
            Open("ButtonOpenPanelSelectBody");
            Game.Do("press ButtonSelectBody 2");
            Assert.False(Shop.IsOpen("WindowPurchaseBody"));
            Assert.Same(body, Shop.User.Robot.Current.Body);
            // Game.Saved reads the profile back from PlayerPrefs, so this checks that the choice
            // was stored and not only changed in memory.
            Assert.Equal(2, Game.Saved.Robots[0].Body.BodyID);
            // HangarRobot reads IdentifierRobot from the object tagged Player, so this checks that
            // the respawned hangar robot carries the new body.
            Assert.Equal(2, Shop.HangarRobot.BodyID);
            Assert.Equal(Text(body.Speed), Find<IndicatorSpeed>().ValueLabel.text);
            Assert.Equal(Text(body.Armor), Find<IndicatorArmor>().ValueLabel.text);
            Assert.Equal(Text(body.DamageMultiplier), Find<IndicatorDamageMultiplier>().ValueLabel.text);
        }

        [Fact]
        public void BuyingABodyTakesGoldOnlyWhenThereIsEnoughAndCancelRefitsThePreviousOne()
        {
            Game.Boot();
            var sounds = Shop.Sounds();
            var body = Body(2);
            Open("ButtonOpenPanelSelectBody");
            // Body 2 is still locked here, so the press opens the purchase window and also fits
            // the body on the hangar robot as a preview, as the BodyID check shows.
            Game.Do("press ButtonSelectBody 2");
            Assert.True(Shop.IsOpen("WindowPurchaseBody"));
            Assert.Equal(Text(body.Price), Find<WindowPurchaseBody>().Price.text);
            Assert.Equal(2, Shop.HangarRobot.BodyID);

            // With 0 gold the accept fails: the error reaches Game.Output through Debug.Output,
            // and neither the unlock flag nor the gold changes.
            Game.Do("press ButtonAcceptPurchaseBody");
            Assert.Contains("Error of confirmation of purchase a body", Game.Output.ToString());
            Assert.False(body.IsUnlock);
            Assert.Equal(0, Shop.User.Gold);

            // Cancelling puts back the body that was fitted before the preview, both in the
            // profile and on the respawned hangar robot.
            Game.Do("press ButtonCancelPurchaseBody");
            Assert.False(Shop.IsOpen("WindowPurchaseBody"));
            Assert.Same(Body(1), Shop.User.Robot.Current.Body);
            Assert.Equal(1, Shop.HangarRobot.BodyID);

            // Exactly the price is expected to be enough, leaving 0 gold in the saved profile.
            Shop.User.Gold = body.Price;
            Game.Do("press ButtonSelectBody 2");
            Game.Do("press ButtonAcceptPurchaseBody");
            Assert.False(Shop.IsOpen("WindowPurchaseBody"));
            Assert.Equal(0, Game.Saved.Gold);
            Assert.True(Game.Saved.Robots[0].Body.IsUnlock);
            Assert.Same(body, Shop.User.Robot.Current.Body);
            // The list fills through the PlaySound subscription that Shop.Sounds made at the start
            // of the test.
            Assert.Contains("Sound_Buy", sounds);
        }

        [Fact]
        public void UpgradingABodyStepsThroughItsModificationsToTheTop()
        {
            Game.Boot();
            var sounds = Shop.Sounds();
            // 1000 gold is assumed to cover every body modification; if the total cost were
            // higher, an accept would fail and the gold and level checks would fail with it.
            Shop.User.Gold = 1000;
            Open("ButtonOpenPanelSelectBody");
            var level = 1;
            // The loop runs while the upgrade button is shown and stops at level 10 in case the
            // button never hides; level holds the current modification and starts at 1.
            while (Shop.IsOpen("ButtonRequestUpgradeBody") && level < 10)
            {
                var next = Body(1, level + 1);
                // Before the request, the label already shows the price of the next modification,
                // not of the current one.
                Assert.Equal(Text(next.Price), Find<LabelUpgradeBodyPrice>().Price.text);
                Game.Do("press ButtonRequestUpgradeBody");
                Assert.Equal(Text(next.Price), Find<WindowUpgradeBody>().Price.text);
                var gold = Shop.User.Gold;
                Game.Do("press ButtonAcceptUpgradeBody");
                Assert.False(Shop.IsOpen("WindowUpgradeBody"));
                Assert.Same(next, Shop.User.Robot.Current.Body);
                // Each step costs exactly the next row's price: with 1000 gold and a price of 200,
                // 800 must be saved.
                Assert.Equal(gold - next.Price, Game.Saved.Gold);
                // The prefix increment runs before the comparison, so the saved level must equal
                // the level just reached.
                Assert.Equal(++level, Game.Saved.Robots[0].Body.ModificationLevel);
                // Only one modification of body 1 may be current at a time.
                Assert.Single(Shop.User.Robot.Bodies, b => b.BodyID == 1 && b.IsCurrentModification);
            }
            // Level above 2 proves that at least two upgrades went through, so the loop really
            // ran.
            Assert.True(level > 2);
            // At the top there is no next modification, so the price label is no longer shown.
            Assert.False(Shop.User.Body.IsNext);
            Assert.False(Shop.IsOpen("LabelUpgradeBodyPrice"));
            Assert.Contains("Sound_Buy", sounds);
        }

        [Fact]
        public void SelectingAWeaponShowsItsNameDescriptionAndValues()
        {
            Game.Boot();
            var shotgun = Weapon(2);
            shotgun.IsUnlock = true;
            Open("ButtonOpenPanelSelectWeapons");
            Game.Do("press ButtonSelectWeapon 2");
            Assert.Same(shotgun, Shop.User.Weapon.Current);
            // The label joins the upper-case weapon name, a dot and a space, and then the row's
            // description.
            Assert.Equal("SHOTGUN. " + shotgun.Description, Find<WeaponNameDescription>().NameDescription.text);
            Assert.Equal(Text(shotgun.Rate), Find<IndicatorRate>().ValueLabel.text);
            Assert.Equal(Text(shotgun.Ammo), Find<IndicatorAmmo>().ValueLabel.text);
            Assert.Equal(Text(shotgun.Damage), Find<IndicatorDamage>().ValueLabel.text);
            Assert.Equal(Text(shotgun.ReloadTime), Find<IndicatorReloadWeapon>().ValueLabel.text);
        }

        [Fact]
        public void BuyingAndUpgradingAWeaponTakeGold()
        {
            Game.Boot();
            var sounds = Shop.Sounds();
            var shotgun = Weapon(2);
            var next = Weapon(2, 2);
            Open("ButtonOpenPanelSelectWeapons");
            Game.Do("press ButtonSelectWeapon 2");
            Assert.Equal(Text(shotgun.Price), Find<WindowPurchaseWeapon>().Price.text);
            Game.Do("press ButtonAcceptPurchaseWeapon");
            Assert.Contains("Error of confirmation weapon purchase!", Game.Output.ToString());
            Assert.False(shotgun.IsUnlock);
            Game.Do("press ButtonCancelPurchaseWeapon");
            Assert.False(Shop.IsOpen("WindowPurchaseWeapon"));
            Assert.Same(Weapon(1), Shop.User.Weapon.Current);

            // Gold covers the purchase and one upgrade exactly: next.Price is left after buying
            // and 0 after upgrading.
            Shop.User.Gold = shotgun.Price + next.Price;
            Game.Do("press ButtonSelectWeapon 2");
            Game.Do("press ButtonAcceptPurchaseWeapon");
            Assert.False(Shop.IsOpen("WindowPurchaseWeapon"));
            Assert.True(shotgun.IsUnlock);
            Assert.Equal(next.Price, Game.Saved.Gold);

            Game.Do("press ButtonRequestUpgradeWeapon");
            Assert.Equal(Text(next.Price), Find<WindowUpgradeWeapon>().Price.text);
            Game.Do("press ButtonAcceptUpgradeWeapon");
            Assert.False(Shop.IsOpen("WindowUpgradeWeapon"));
            Assert.Same(next, Shop.User.Weapon.Current);
            // Upgrading moves the current-modification flag from level 1 to level 2 of the same
            // weapon.
            Assert.True(next.IsCurrentModification && !shotgun.IsCurrentModification);
            Assert.Equal(0, Game.Saved.Gold);
            // Exactly two buy sounds are expected, one per paid step, so the failed accept at the
            // start must not play one.
            Assert.Equal(2, sounds.Count(s => s == "Sound_Buy"));
        }

        [Fact]
        public void DraggingAWeaponOntoASlotFitsItAndTheRobotDoesNotTurnMeanwhile()
        {
            Game.Boot();
            var sounds = Shop.Sounds();
            var shotgun = Weapon(2);
            shotgun.IsUnlock = true;
            Open("ButtonOpenPanelSelectWeapons");
            // Index 0 is the first weapon slot; index 1 of the weapon buttons is the one the final
            // checks expect to be the shotgun.
            var slot = Commands.Find("ButtonSelectWeaponSlot")[0];
            // Pressing on the weapon button and moving onto the slot leaves a drag in progress
            // with the pointer still down.
            PointerSimulator.Down(Commands.Find("ButtonSelectWeapon")[1]);
            PointerSimulator.Move(PointerSimulator.ScreenPoint(slot), slot);
            // The swipe is sent while the drag holds the pointer, and the robot's heading must
            // stay the same to one decimal place.
            var heading = Game.Robot.transform.eulerAngles.y;
            Game.Do("swipe 300 0");
            Assert.Equal(heading, Game.Robot.transform.eulerAngles.y, 1);
            PointerSimulator.Up(slot);
            // Releasing on the slot drops the weapon, then 0.2 s of engine time lets the frames
            // pass before the checks.
            EngineLoop.Run(0.2f);

            Assert.Same(shotgun, Shop.User.Robot.Current.WeaponSlots[0].Weapon);
            Assert.Equal(2, Game.Saved.Robots[0].WeaponSlots[0].Weapon.WeaponID);
            Assert.Contains("Sound_Weapon_Boost_Insert", sounds);
            // Slot index 0 in the profile matches the Head/Slot1 child of the robot, which must
            // now carry weapon 2.
            Assert.Equal(2, Game.Robot.transform.Find("Head/Slot1").GetComponentInChildren<IdentifierWeapon>().WeaponID);
        }

        [Fact]
        public void BuyingAWeaponSlotTakesItsPriceInGold()
        {
            Game.Boot();
            Open("ButtonOpenPanelSelectWeapons");
            Game.Do("press ButtonSelectWeaponSlot 2");
            // The slot price is checked as a fixed text, not read from a row.
            Assert.Equal("5", Find<WindowPurchaseWeaponSlot>().Price.text);
            Game.Do("press ButtonAcceptPurchaseWeaponSlot");
            Assert.Contains("Error of confirmation weapon slot purchase!", Game.Output.ToString());
            Assert.False(Shop.User.Robot.Current.WeaponSlots[1].IsUnlock);
            Shop.User.Gold = 5;
            // The window stays open after the failed accept, so accepting again works without
            // pressing the slot once more.
            Game.Do("press ButtonAcceptPurchaseWeaponSlot");
            Assert.False(Shop.IsOpen("WindowPurchaseWeaponSlot"));
            Assert.True(Game.Saved.Robots[0].WeaponSlots[1].IsUnlock);
            Assert.Equal(0, Game.Saved.Gold);
        }

        [Fact]
        public void BuyingAndUpgradingABoostShowItsValuesAndCarryTheStock()
        {
            Game.Boot();
            var wave = Boost(2);
            var next = Boost(2, 2);
            // Gold covers the purchase and one upgrade exactly, so 0 is left at the end.
            Shop.User.Gold = wave.Price + next.Price;
            Open("ButtonOpenPanelSelectBoosts");
            Game.Do("press ButtonSelectBoost 2");
            Assert.Equal(Text(wave.Price), Find<WindowPurchaseBoost>().Price.text);
            Game.Do("press ButtonAcceptPurchaseBoost");
            Assert.False(Shop.IsOpen("WindowPurchaseBoost"));
            Assert.True(wave.IsUnlock);
            // Buying the boost also gives it its first unit.
            Assert.Equal(1, wave.Quantity);
            Assert.Equal("MAGNETIC WAVE. " + wave.Description, Find<BoostNameDescription>().NameDescription.text);
            // Game.Texts joins every text of the bar with "|", so each bar must start with its
            // label and its value; what follows is not checked.
            Assert.StartsWith("Range|" + Text(wave.Value1) + "|", Game.Texts("IndicatorBar1"));
            Assert.StartsWith("Freeze|" + Text(wave.Value2) + "|", Game.Texts("IndicatorBar2"));
            Assert.StartsWith("Reload|" + Text(wave.Value3) + "|", Game.Texts("IndicatorBar3"));
            // The magnetic wave shows three values, so the fourth bar is hidden.
            Assert.False(Shop.IsOpen("IndicatorBar4"));

            Game.Do("press ButtonRequestUpgradeBoost");
            Assert.Equal(Text(next.Price), Find<WindowUpgradeBoost>().Price.text);
            Game.Do("press ButtonAcceptUpgradeBoost");
            Assert.False(Shop.IsOpen("WindowUpgradeBoost"));
            Assert.Same(next, Shop.User.Boost.Current);
            // The unit bought earlier carries over to the saved row of modification 2.
            Assert.Equal(1, Game.Saved.Boosts.First(b => b.BoostID == 2 && b.ModificationLevel == 2).Quantity);
            Assert.Equal(0, Game.Saved.Gold);
            Assert.StartsWith("Range|" + Text(next.Value1) + "|", Game.Texts("IndicatorBar1"));
        }

        [Fact]
        public void AddingBoostUnitsCostsUnitPriceTimesTheChosenQuantity()
        {
            Game.Boot();
            var sounds = Shop.Sounds();
            var wave = Boost(2);
            wave.IsUnlock = true;
            Open("ButtonOpenPanelSelectBoosts");
            Game.Do("press ButtonSelectBoost 2");
            // Each pair is a command and the quantity the window should then show: request starts
            // at 1, plus gives 2 and 3, minus gives 2, the slider sets 5, cancel closes the
            // window, and reopening starts again at 1 rather than 5.
            foreach (var (command, quantity) in new[] { ("press ButtonRequestAddBoost", 1), ("press ButtonAddBoostPlus", 2), ("press ButtonAddBoostPlus", 3),
                         ("press ButtonAddBoostMinus", 2), ("slide SliderAddBoost 5", 5), ("press ButtonCancelAddBoost", 5), ("press ButtonRequestAddBoost", 1), ("press ButtonAddBoostPlus", 2) })
            {
                Game.Do(command);
                // Cancel rows only check that the window closed; their quantity is not used.
                if (command.Contains("Cancel")) { Assert.False(Shop.IsOpen("WindowAddBoost")); continue; }
                var window = Find<WindowAddBoost>();
                Assert.Equal("Buy " + quantity + " boost?", window.Label.text);
                // The price is quantity times unit price, so 5 units must show 5 * UnitPrice.
                Assert.Equal(Text(quantity * wave.UnitPrice), window.Price.text);
            }
            Game.Do("press ButtonAcceptAddBoost");
            Assert.False(Shop.IsOpen("WindowAddBoost"));
            // Boost units are paid in silver: 1000 minus two units' price.
            Assert.Equal(1000 - 2 * wave.UnitPrice, Game.Saved.Silver);
            // The test expects 2 units in all, so the row unlocked in memory held none before.
            Assert.Equal(2, Game.Saved.Boosts.First(b => b.BoostID == 2 && b.IsCurrentModification).Quantity);
            Assert.Contains("Sound_Buy", sounds);
        }

        [Fact]
        public void BuyingABoostSlotAndDraggingBoostsIntoItOneSlotPerBoost()
        {
            Game.Boot();
            var sounds = Shop.Sounds();
            var wave = Boost(2);
            wave.IsUnlock = true;
            // 7 gold is exactly the slot price shown next, so 0 gold is left after buying.
            Shop.User.Gold = 7;
            Open("ButtonOpenPanelSelectBoosts");
            Game.Do("press ButtonSelectBoostSlot 2");
            Assert.Equal("7", Find<WindowPurchaseBoostSlot>().Price.text);
            Game.Do("press ButtonAcceptPurchaseBoostSlot");
            Assert.False(Shop.IsOpen("WindowPurchaseBoostSlot"));
            Assert.Equal(0, Game.Saved.Gold);
            var slot2 = Shop.User.Robot.Current.BoostSlots[1];
            Assert.True(slot2.IsUnlock);

            // Boost 1 is expected to stay out of slot 2, which keeps its row with BoostID 0, in
            // line with one slot per boost.
            Game.Do("drag ButtonSelectBoost 1 to ButtonSelectBoostSlot 2");
            Assert.Equal(0, slot2.Boost.BoostID);
            Game.Do("drag ButtonSelectBoost 2 to ButtonSelectBoostSlot 2");
            Assert.Same(wave, slot2.Boost);
            Assert.Equal(2, Game.Saved.Robots[0].BoostSlots[1].Boost.BoostID);
            Assert.Contains("Sound_Weapon_Boost_Insert", sounds);
        }

        [Fact]
        public void EachEquipmentScreenGoesBackByItsButtonAndByEscape()
        {
            Game.Boot();
            Game.Do("press ButtonOpenPanelEquipment");
            // Each pair is a screen and its back button; on the boosts screen the back button is
            // named ButtonOpenSelectEquipment.
            foreach (var (screen, back) in new[] { ("ButtonOpenPanelSelectBody", "ButtonOpenPanelSelectEquipment"),
                         ("ButtonOpenPanelSelectWeapons", "ButtonOpenPanelSelectEquipment"), ("ButtonOpenPanelSelectBoosts", "ButtonOpenSelectEquipment") })
            {
                // Each screen is opened twice and left once by its button and once by Escape.
                foreach (var leave in new[] { "press " + back, "key escape" })
                {
                    Game.Do("press " + screen);
                    // This proves the press really left the equipment state, so the check after
                    // leaving means something.
                    Assert.NotEqual(GameStates.HangarSelectEquipment, Shop.State);
                    Game.Do(leave);
                    Assert.Equal(GameStates.HangarSelectEquipment, Shop.State);
                }
            }
        }

        // ---- The rules under the jobs (UserData)

        [Fact]
        public void PurchaseAcceptPaysOnlyWithEnoughGold()
        {
            // Without Game.Boot no scene exists, so these tests exercise the UserData rules alone.
            Fresh.Start();
            var user = SettingsModule.User;
            var body = Body(2);
            // A nullable result tells an unset value apart, so an assertion fails if the callback
            // never ran.
            bool? result = null;
            // The request succeeds even with no gold; it only marks the body as being purchased.
            user.Body.PurchaseRequest(body, r => result = r);
            Assert.True(result);
            Assert.True(body.IsPurchasing);
            user.Body.PurchaseAccept(r => result = r);
            Assert.False(result);
            Assert.Equal(0, user.Gold);
            Assert.False(body.IsUnlock);

            // Price plus 3 is paid with the price, leaving 3.
            user.Gold = body.Price + 3;
            user.Body.PurchaseAccept(r => result = r);
            Assert.True(result);
            Assert.Equal(3, user.Gold);
            Assert.True(body.IsUnlock);
            Assert.False(body.IsPurchasing);
            Assert.Same(body, user.Robot.Current.Body);
        }

        [Fact]
        public void UpgradeMakesTheNextModificationCurrentUntilTheTop()
        {
            Fresh.Start();
            var user = SettingsModule.User;
            bool? result = null;
            // With 0 gold the first upgrade fails, and the base weapon stays current.
            user.Weapon.UpgradeAccept(r => result = r);
            Assert.False(result);
            Assert.Same(Weapon(1), user.Weapon.Current);

            // 10000 gold is assumed to cover every weapon modification, so the loop only ends at
            // the top.
            user.Gold = 10000;
            while (user.Weapon.IsNext)
            {
                var next = user.Weapon.Next;
                var gold = user.Gold;
                user.Weapon.UpgradeAccept(r => result = r);
                Assert.True(result);
                Assert.Same(next, user.Weapon.Current);
                Assert.Equal(gold - next.Price, user.Gold);
                Assert.Single(user.Weapons, w => w.WeaponID == 1 && w.IsCurrentModification);
            }
            var top = user.Gold;
            // At the top the accept fails and takes no gold.
            user.Weapon.UpgradeAccept(r => result = r);
            Assert.False(result);
            Assert.Equal(top, user.Gold);
            // More than two levels were reached, so the loop ran at least twice.
            Assert.True(user.Weapon.Current.ModificationLevel > 2);
        }

        [Fact]
        public void AWeaponMaySitInSeveralSlotsButABoostInOneSlotPerRobot()
        {
            Fresh.Start();
            var user = SettingsModule.User;
            var weapons = user.Robot.Current.WeaponSlots;
            // The second slot is unlocked in memory, so no purchase is needed to fill it.
            weapons[1].IsUnlock = true;
            user.Weapon.Activate(Weapon(2));
            // SetWeaponToSlot places the weapon made current by Activate; a null callback is
            // accepted.
            user.WeaponSlot.SetWeaponToSlot(weapons[0], null);
            user.WeaponSlot.SetWeaponToSlot(weapons[1], null);
            Assert.Same(Weapon(2), weapons[0].Weapon);
            Assert.Same(Weapon(2), weapons[1].Weapon);
            // Setting a slot also saves the profile.
            Assert.Equal(2, Game.Saved.Robots[0].WeaponSlots[1].Weapon.WeaponID);

            var boosts = user.Robot.Current.BoostSlots;
            boosts[1].IsUnlock = true;
            boosts[2].IsUnlock = true;
            // Before boost 2 is made current, filling a slot leaves the row with BoostID 0.
            user.BoostSlot.SetBoostToSlot(boosts[1], null);
            Assert.Equal(0, boosts[1].Boost.BoostID);
            user.Boost.Activate(Boost(2));
            user.BoostSlot.SetBoostToSlot(boosts[1], null);
            // Boost 2 already sits in the second slot, so the third slot is expected to stay at
            // BoostID 0.
            user.BoostSlot.SetBoostToSlot(boosts[2], null);
            Assert.Same(Boost(2), boosts[1].Boost);
            Assert.Equal(0, boosts[2].Boost.BoostID);
        }

        [Fact]
        public void AddAcceptCostsUnitPriceTimesQuantityInSilver()
        {
            Fresh.Start();
            var user = SettingsModule.User;
            var wave = Boost(2);
            user.Boost.Activate(wave);
            bool? result = null;
            // Three units cost 3 * UnitPrice out of 1000 silver, and quantity 3 shows the boost
            // held no units before.
            user.Boost.AddAccept(3, r => result = r);
            Assert.True(result);
            Assert.Equal(1000 - 3 * wave.UnitPrice, user.Silver);
            Assert.Equal(3, wave.Quantity);

            // One silver short of two units: the accept fails and changes neither silver nor
            // quantity.
            user.Silver = 2 * wave.UnitPrice - 1;
            user.Boost.AddAccept(2, r => result = r);
            Assert.False(result);
            Assert.Equal(2 * wave.UnitPrice - 1, user.Silver);
            Assert.Equal(3, wave.Quantity);
        }
    }
}
