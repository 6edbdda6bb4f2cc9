/*
 * Marks a fight-panel navigation button ready after base setup; PanelFight.Start attaches its
 * press handler, which pauses play and opens the menu.
 */
using UnityEngine;
using PririLix.BaseClasses;
using PririLix.Data;

namespace PririLix.UI.Panels.Fight
{
    public class ButtonOpenGameMenu : BaseNavigateButton<PanelFight>
    {
        protected override void Initialize(BasePanel panel)
        {
            base.Initialize(panel);
            isInitialized = true;
        }
    }
}
