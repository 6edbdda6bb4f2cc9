/*
 * Text field PanelFight sets to "WAVE" plus the wave number.
 */
using UnityEngine;
using UnityEngine.UI;
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.Fight
{
    public class WaveLabel : BaseElement<PanelFight>
    {
        public Text Label;
    }
}
