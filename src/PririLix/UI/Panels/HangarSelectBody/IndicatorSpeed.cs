/*
 * Adds no behaviour to the horizontal progress bar that it binds to PanelHangarSelectBody.
 */
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.HangarSelectBody
{
    public class IndicatorSpeed : HorizontalProgressBar<PanelHangarSelectBody>
    {
    }
}
