/*
 * Banner text PanelFight shows, floats up and fades at wave start.
 */
using UnityEngine;
using UnityEngine.UI;
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.Fight
{
    public class StartWaveLabel : BaseElement<PanelFight>
    {
        public Text Label;
    }
}
