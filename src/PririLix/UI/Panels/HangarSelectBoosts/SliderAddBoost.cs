/*
 * Navigate button of the boost-selection panel that exposes a UI Slider.
 */
using PririLix.BaseClasses;
using UnityEngine;
using UnityEngine.UI;


namespace PririLix.UI.Panels.HangarSelectBoosts
{
	public class SliderAddBoost : BaseNavigateButton<PanelHangarSelectBoosts>
	{
		public Slider Slider;
	}
}
