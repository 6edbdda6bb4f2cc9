// The host's part of a scene file: the 13 panels of the UI root and their elements, one of each
// element type a panel's code looks up and one button per data row where a panel binds buttons to
// rows. Elements (and the windows, with their buttons inside) are active in the scene, so their Awake
// subscribes before the panel's Start sends its initialize message; each window hides itself then.
// Text, Image and sprite references are left to Wiring (a child named after the field).
using System.Collections.Generic;
using System.Linq;
using PririLix.Core.Modules;
using UnityEngine;
using UnityEngine.UI;
using BackgroundUi = PririLix.UI.Panels.Background;
using BodyUi = PririLix.UI.Panels.HangarSelectBody;
using BoostsUi = PririLix.UI.Panels.HangarSelectBoosts;
using EquipmentUi = PririLix.UI.Panels.HangarSelectEquipment;
using FaderUi = PririLix.UI.Panels.Fader;
using FightUi = PririLix.UI.Panels.Fight;
using GameUi = PririLix.UI.Panels.HangarSelectGame;
using GirlUi = PririLix.UI.Panels.Girl;
using HeaderUi = PririLix.UI.Panels.HangarHeader;
using LoaderUi = PririLix.UI.Panels.Loader;
using MenuUi = PririLix.UI.Panels.HangarMainMenu;
using SkinUi = PririLix.UI.Panels.HangarSelectSkin;
using WeaponsUi = PririLix.UI.Panels.HangarSelectWeapons;

namespace PririLix.Host
{
    public static partial class UiBuilder
    {
        /// <summary>The first robot's rows: the hangar panels bind one button per row of the current robot, and every robot has as many.</summary>
        static int FirstRobot { get { return DataModule.Robots[0].RobotID; } }

        static void BuildPanels(Transform root)
        {
            // Only the backdrop is shown at start (its Awake must follow the state from the first
            // change); UIRootModule turns every other panel on when its state comes.
            var background = Panel(root, typeof(BackgroundUi.PanelBackground), true, typeof(Image));
            // ModuleControlHangarMode1 turns the hangar robot only for touches whose topmost UI
            // object is "Vinette": the full-screen vignette over the hangar view.
            Node(background, "Vinette", Resolution / 2f, Resolution, typeof(Image));

            MainMenu(Panel(root, typeof(MenuUi.PanelHangarMainMenu), false));
            SelectEquipment(Panel(root, typeof(EquipmentUi.PanelHangarSelectEquipment), false));
            SelectBody(Panel(root, typeof(BodyUi.PanelHangarSelectBody), false));
            SelectWeapons(Panel(root, typeof(WeaponsUi.PanelHangarSelectWeapons), false));
            SelectBoosts(Panel(root, typeof(BoostsUi.PanelHangarSelectBoosts), false));
            SelectSkin(Panel(root, typeof(SkinUi.PanelHangarSelectSkin), false));
            SelectGame(Panel(root, typeof(GameUi.PanelHangarSelectGame), false));
            FightHud(Panel(root, typeof(FightUi.PanelFight), false));
            Panel(root, typeof(HeaderUi.PanelHangarHeader), false);
            // The girl is tapped away: a Button on the panel itself.
            Panel(root, typeof(GirlUi.PanelGirl), false, typeof(Image), typeof(Button));
            Panel(root, typeof(LoaderUi.PanelLoader), false, typeof(Image));
            Panel(root, typeof(FaderUi.PanelFader), false, typeof(Image)).GetComponent<Image>().color = Color.black;
        }

