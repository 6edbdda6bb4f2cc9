/*
 * Checks the hangar outside the equipment screens (robot, skin and map choice and purchase,
 * options, navigation and the header) and, at the end, calls the UserData and SettingsModule rules
 * behind them directly. Shop gathers the reads that these tests and the equipment tests share: the
 * live profile, the current game state through a message request, whether a named element is
 * shown, the hangar robot's identifier, and a recorder of played sounds. The scene tests boot the
 * game and press elements by name; the rule tests call Fresh.Start and work on SettingsModule.User
 * alone.
 */
using System.Collections.Generic;
using System.Linq;
using PririLix.Core;
using PririLix.Core.Modules;
using PririLix.Core.Modules.Resources;
using PririLix.Data;
using PririLix.Host;
using PririLix.Player.Modules;
using PririLix.UI.Panels.HangarHeader;
using PririLix.UI.Panels.HangarMainMenu;
using PririLix.UI.Panels.HangarSelectGame;
using UnityEngine;
using Xunit;

namespace PririLix.Tests
{
    /// <summary>What the shop tests read besides the panels: the saved profile, open windows, played sounds.</summary>
    static class Shop
    {
        /// <summary>
        /// The profile the panels change in memory; Game.Saved is the stored copy.
        /// </summary>
        public static UserData User { get { return SettingsModule.User; } }

        /// <summary>
        /// The state comes from a request message answered by the main module, not from a field.
        /// </summary>
        public static GameStates State { get { return Messages.Main.GetCurrentGameState.Request(); } }

        /// <summary>
        /// A window counts as open when Commands.Find sees at least one element of that name.
        /// </summary>
        public static bool IsOpen(string window) { return Commands.Find(window).Count > 0; }

        public static IdentifierRobot HangarRobot { get { return Game.Robot.GetComponent<IdentifierRobot>(); } }

        /// <summary>The names of the sound pools played from now on.</summary>
        public static List<string> Sounds()
        {
            var played = new List<string>();
            // Records the pool name of each sound object played; Fresh.Start replaces the message
            // channels in PririLix.Messages, which drops this subscriber before the next test.
            Messages.SoundPool.PlaySound.Subscribe(g => played.Add(g.GetComponent<Sound>().Pool.PoolName));
            return played;
        }
    }

    public class HangarTests
    {
        static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }

        [Fact]
        public void SelectingAnOwnedRobotActivatesSavesAndRespawnsIt()
        {
            Game.Boot();
            // Unlocking the robot in memory makes the press a selection rather than a purchase.
            Shop.User.Robots[1].IsUnlock = true;
            Game.Do("press RHINO");
            Assert.Equal("RHINO", Shop.User.Robot.Current.Name);
            Assert.True(Game.Saved.Robots[1].IsActive);
            Assert.False(Shop.IsOpen("WindowPurchaseRobot"));
            Assert.Equal(2, Shop.HangarRobot.RobotID);
            var buttons = Object.FindObjectsOfType<ButtonSelectRobot>();
            // Each robot button's name color follows its robot's active flag.
            foreach (var b in buttons) Assert.Equal(b.Robot.IsActive ? b.ActiveColor : b.NormalColor, b.RobotName.color);
            Assert.NotEqual(buttons[0].RobotName.color, buttons[1].RobotName.color);
        }

        [Fact]
        public void BuyingARobotTakesSilverOnlyWhenThereIsEnoughAndCancelRestoresThePreviousOne()
        {
            Game.Boot();
            var sounds = Shop.Sounds();
            // RHINO is locked, so the press opens the purchase window showing 5000 and previews
            // the robot in the hangar.
            Game.Do("press RHINO");
            Assert.True(Shop.IsOpen("WindowPurchaseRobot"));
            Assert.Contains("5000", Game.Texts("WindowPurchaseRobot"));
            Assert.Equal(2, Shop.HangarRobot.RobotID);

            Game.Do("press ButtonAcceptPurchaseRobot");
            Assert.Contains("Error of confirmation of the robot's purchase!", Game.Output.ToString());
            // Silver stays at 1000, below the 5000 price.
            Assert.Equal(1000, Shop.User.Silver);
            Assert.False(Shop.User.Robots[1].IsUnlock);

            Game.Do("press ButtonCancelPurchaseRobot");
            Assert.False(Shop.IsOpen("WindowPurchaseRobot"));
            Assert.Equal("RAPTOR", Shop.User.Robot.Current.Name);
            Assert.Equal(1, Shop.HangarRobot.RobotID);

            // 6000 minus the 5000 price leaves the 1000 checked below.
            Shop.User.Silver = 6000;
            Game.Do("press RHINO");
            Game.Do("press ButtonAcceptPurchaseRobot");
            Assert.False(Shop.IsOpen("WindowPurchaseRobot"));
            Assert.Equal(1000, Game.Saved.Silver);
            Assert.True(Game.Saved.Robots[1].IsUnlock);
            Assert.Equal("RHINO", Shop.User.Robot.Current.Name);
            Assert.Contains("Sound_Buy", sounds);
        }

