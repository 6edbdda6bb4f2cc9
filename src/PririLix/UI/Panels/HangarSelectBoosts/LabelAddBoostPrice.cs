using UnityEngine;
using UnityEngine.UI;
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.HangarSelectBoosts
{
	/// <summary>
	/// Holds the delivery price text of a boost.
	/// </summary>
	public class LabelAddBoostPrice : BaseElement<PanelHangarSelectBoosts>
	{
		/// <summary> Цена доставки буста </summary>
		public Text Label;
	}
}
