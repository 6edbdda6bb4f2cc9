/*
 * Holds the five Text cells of one score table row, filled by PanelScore.
 */
using PririLix.BaseClasses;
using UnityEngine;
using UnityEngine.UI;

namespace PririLix.UI.Panels.Score
{
	public class RowScore : BaseElement<PanelScore>
	{
		public Text ScoreID;
		public Text PlayerName;
		public Text PlayerScore;
		public Text Kills;
		public Text Waves;

		public RowScore()
		{
		}
	}
}
