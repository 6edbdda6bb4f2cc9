/*
 * Horizontal progress bar of the boost-selection panel, adding nothing to its base.
 */
using PririLix.BaseClasses;
using PririLix.Core.Modules;

namespace PririLix.UI.Panels.HangarSelectBoosts
{
	public class IndicatorBar1 : HorizontalProgressBar<PanelHangarSelectBoosts>
	{
	}
}