        [Fact]
        public void OptionsSetQualityAndMusicAndEscapeClosesThemThenQuits()
        {
            Game.Boot();
            var music = Object.FindObjectsOfType<SoundPool>().First(p => p.PoolName == "Music_Hangar_Loop").Sounds[0].GetComponent<Sound>();
            Game.Do("press ButtonOpenWindowOptions");
            Assert.True(Shop.IsOpen("WindowOptions"));
            // While the options window is open, pressing the equipment button does not change the
            // state.
            Game.Do("press ButtonOpenPanelEquipment");
            Assert.Equal(GameStates.HangarMainMenu, Shop.State);

            var low = Find<ButtonSelectLowGraphic>();
            var images = new[] { low.Image, Find<ButtonSelectMediumGraphic>().Image, Find<ButtonSelectHighGraphic>().Image };
            var buttons = new[] { "ButtonSelectLowGraphic", "ButtonSelectMediumGraphic", "ButtonSelectHighGraphic" };
            // The order 2, 0, 1 makes each press change the level, and each level is checked in
            // quality settings, in the saved settings and in the highlight.
            foreach (var level in new[] { 2, 0, 1 })
            {
                Game.Do("press " + buttons[level]);
                Assert.Equal(level, QualitySettings.GetQualityLevel());
                Assert.Equal(level, Game.Saved.Settings.QualityLevel);
                // Only the chosen button's image takes the active color; the low button's colors
                // serve as the reference for all three.
                for (var i = 0; i < 3; i++) Assert.Equal(i == level ? low.ActiveColor : low.NormalColor, images[i].color);
            }

            // The music switch turns the volume to 0 and back to 0.5, and 2 s pass before playback
            // is checked.
            Game.Do("press ButtonSwitchMusic");
            Game.Do("wait 2");
            Assert.Equal(0f, Game.Saved.Settings.MusicVolume);
            Assert.False(music.IsPlaying);
            Game.Do("press ButtonSwitchMusic");
            Game.Do("wait 2");
            Assert.Equal(0.5f, Game.Saved.Settings.MusicVolume);
            Assert.True(music.IsPlaying);
            Assert.Equal(0.5f, music.GetVolume(), 1);

            Game.Do("press ButtonCloseWindowOptions");
            Assert.False(Shop.IsOpen("WindowOptions"));
            Game.Do("press ButtonOpenWindowOptions");
            // The first Escape closes the options; only the second one requests quit.
            Game.Do("key escape");
            Assert.False(Shop.IsOpen("WindowOptions"));
            Assert.False(EngineLoop.QuitRequested);
            Game.Do("key escape");
            Assert.True(EngineLoop.QuitRequested);
        }

        [Fact]
        public void PlayEquipmentBackButtonsAndEscapeNavigate()
        {
            Game.Boot();
            // Each step pairs a command with the state expected after it; Escape goes back one
            // level each time.
            var steps = new (string Command, GameStates State)[]
            {
                ("press ButtonOpenPanelSelectGame", GameStates.HangarSelectMap),
                ("press ButtonOpenPanelMainMenu", GameStates.HangarMainMenu),
                ("press ButtonOpenPanelSelectGame", GameStates.HangarSelectMap),
                ("key escape", GameStates.HangarMainMenu),
                ("press ButtonOpenPanelEquipment", GameStates.HangarSelectEquipment),
                ("press ButtonOpenPanelSelectSkin", GameStates.HangarSelectSkin),
                ("press ButtonOpenPanelSelectEquipment", GameStates.HangarSelectEquipment),
                ("press ButtonOpenPanelSelectSkin", GameStates.HangarSelectSkin),
                ("key escape", GameStates.HangarSelectEquipment),
                ("press ButtonOpenPanelMainMenu", GameStates.HangarMainMenu),
                ("press ButtonOpenPanelEquipment", GameStates.HangarSelectEquipment),
                ("key escape", GameStates.HangarMainMenu),
            };
            foreach (var step in steps)
            {
                Game.Do(step.Command);
                // The failure message names the command and the state it actually reached.
                Assert.True(step.State == Shop.State, step.Command + " gave " + Shop.State);
            }
            Assert.False(EngineLoop.QuitRequested);
        }

        static ModuleRobotPainter Painter { get { return Game.Robot.GetComponentInChildren<ModuleRobotPainter>(); } }

