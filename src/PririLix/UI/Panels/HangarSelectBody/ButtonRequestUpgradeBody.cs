/*
 * A navigation button for the body hangar panel; setup only runs the base initialization and then
 * marks it initialized.
 */
using PririLix.BaseClasses;
using PririLix.Core.Modules;
using UnityEngine;

namespace PririLix.UI.Panels.HangarSelectBody {
    public class ButtonRequestUpgradeBody : BaseNavigateButton<PanelHangarSelectBody> {

        protected override void Initialize(BasePanel panel) {
            base.Initialize(panel);

            isInitialized = true;
        }
    }
}
