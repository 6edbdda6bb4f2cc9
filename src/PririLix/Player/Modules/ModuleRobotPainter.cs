/*
 * Applies the user's selected robot skin to a shared material, once in Start and again whenever
 * the skin-selection message arrives while the object is active. The handler is subscribed in
 * Awake and removed in OnDestroy.
 */
using PririLix.Core.Common;
using PririLix.Core.Modules;
using PririLix.UI.Modules;
using System.Collections.Generic;
using UnityEngine;

namespace PririLix.Player.Modules
{
    public class ModuleRobotPainter : Module<PlayerModel>
    {
        public Material Material;
        public List<Texture> Skins;

        public ModuleRobotPainter()
        {
        }

        private void OnSelectSkin()
        {
            if (!this.gameObject.activeSelf) return;
            // SkinID is read as 1-based, so SkinID 3 picks Skins[2].
            Material.mainTexture = Skins[SettingsModule.User.Robot.Current.Skin.SkinID - 1];
        }

        private void OnDestroy() { Messages.UI.SelectSkin.Unscribe(OnSelectSkin); }

        protected override void Awake()
        {
            base.Awake();
            Messages.UI.SelectSkin.Subscribe(OnSelectSkin);
        }

        protected override void Start()
        {
            base.Start();
            Material.mainTexture = Skins[SettingsModule.User.Robot.Current.Skin.SkinID - 1];
        }
    }
}