        [Fact]
        public void SelectingAnOwnedSkinDressesTheCurrentRobotAndSavesIt()
        {
            Game.Boot();
            Shop.User.Skins.First(s => s.RobotID == 1 && s.SkinID == 2).IsUnlock = true;
            Game.Do("press ButtonOpenPanelEquipment");
            Game.Do("press ButtonOpenPanelSelectSkin");
            Game.Do("press ButtonSelectSkin 2");
            Assert.False(Shop.IsOpen("WindowPurchaseSkin"));
            Assert.Equal(2, Shop.User.Robot.Current.Skin.SkinID);
            Assert.Equal(2, Game.Saved.Robots[0].Skin.SkinID);
            // The painter's texture is named after robot and skin, so skin 2 of robot 1 gives
            // Robot1_Skin2.
            Assert.Equal("Robot1_Skin2", Painter.Material.mainTexture.name);
        }

        [Fact]
        public void BuyingASkinTakesSilverAndCancelRestoresThePreviousSkin()
        {
            Game.Boot();
            var sounds = Shop.Sounds();
            Game.Do("press ButtonOpenPanelEquipment");
            Game.Do("press ButtonOpenPanelSelectSkin");
            // Skin 3 is locked, so it is previewed on the robot while its purchase window shows
            // 1000.
            Game.Do("press ButtonSelectSkin 3");
            Assert.True(Shop.IsOpen("WindowPurchaseSkin"));
            Assert.Contains("1000", Game.Texts("WindowPurchaseSkin"));
            Assert.Equal("Robot1_Skin3", Painter.Material.mainTexture.name);
            Game.Do("press ButtonCancelPurchaseSkin");
            Assert.False(Shop.IsOpen("WindowPurchaseSkin"));
            Assert.Equal(1, Shop.User.Robot.Current.Skin.SkinID);
            Assert.Equal("Robot1_Skin1", Painter.Material.mainTexture.name);

            Game.Do("press ButtonSelectSkin 3");
            // The 1000 silver pays the skin exactly, leaving 0.
            Game.Do("press ButtonAcceptPurchaseSkin");
            Assert.False(Shop.IsOpen("WindowPurchaseSkin"));
            Assert.Equal(0, Game.Saved.Silver);
            Assert.True(Game.Saved.Skins.First(s => s.RobotID == 1 && s.SkinID == 3).IsUnlock);
            Assert.Equal(3, Game.Saved.Robots[0].Skin.SkinID);
            Assert.Contains("Sound_Buy", sounds);
        }

        [Fact]
        public void MapArrowsScoresPurchaseAndFightOnlyOnAnUnlockedMap()
        {
            Game.Boot();
            // Six scores are added; the table shows only the top five in descending order, so 100
            // is left out.
            for (var i = 1; i <= 6; i++) Shop.User.Score.Add(new ScoreRow { Points = i * 100, Waves = i });
            var states = new List<GameStates>();
            // Records the target of every state change, so a fight load can be detected.
            Messages.Main.ChangeGameState.Subscribe((from, to) => states.Add(to));
            Game.Do("press ButtonOpenPanelSelectGame");
            Assert.Same(SettingsModule.Maps.First, SettingsModule.Map);
            Assert.Contains(SettingsModule.Map.Value.Name, Game.Texts("PanelHangarSelectGame"));
            Assert.Equal(new[] { "600", "500", "400", "300", "200" }, Find<ScoreTable>().Points.Select(t => t.text));

            Game.Do("press ButtonSelectMapRightArrow");
            Game.Do("press ButtonSelectMapRightArrow");
            // Two right arrows from the first map reach the last one, which is locked, so the
            // panel offers to buy it and pressing fight stays on map selection.
            Assert.Same(SettingsModule.Maps.Last, SettingsModule.Map);
            var map = SettingsModule.Map.Value;
            Assert.Contains("Buy map|" + map.Price, Game.Texts("PanelHangarSelectGame"));
            Game.Do("press ButtonGoFight");
            Assert.Equal(GameStates.HangarSelectMap, Shop.State);

            // Price plus 1000 leaves exactly 1000 silver after the purchase.
            Shop.User.Silver = map.Price + 1000;
            Game.Do("press ButtonBuyMap");
            Assert.Contains(map.Price.ToString(), Game.Texts("WindowAcceptBuyMap"));
            Game.Do("press ButtonAcceptBuyMap");
            Assert.Equal(1000, Game.Saved.Silver);
            Assert.True(Game.Saved.SourceMaps.First(m => m.SceneID == map.SceneID).IsUnlock);
            Assert.Contains(map.Name, Game.Texts("PanelHangarSelectGame"));
            // No fight has loaded yet; only pressing fight on the now unlocked map starts one.
            Assert.DoesNotContain(GameStates.LoadFight, states);
            Game.Do("press ButtonGoFight");
            Assert.Contains(GameStates.LoadFight, states);
        }