        static void MainMenu(Transform panel)
        {
            Row<MenuUi.ButtonSelectRobot>(panel, DataModule.Robots.Select(r => Suffix(r.Name)), 0, 1);
            Elements(panel, 0, 7, typeof(MenuUi.ButtonOpenPanelEquipment), typeof(MenuUi.ButtonOpenWindowOptions));
            Elements(panel, 6, 7, typeof(MenuUi.ButtonOpenPanelSelectGame));

            var options = Window(panel, typeof(MenuUi.WindowOptions));
            Elements(options, 1.5f, 3, typeof(MenuUi.ButtonSelectLowGraphic), typeof(MenuUi.ButtonSelectMediumGraphic),
                typeof(MenuUi.ButtonSelectHighGraphic), typeof(MenuUi.ButtonSwitchMusic));
            Elements(options, 3, 5, typeof(MenuUi.ButtonCloseWindowOptions));

            Elements(Window(panel, typeof(MenuUi.WindowPurchaseRobot)), 2, 5,
                typeof(MenuUi.ButtonAcceptPurchaseRobot), typeof(MenuUi.ButtonCancelPurchaseRobot));
        }

        static void SelectEquipment(Transform panel)
        {
            Elements(panel, 0, 2, typeof(EquipmentUi.ButtonOpenPanelSelectBody), typeof(EquipmentUi.ButtonOpenPanelSelectWeapons),
                typeof(EquipmentUi.ButtonOpenPanelSelectBoosts), typeof(EquipmentUi.ButtonOpenPanelSelectSkin));
            Elements(panel, 0, 7, typeof(EquipmentUi.ButtonOpenPanelMainMenu));
        }

        static void SelectBody(Transform panel)
        {
            var bodies = DataModule.Bodies.Where(b => b.RobotID == FirstRobot && b.IsCurrentModification).ToList();
            Row<BodyUi.ButtonSelectBody>(panel, bodies.Select(b => Suffix(b.Name)), 0, 1);
            Bar<BodyUi.IndicatorSpeed>(panel, "Speed", 0, 3);
            Bar<BodyUi.IndicatorArmor>(panel, "Armor", 0, 4);
            Bar<BodyUi.IndicatorDamageMultiplier>(panel, "DamageMultiplier", 0, 5);
            Elements(panel, 3, 6, typeof(BodyUi.LabelUpgradeBodyPrice), typeof(BodyUi.ButtonRequestUpgradeBody));
            Elements(panel, 0, 7, typeof(BodyUi.ButtonOpenPanelSelectEquipment));

            Elements(Window(panel, typeof(BodyUi.WindowPurchaseBody)), 2, 5, typeof(BodyUi.ButtonAcceptPurchaseBody), typeof(BodyUi.ButtonCancelPurchaseBody));
            Elements(Window(panel, typeof(BodyUi.WindowUpgradeBody)), 2, 5, typeof(BodyUi.ButtonAcceptUpgradeBody), typeof(BodyUi.ButtonCancelUpgradeBody));
        }

        static void SelectWeapons(Transform panel)
        {
            var weapons = DataModule.Weapons.Where(w => w.IsCurrentModification).ToList();
            Row<WeaponsUi.ButtonSelectWeapon>(panel, weapons.Select(w => Suffix(w.Name)), 0, 1);
            Row<WeaponsUi.ButtonSelectWeaponSlot>(panel, Numbers(DataModule.WeaponSlots.Count), 0, 2, (b, i) => b.ButtonID = i + 1);
            Elements(panel, 0, 3, typeof(WeaponsUi.WeaponNameDescription));
            Bar<WeaponsUi.IndicatorRate>(panel, "Rate", 0, 4);
            Bar<WeaponsUi.IndicatorAmmo>(panel, "Ammo", 3, 4);
            Bar<WeaponsUi.IndicatorDamage>(panel, "Damage", 0, 5);
            Bar<WeaponsUi.IndicatorReloadWeapon>(panel, "Reload", 3, 5);
            Bar<WeaponsUi.IndicatorScatter>(panel, "Scatter", 0, 6);
            Elements(panel, 3, 6, typeof(WeaponsUi.LabelUpgradeWeaponPrice), typeof(WeaponsUi.ButtonRequestUpgradeWeapon));
            Elements(panel, 0, 7, typeof(WeaponsUi.ButtonOpenPanelSelectEquipment));

            Elements(Window(panel, typeof(WeaponsUi.WindowPurchaseWeapon)), 2, 5, typeof(WeaponsUi.ButtonAcceptPurchaseWeapon), typeof(WeaponsUi.ButtonCancelPurchaseWeapon));
            Elements(Window(panel, typeof(WeaponsUi.WindowPurchaseWeaponSlot)), 2, 5, typeof(WeaponsUi.ButtonAcceptPurchaseWeaponSlot), typeof(WeaponsUi.ButtonCancelPurchaseWeaponSlot));
            Elements(Window(panel, typeof(WeaponsUi.WindowUpgradeWeapon)), 2, 5, typeof(WeaponsUi.ButtonAcceptUpgradeWeapon), typeof(WeaponsUi.ButtonCancelUpgradeWeapon));
        }

