/*
 * One body slot in the body-select list. The panel hands it a body row through Postinitialize,
 * which writes the name. Each later Refresh reads the row again from user settings and redraws the
 * colour, the level and the lock icon.
 */
using PririLix.BaseClasses;
using PririLix.Core.Modules;
using PririLix.Data;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 649

namespace PririLix.UI.Panels.HangarSelectBody
{
    public class ButtonSelectBody : BaseObjectButton<PanelHangarSelectBody, BodyRow>
    {
        public Text BodyName;    
        
        public Text BodyModificationLevel;
        
        public Image LockIcon;
        
        public Sprite LockSprite;
        
        public Sprite TransparentSprite;
        
        public Color NormalColor;
        
        public Color ActiveColor;

        public BodyRow Body
        {
            get => ButtonObject;
            set => ButtonObject = value;
        }

        public override void Postinitialize(BodyRow obj)
        {
            base.Postinitialize(obj);

            BodyName.text = Body.Name;

            isInitialized = true;
        }

        public override void Refresh()
        {
            base.Refresh();
            if (!isInitialized)
            {
                return;
            }

            // Looks up the row again by robot, body ID and current modification, so after an
            // upgrade the button points at the new modification's row instead of the one it was
            // first given.
            Body = SettingsModule.User.Bodies.First(b => 
                b.RobotID == SettingsModule.User.Robot.Current.RobotID && b.BodyID == Body.BodyID && b.IsCurrentModification);
            if (Body == null)
            {
                LogModule.LogError("Ошибка получения корпуса кнопкой " + GetHashCode());
                return;
            }
                

            BodyName.color = Body.IsActive ? ActiveColor : NormalColor;
            BodyModificationLevel.text = "LVL " + Body.ModificationLevel;

            // The lock icon is hidden behind a transparent sprite once the body is unlocked or is
            // being bought.
            if (Body.IsUnlock || Body.IsPurchasing)
            {
                LockIcon.sprite = TransparentSprite;
            }
            else
            {
                LockIcon.sprite = LockSprite;
            }
        }
    }
}
