using UnityEngine;
using UnityEngine.UI;
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.HangarSelectBoosts
{
	/// <summary>
	/// Holds the boost name and description text for the add-boost view.
	/// </summary>
	public class LabelAddBoost : BaseElement<PanelHangarSelectBoosts>
	{
		/// <summary> Название буста и его описание </summary>
		public Text Label;
	}
}