        [Fact]
        public void EveryPanelRefreshRefreshesTheHeader()
        {
            Game.Boot();
            Shop.User.Gold = 7;
            Shop.User.Experience = 2500;
            Game.Do("press ButtonOpenPanelEquipment");
            // The header joins level, gold and silver with "|": 2500 experience gives level 2.
            Assert.Equal("LEVEL 2|7|1000", Game.Texts("PanelHangarHeader"));
            Assert.Equal(0.2f, Find<PanelHangarHeader>().FillerLevel.fillAmount, 3);
        }

        // ---- The rules under the jobs (UserData, SettingsModule)

        [Fact]
        public void RobotPurchaseRequestAcceptAndCancelRules()
        {
            Fresh.Start();
            var user = SettingsModule.User;
            var rhino = user.Robots[1];
            bool? result = null;
            // The request makes RHINO current while it is being purchased, before any silver is
            // taken.
            user.Robot.PurchaseRequest(rhino, r => result = r);
            Assert.True(result);
            Assert.Same(rhino, user.Robot.Current);
            Assert.True(rhino.IsPurchasing);

            user.Robot.PurchaseAccept(r => result = r);
            Assert.False(result);
            Assert.Equal(1000, user.Silver);
            Assert.False(rhino.IsUnlock);

            // Cancelling puts RAPTOR back as current and clears the purchasing flag.
            user.Robot.PurchaseCancel(r => result = r);
            Assert.True(result);
            Assert.Same(user.Robots[0], user.Robot.Current);
            Assert.False(rhino.IsPurchasing);

            user.Silver = 5000;
            // A null callback is accepted, and 5000 silver pays exactly, leaving 0.
            user.Robot.PurchaseRequest(rhino, null);
            user.Robot.PurchaseAccept(r => result = r);
            Assert.True(result);
            Assert.Equal(0, user.Silver);
            Assert.True(rhino.IsUnlock);
            Assert.False(rhino.IsPurchasing);
        }

        [Fact]
        public void SkinsAreChosenPerRobot()
        {
            Fresh.Start();
            var user = SettingsModule.User;
            user.Silver = 10000;
            var raptorSkin3 = user.Skins.First(s => s.RobotID == 1 && s.SkinID == 3);
            // RAPTOR's bought skin must stay its skin after RHINO is selected and a skin purchase
            // for RHINO is cancelled, which leaves RHINO on skin 1.
            user.Skin.PurchaseRequest(raptorSkin3, null);
            user.Skin.PurchaseAccept(null);
            user.Robot.PurchaseRequest(user.Robots[1], null);
            user.Skin.PurchaseRequest(user.Skins.First(s => s.RobotID == 2 && s.SkinID == 2), null);
            user.Skin.PurchaseCancel(null);

            Assert.Equal((2, 1), (user.Robot.Current.Skin.RobotID, user.Robot.Current.Skin.SkinID));
            Assert.Same(raptorSkin3, user.Robots[0].Skin);
            Assert.True(raptorSkin3.IsActive);
        }

        [Fact]
        public void SetNewLevelFollowsTheThresholdsAndBonusGoldIsThatOfTheLevel()
        {
            Fresh.Start();
            var user = SettingsModule.User;
            // One below the 2000 threshold stays at level 1; 2000 reaches level 2, and a second
            // call with no change returns false.
            user.Experience = 1999;
            Assert.False(SettingsModule.SetNewLevel());
            Assert.Equal(1, user.Level);
            user.Experience = 2000;
            Assert.True(SettingsModule.SetNewLevel());
            Assert.Equal(2, user.Level);
            Assert.False(SettingsModule.SetNewLevel());
            // 13000 experience jumps from level 2 to 5 in one call.
            user.Experience = 13000;
            Assert.True(SettingsModule.SetNewLevel());
            Assert.Equal(5, user.Level);
            // The largest experience reaches the last level, and no level lies beyond it.
            user.Experience = int.MaxValue;
            Assert.True(SettingsModule.SetNewLevel());
            Assert.Equal(SettingsModule.Levels.Count, user.Level);
            Assert.False(SettingsModule.SetNewLevel());

            // Bonus gold depends on the level: 0 at level 1, 10 at level 2 and 55 at level 20.
            Assert.Equal(0, SettingsModule.GetBonusGold(1));
            Assert.Equal(10, SettingsModule.GetBonusGold(2));
            Assert.Equal(55, SettingsModule.GetBonusGold(20));
        }
    }
}
