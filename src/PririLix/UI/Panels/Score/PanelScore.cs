/*
 * When shown, it writes the latest score and fills the table with the ten highest scores. A touch
 * that begins and then ends while the panel is active turns it off.
 */
using System.Collections.Generic;
using System.Linq;
using PririLix.BaseClasses;
using PririLix.Core.Modules;
using PririLix.Data;
using UnityEngine;
using UnityEngine.UI;

namespace PririLix.UI.Panels.Score
{
	public class PanelScore : BasePanel
	{
		private bool isTouch;
		public Text YourScoreLabel;
		public GameObject TableRoot;

		public bool isLock { get; set; }

		private void Update()
		{
			if (Input.touches.Length <= 0)
				return;
			switch (Input.touches[0].phase)
			{
				case TouchPhase.Began:
					this.isTouch = true;
					break;
				case TouchPhase.Ended:
					if (!this.isTouch)
						break;
					this.isTouch = false;
					Off();
					break;
			}
		}

		public override void On()
		{
			base.On();
			// Needs at least one score entry, because Last() throws on an empty sequence.
			YourScoreLabel.text = "Your score: " + SettingsModule.User.Score.Last().Points;
			// Rows are matched to ranks in hierarchy order, so the table needs as many RowScore
			// children as the scores shown, up to 10.
			List<RowScore> rows = TableRoot.GetComponentsInChildren<RowScore>().ToList();
			List<ScoreRow> scores = SettingsModule.User.Score.OrderByDescending(sc => sc.Points).Take(10).ToList();
			for (int index = 0; index < scores.Count; ++index)
			{
				// Pads ranks to two digits: index 0 shows "01" and index 9 shows "10".
				if (index < 9)
				{
					rows[index].ScoreID.text = "0" + (index + 1);
				}
				else
				{
					rows[index].ScoreID.text = (index + 1).ToString();
				}

				rows[index].PlayerName.text = "Player";
				rows[index].PlayerScore.text = scores[index].Points.ToString();
				rows[index].Kills.text = scores[index].Killed.ToString();
				rows[index].Waves.text = scores[index].Waves.ToString();
			}
		}
	}
}
