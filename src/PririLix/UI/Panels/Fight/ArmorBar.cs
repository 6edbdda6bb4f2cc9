/*
 * Holds the fill image and text label of the armor bar on the fight panel.
 */
using PririLix.BaseClasses;
using UnityEngine.UI;
using UnityEngine;

namespace PririLix.UI.Panels.Fight
{

    public class ArmorBar : BaseElement<PanelFight>
    {
        public Image Filler;
        public Text  Label;
    }

}
