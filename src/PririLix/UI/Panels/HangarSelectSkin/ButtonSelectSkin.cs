/*
 * Button showing one robot skin: its name, a lock icon, and a name colour marking the active skin.
 * Postinitialize binds the skin and writes the name. Refresh then looks up the user's current
 * entry for that skin on the current robot, stores it, and redraws the colour and lock from its
 * flags.
 */
using PririLix.BaseClasses;
using PririLix.Core.Modules;
using PririLix.Data;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace PririLix.UI.Panels.HangarSelectSkin
{

    public class ButtonSelectSkin : BaseObjectButton<PanelHangarSelectSkin, SkinRow>
    {
        [SerializeField] public Text  SkinName;
        [SerializeField] public Image LockIcon;
        [SerializeField] public Sprite LockSprite;
        [SerializeField] public Sprite TransparentSprite;
        [SerializeField] public Color NormalColor;
        [SerializeField] public Color ActiveColor;

        /// <summary>
        /// Alias for the base class's ButtonObject.
        /// </summary>
        public SkinRow Skin
        {
            get { return ButtonObject; }
            set { ButtonObject = value; }
        }


        public override void Postinitialize(SkinRow  skin)
        {
            base.Postinitialize(skin);
            SkinName.text = Skin.Name;
            isInitialized = true;
        }


        public override void Refresh()
        {
            base.Refresh();
            // Returns here until Postinitialize has bound a skin.
            if(!isInitialized) return;

            // Matches on both the current robot and SkinID. The stored skin is then replaced by
            // the user's latest entry, so unlock, purchase and active flags are current.
            var skin = SettingsModule.User.Skins.FirstOrDefault(s =>
                s.RobotID == SettingsModule.User.Robot.Current.RobotID && s.SkinID == Skin.SkinID);

            // On no match the button keeps its skin and stays as last drawn.
            if (skin == null)
            {
                LogModule.LogError("Ошибка получения корпуса кнопкой " + GetHashCode());
                return;
            }
            Skin = skin;

            SkinName.color = Skin.IsActive ? ActiveColor : NormalColor;

            // An unlocked skin, or one in purchase, hides the lock by showing the transparent
            // sprite.
            if (Skin.IsUnlock || Skin.IsPurchasing)
            {
                LockIcon.sprite = TransparentSprite;
                return;
            }

            LockIcon.sprite = LockSprite;
        }
    }

}
