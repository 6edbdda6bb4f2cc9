/*
 * An empty subclass of the weapons panel's horizontal progress bar; the panel finds bars by their
 * Name.
 */
using PririLix.BaseClasses;
using UnityEngine;
using UnityEngine.UI;

namespace PririLix.UI.Panels.HangarSelectWeapons
{
    public class IndicatorRate : HorizontalProgressBar<PanelHangarSelectWeapons>
    {

    }
}