        static void SelectBoosts(Transform panel)
        {
            var boosts = DataModule.Boosts.Where(b => b.IsCurrentModification).ToList();
            Row<BoostsUi.ButtonSelectBoost>(panel, boosts.Select(b => Suffix(b.Name)), 0, 1);
            Row<BoostsUi.ButtonSelectBoostSlot>(panel, Numbers(DataModule.BoostSlots.Count), 0, 2, (b, i) => b.ButtonID = i + 1);
            Elements(panel, 0, 3, typeof(BoostsUi.BoostNameDescription));
            Bar<BoostsUi.IndicatorBar1>(panel, "Value1", 0, 4);
            Bar<BoostsUi.IndicatorBar2>(panel, "Value2", 3, 4);
            Bar<BoostsUi.IndicatorBar3>(panel, "Value3", 0, 5);
            Bar<BoostsUi.IndicatorBar4>(panel, "Value4", 3, 5);
            // The panel moves these two rows itself (anchoredPosition) under the bars it shows.
            Elements(panel, 0, 6, typeof(BoostsUi.LabelRequestAddBoostPrice), typeof(BoostsUi.ButtonRequestAddBoost),
                typeof(BoostsUi.LabelUpgradeBoostPrice), typeof(BoostsUi.ButtonRequestUpgradeBoost));
            Elements(panel, 0, 7, typeof(BoostsUi.ButtonOpenSelectEquipment));

            // The add window's quantity slider (1..5) is one Slider, held by the window and by SliderAddBoost.
            var add = Window(panel, typeof(BoostsUi.WindowAddBoost));
            Elements(add, 2, 3, typeof(BoostsUi.LabelAddBoost), typeof(BoostsUi.LabelAddBoostPrice));
            Elements(add, 1.5f, 4, typeof(BoostsUi.ButtonAddBoostMinus));
            var slider = Element<BoostsUi.SliderAddBoost>(add, Cell(2.5f, 4), null, 300f, 40f);
            var quantity = slider.gameObject.AddComponent<Slider>();
            quantity.minValue = 1f;
            quantity.maxValue = 5f;
            quantity.wholeNumbers = true;
            slider.Slider = quantity;
            add.GetComponent<BoostsUi.WindowAddBoost>().Slider = quantity;
            Elements(add, 3.5f, 4, typeof(BoostsUi.ButtonAddBoostPlus));
            Elements(add, 2, 5, typeof(BoostsUi.ButtonAcceptAddBoost), typeof(BoostsUi.ButtonCancelAddBoost));

            Elements(Window(panel, typeof(BoostsUi.WindowPurchaseBoost)), 2, 5, typeof(BoostsUi.ButtonAcceptPurchaseBoost), typeof(BoostsUi.ButtonCancelPurchaseBoost));
            Elements(Window(panel, typeof(BoostsUi.WindowPurchaseBoostSlot)), 2, 5, typeof(BoostsUi.ButtonAcceptPurchaseBoostSlot), typeof(BoostsUi.ButtonCancelPurchaseBoostSlot));
            Elements(Window(panel, typeof(BoostsUi.WindowUpgradeBoost)), 2, 5, typeof(BoostsUi.ButtonAcceptUpgradeBoost), typeof(BoostsUi.ButtonCancelUpgradeBoost));
        }

