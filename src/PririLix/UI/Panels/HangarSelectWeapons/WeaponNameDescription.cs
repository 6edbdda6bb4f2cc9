/*
 * Holds the text field where the weapons panel writes the current weapon's upper-cased name and
 * its description.
 */
using PririLix.BaseClasses;
using UnityEngine;
using UnityEngine.UI;

namespace PririLix.UI.Panels.HangarSelectWeapons
{

    public class WeaponNameDescription : BaseElement<PanelHangarSelectWeapons>
    {
        public Text NameDescription;
    }
}
