/*
 * Segmented horizontal bar that shows a value and a pending change as a row of division images.
 * Initialize collects the Image components under Divisions. Each Decrease or Increase overload
 * then turns max, current and difference into percentages, gives every division a normal, changed
 * or empty sprite by its upper bound, and writes the value label and a signed difference label.
 * Overloads that take a name also set NameLabel. Every update call returns without effect until
 * Initialize has run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using PririLix.BaseClasses;

using UnityEngine;
using UnityEngine.UI;

namespace PririLix.UI
{
	public class HorizontalProgressBar<T> : BaseElement<T>
		where T : BasePanel
	{
		public string Name;
		public Text NameLabel;
		public Text ValueLabel;

		public GameObject Divisions;
		public Text DiferenceLabel;

		public Sprite NormalDivisionSprite;
		public Sprite IncrementedDivisionSprite;
		public Sprite DecreaseedDivisionSprite;
		public Sprite EmptyDivisionSprite;

		/// <summary>
		/// Filled in list order: index 0 is the first Image returned by GetComponentsInChildren and
		/// gets the lowest percentage bound.
		/// </summary>
		private List<Image> divisions;

		/// <summary>
		/// Division i (counted from 1) covers up to i * divisionProcent percent. Example: max 100,
		/// current 60, difference 20 and 10 divisions give bounds 10 to 100. Divisions 1-4 (up to
		/// 40) get the normal sprite, 5-6 (50, 60) the decreased sprite, and 7-10 the empty sprite.
		/// </summary>
		public void Decrease(float maxValue, float currentValue, float diferenceValue)
		{
			if (!isInitialized) { return; }

			// The sign of the incoming difference is dropped, so -20 and 20 draw the same band and
			// both print as "- 20".
			diferenceValue = Math.Abs(diferenceValue);
			// Plain float math: a maxValue of zero yields infinite or NaN percentages rather than
			// an exception. With no divisions, divisionProcent is infinite and the loop does not
			// run.
			var currentProcent = (currentValue * 100) / maxValue;
			var diferenceProcent = (diferenceValue * 100) / maxValue;
			var divisionProcent = (100f / divisions.Count);

			for (var i = 1; i <= divisions.Count; i++)
			{
				// A bound exactly equal to current minus difference passes this first test and
				// stays normal.
				if ((i * divisionProcent) <= (currentProcent - diferenceProcent))
				{
					divisions[i - 1].sprite = NormalDivisionSprite;
				}
				else if ((i * divisionProcent) >= (currentProcent - diferenceProcent) && (i * divisionProcent) <= currentProcent)
				{
					divisions[i - 1].sprite = DecreaseedDivisionSprite;
				}
				else
				{
					divisions[i - 1].sprite = EmptyDivisionSprite;
				}
			}

			ValueLabel.text = currentValue.ToString(CultureInfo.InvariantCulture);
			// Differences within 1e-5 of zero print as "- 0" instead of a tiny float string.
			if (Math.Abs(diferenceValue) > 1e-5)
			{
				DiferenceLabel.text = "- " + diferenceValue.ToString(CultureInfo.InvariantCulture);
			}
			else
			{
				DiferenceLabel.text = "- 0";
			}
		}

		/// <summary>
		/// Same drawing as the overload above, and it also writes valueName to NameLabel before the
		/// value text.
		/// </summary>
		public void Decrease(string valueName, float maxValue, float currentValue, float diferenceValue)
		{
			if (!isInitialized) { return; }

			diferenceValue = Math.Abs(diferenceValue);
			var currentProcent = (currentValue * 100) / maxValue;
			var diferenceProcent = (diferenceValue * 100) / maxValue;
			var divisionProcent = (100f / divisions.Count);

			for (var i = 1; i <= divisions.Count; i++)
			{
				if ((i * divisionProcent) <= (currentProcent - diferenceProcent))
				{
					divisions[i - 1].sprite = NormalDivisionSprite;
				}
				else if ((i * divisionProcent) >= (currentProcent - diferenceProcent) && (i * divisionProcent) <= currentProcent)
				{
					divisions[i - 1].sprite = DecreaseedDivisionSprite;
				}
				else
				{
					divisions[i - 1].sprite = EmptyDivisionSprite;
				}
			}

            NameLabel.text = valueName;
            ValueLabel.text = currentValue.ToString(CultureInfo.InvariantCulture);
			if (Math.Abs(diferenceValue) > 1e-5)
			{
				DiferenceLabel.text = "- " + diferenceValue.ToString(CultureInfo.InvariantCulture);
			}
			else
			{
				DiferenceLabel.text = "- 0";
			}
		}

		/// <summary>
		/// Integer overload, so every division here truncates. Example: max 3 and current 2 give
		/// 200 / 3 = 66 percent, and 3 divisions give a step of 33. Bounds 33 and 66 are then
		/// normal, and 99 is incremented or empty depending on the difference. A maxValue of zero
		/// or an empty divisions list throws DivideByZeroException.
		/// </summary>
		public void Increase (int maxValue, int currentValue, int diferenceValue)
		{
			if (!isInitialized) { return; }

			var currentProcent = (currentValue * 100) / maxValue;
			var diferenceProcent = (diferenceValue * 100) / maxValue;
			var divisionProcent = (100 / divisions.Count);

			for (var i = 1; i <= divisions.Count; i++)
			{
				// Here the normal band ends at current and the marked band runs from current up to
				// current plus difference. In Decrease the marked band lies below current instead.
				if ((i * divisionProcent) <= (currentProcent))
				{
					divisions[i - 1].sprite = NormalDivisionSprite;
				}
				else if ((i * divisionProcent) >= (currentProcent) && (i * divisionProcent) <= (currentProcent + diferenceProcent))
				{
					divisions[i - 1].sprite = IncrementedDivisionSprite;
				}
				else
				{
					divisions[i - 1].sprite = EmptyDivisionSprite;
				}
			}

            ValueLabel.text = currentValue.ToString();
            // With integer input this test passes for any non-zero difference. Unlike Decrease,
            // the difference is not made absolute here.
            if (Math.Abs(diferenceValue) > 1e-5)
            {
                DiferenceLabel.text = "+ " + diferenceValue.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                DiferenceLabel.text = "+ 0";
            }
        }

		/// <summary>
		/// Example: max 100, current 60, difference 20 and 10 divisions. Divisions 1-6 (bounds up
		/// to 60) get the normal sprite, 7-8 (70, 80) the incremented sprite, and 9-10 the empty
		/// sprite.
		/// </summary>
		public void Increase(float maxValue, float currentValue, float diferenceValue)
		{
			if (!isInitialized) { return; }

			var currentProcent = (currentValue * 100) / maxValue;
			var diferenceProcent = (diferenceValue * 100) / maxValue;
			// divisionProcent uses integer division even in this float overload: 3 divisions give
			// 33, so the last bound is 99, not 100. With no divisions this line throws
			// DivideByZeroException, unlike Decrease.
			var divisionProcent = (100 / divisions.Count);

			for (var i = 1; i <= divisions.Count; i++)
			{
				if ((i * divisionProcent) <= (currentProcent))
				{
					divisions[i - 1].sprite = NormalDivisionSprite;
				}
				else if ((i * divisionProcent) >= (currentProcent) && (i * divisionProcent) <= (currentProcent + diferenceProcent))
				{
					divisions[i - 1].sprite = IncrementedDivisionSprite;
				}
				else
				{
					divisions[i - 1].sprite = EmptyDivisionSprite;
				}
			}

			ValueLabel.text = currentValue.ToString(CultureInfo.InvariantCulture);

			if (Math.Abs(diferenceValue) > 1e-5)
			{
				DiferenceLabel.text = "+ " + diferenceValue.ToString(CultureInfo.InvariantCulture);
			}
			else
			{
				DiferenceLabel.text = "+ 0";
			}
		}

		/// <summary>
		/// Same drawing as the float overload above, and it also writes valueName to NameLabel.
		/// </summary>
		public void Increase(string valueName, float maxValue, float currentValue, float diferenceValue)
		{
			if (!isInitialized) { return; }

			var currentProcent = (currentValue * 100) / maxValue;
			var diferenceProcent = (diferenceValue * 100) / maxValue;
			var divisionProcent = (100 / divisions.Count);

			for (var i = 1; i <= divisions.Count; i++)
			{
				if ((i * divisionProcent) <= (currentProcent))
				{
					divisions[i - 1].sprite = NormalDivisionSprite;
				}
				else if ((i * divisionProcent) >= (currentProcent) && (i * divisionProcent) <= (currentProcent + diferenceProcent))
				{
					divisions[i - 1].sprite = IncrementedDivisionSprite;
				}
				else
				{
					divisions[i - 1].sprite = EmptyDivisionSprite;
				}
			}

			NameLabel.text = valueName;
			ValueLabel.text = currentValue.ToString(CultureInfo.InvariantCulture);

			if (Math.Abs(diferenceValue) > 1e-5)
			{
				DiferenceLabel.text = "+ " + diferenceValue.ToString(CultureInfo.InvariantCulture);
			}
			else
			{
				DiferenceLabel.text = "+ 0";
			}
		}

		#region Initialize

		/// <summary>
		/// Base initialization runs first, then the division list is built. isInitialized is set
		/// last, so the update methods stay no-ops until the list exists. GetComponentsInChildren
		/// also returns an Image on Divisions itself, and by default it skips inactive children.
		/// </summary>
		protected override void Initialize(BasePanel panel)
		{
			base.Initialize(panel);
			divisions = Divisions.GetComponentsInChildren<Image>().ToList();

			isInitialized = true;
		}

		#endregion
	}
}