        static void SelectSkin(Transform panel)
        {
            var skins = DataModule.Skins.Where(s => s.RobotID == FirstRobot).ToList();
            Row<SkinUi.ButtonSelectSkin>(panel, skins.Select(s => Suffix(s.Name)), 0, 1);
            Elements(panel, 0, 7, typeof(SkinUi.ButtonOpenPanelSelectEquipment));
            Elements(Window(panel, typeof(SkinUi.WindowPurchaseSkin)), 2, 5, typeof(SkinUi.ButtonAcceptPurchaseSkin), typeof(SkinUi.ButtonCancelPurchaseSkin));
        }

        static void SelectGame(Transform panel)
        {
            // One card per map under MapsRootObject (the panel collects the active ones in Start and
            // shows the selected map's); the arrows page through them.
            var maps = Element<GameUi.MapsRootObject>(Element<GameUi.WindowSelectMap>(panel, Resolution / 2f, null, 700f, 460f).transform,
                Resolution / 2f, null, 600f, 420f).transform;
            Elements(panel, 0, 3.5f, typeof(GameUi.ButtonSelectMapLeftArrow));
            Elements(panel, 6, 3.5f, typeof(GameUi.ButtonSelectMapRightArrow));
            Elements(panel, 0, 7, typeof(GameUi.ButtonOpenPanelMainMenu));
            Elements(panel, 3, 7, typeof(GameUi.ButtonBuyMap));
            Elements(panel, 6, 7, typeof(GameUi.ButtonGoFight));
            var buy = panel.Find("ButtonBuyMap").gameObject;
            foreach (var map in DataModule.Maps) MapCard(maps, map.SceneID, buy);

            Elements(Window(panel, typeof(GameUi.WindowAcceptBuyMap)), 2, 5, typeof(GameUi.ButtonAcceptBuyMap), typeof(GameUi.ButtonCancelBuyMap));
        }

        /// <summary>
        /// A map card: header, name-or-price label, silver icon, lock icon, score table. Its
        /// "ButtonAcceptBuyMap" object is the one it shows for a locked map and hides for an open
        /// one: the panel's ButtonBuyMap (the window's accept button is shown by the window).
        /// </summary>
        static void MapCard(Transform maps, int sceneId, GameObject buyButton)
        {
            var center = Resolution / 2f;
            var card = Element<GameUi.ButtonGameMap>(maps, center, sceneId.ToString(), 560f, 400f);
            card.SceneID = sceneId;
            card.ButtonAcceptBuyMap = buyButton;
            Node(card.transform, "HeaderLabel", center + new Vector2(0f, 170f), new Vector2(400f, 40f), typeof(Text), typeof(GameUi.HeaderLabel));
            Node(card.transform, "NamePriceLabel", center + new Vector2(-140f, 120f), new Vector2(300f, 40f), typeof(Text), typeof(GameUi.NamePriceLabel));
            Node(card.transform, "IconSilver", center + new Vector2(40f, 120f), new Vector2(40f, 40f), typeof(Image), typeof(GameUi.IconSilver));
            card.IconLock = Node(card.transform, "IconLock", center, new Vector2(80f, 80f), typeof(Image));

            var table = Node(card.transform, "ScoreTable", center + new Vector2(0f, -40f), new Vector2(400f, 260f), typeof(Image)).AddComponent<GameUi.ScoreTable>();
            Node(table.transform, "ScoreLabel", center + new Vector2(0f, 70f), new Vector2(300f, 30f), typeof(Text), typeof(GameUi.ScoreLabel));
            table.Points = new List<Text>();
            table.Waves = new List<Text>();
            for (var i = 0; i < 5; i++)
            {
                var y = 40f - i * 35f;
                table.Points.Add(Node(table.transform, "Points" + (i + 1), center + new Vector2(-80f, y), new Vector2(150f, 30f), typeof(Text)).GetComponent<Text>());
                table.Waves.Add(Node(table.transform, "Waves" + (i + 1), center + new Vector2(80f, y), new Vector2(150f, 30f), typeof(Text)).GetComponent<Text>());
            }
            card.ScoreTable = table;
        }

