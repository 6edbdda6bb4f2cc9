/*
 * Element of PanelHangarSelectBoosts that only exposes one UI Text field, NameDescription.
 */
using PririLix.BaseClasses;
using UnityEngine.UI;

namespace PririLix.UI.Panels.HangarSelectBoosts
{
	public class BoostNameDescription : BaseElement<PanelHangarSelectBoosts>
	{
		public Text NameDescription;
	}
}
