/*
 * The weapons panel subscribes to this button's Up event to cancel a pending weapon slot purchase.
 * Setup calls SetUnblock(true) and then marks it initialized.
 */
using PririLix.BaseClasses;
using PririLix.Core.Modules;
using UnityEngine;

namespace PririLix.UI.Panels.HangarSelectWeapons
{

    public class ButtonCancelPurchaseWeaponSlot : BaseNavigateButton<PanelHangarSelectWeapons>
    {

        protected override void Initialize(BasePanel panel)
        {
            base.Initialize(panel);

            SetUnblock(true);

            isInitialized = true;
        }
    }
}