        static void FightHud(Transform panel)
        {
            // The sticks take screen points: motion bottom left, rotation bottom right; child 0 is the knob.
            foreach (var stick in new[] { (typeof(FightUi.MotionStick), new Vector2(180f, 180f)), (typeof(FightUi.RotationStick), new Vector2(Resolution.x - 180f, 180f)) })
            {
                var go = Element(panel, stick.Item1, stick.Item2, null, 240f, 240f).transform;
                Node(go, "StickPointer", stick.Item2, new Vector2(90f, 90f), typeof(Image));
            }

            // Slot buttons read their parts by child index: icon, filler, then the labels.
            Row<FightUi.ButtonWeaponSlot>(panel, Numbers(DataModule.WeaponSlots.Count), 2.5f, 7, (b, i) =>
            {
                b.ButtonID = i + 1;
                SlotParts(b.transform, "ReloadLabel");
            }, 0.6f);
            Row<FightUi.ButtonBoostSlot>(panel, Numbers(DataModule.BoostSlots.Count), 2.5f, 6, (b, i) =>
            {
                b.ButtonID = i + 1;
                SlotParts(b.transform, "QuantityLabel", "ReloadLabel");
            }, 0.6f);

            Elements(panel, 0, 0, typeof(FightUi.ArmorBar), typeof(FightUi.WaveLabel));
            Elements(panel, 5, 0, typeof(FightUi.ScoreLabel), typeof(FightUi.ButtonOpenGameMenu));
            Elements(panel, 3, 3, typeof(FightUi.StartWaveLabel));

            // The pause menu and the end-of-game summary: plain windows the panel shows and hides itself.
            Elements(Window(panel, typeof(FightUi.WindowGameMenu)), 2, 3,
                typeof(FightUi.ButtonResume), typeof(FightUi.ButtonExit), typeof(FightUi.ButtonControlMode1), typeof(FightUi.ButtonControlMode2));
            var score = Window(panel, typeof(FightUi.WindowScore));
            Elements(score, 1.5f, 2, typeof(FightUi.ScoreValue), typeof(FightUi.WavesValue), typeof(FightUi.BotsKilledValue),
                typeof(FightUi.TotalExpValue), typeof(FightUi.TotalSilverValue));
            Elements(score, 2, 5, typeof(FightUi.ButtonReplay), typeof(FightUi.ButtonGarage));
        }

        /// <summary>A slot button's parts in the order its Postinitialize reads them: Icon, Filler, then the labels.</summary>
        static void SlotParts(Transform slot, params string[] labels)
        {
            var at = (Vector2)slot.position;
            Node(slot, "Icon", at, new Vector2(80f, 80f), typeof(Image));
            Node(slot, "Filler", at, new Vector2(100f, 100f), typeof(Image));
            foreach (var label in labels) Node(slot, label, at, new Vector2(100f, 30f), typeof(Text));
            // The reload label's caption, hidden until the slot turns it on for a reload.
            var reload = slot.Find("ReloadLabel").GetComponent<Text>();
            reload.text = "RELOAD";
            reload.enabled = false;
        }

        /// <summary>A segmented stat bar: its Name (the panel finds it by that), and ten segment Images under Divisions.</summary>
        static void Bar<T>(Transform panel, string name, float col, float row) where T : Component
        {
            var at = Cell(col, row);
            var bar = Element<T>(panel, at, null, 460f, 60f);
            Set(bar, "Name", name);
            // The bar's caption as the scene shows it (a panel that names its bars overwrites it).
            var caption = Node(bar.transform, "NameLabel", at + new Vector2(-160f, 0f), new Vector2(140f, 30f), typeof(Text)).GetComponent<Text>();
            caption.text = name;
            Set(bar, "NameLabel", caption);
            var divisions = Node(bar.transform, "Divisions", at, new Vector2(300f, 20f));
            for (var i = 0; i < 10; i++) Node(divisions.transform, "Division" + (i + 1), at + new Vector2(-135f + i * 30f, 0f), new Vector2(26f, 20f), typeof(Image));
            Set(bar, "Divisions", divisions);
        }
    }
}
