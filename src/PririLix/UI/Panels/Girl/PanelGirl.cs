/*
 * Shows a character image with a cloud, a message and an optional gold reward, then fades all five
 * graphics out after a click. On returns at once in develop mode; otherwise it resets every
 * graphic to opaque white, clears both flags and starts a one-second timer. Update fades only
 * after the timer has fired and the button has been clicked, in either order. When the character's
 * alpha reaches about zero, the panel sets isLock and turns itself off.
 */
using System;
using PririLix.BaseClasses;
using PririLix.Core.Common;
using PririLix.Core.Modules;
using PririLix.Messages;
using static PririLix.Messages.Main;
using UnityEngine;
using UnityEngine.UI;
using Time = UnityEngine.Time;

namespace PririLix.UI.Panels.Girl
{
	public class PanelGirl : BasePanel
	{
		public Image Girl;
		public Image Cloud;
		public Text Text;
		public Image Gold;
		public Text Value;
		public GameObject RewardObject;
		private bool _isFade;
		private bool _isPauseComplete;
		private Button _button;
		private readonly Timer _timer = new Timer();

		public bool isLock { get; set; }

		private void Update()
		{
			if (_timer.IsTime(Time.deltaTime))
			{
				_isPauseComplete = true;
			}
			if (!_isFade || !_isPauseComplete)
			{
				return;
			}
			// Each frame removes 0.04 alpha, so from 1 it takes 25 frames to reach about zero, and
			// the check reads only Girl's alpha.
			Girl.color -= new Color(0f, 0f, 0f, 0.04f);
			Cloud.color -= new Color(0f, 0f, 0f, 0.04f);
			Text.color -= new Color(0f, 0f, 0f, 0.04f);
			Value.color -= new Color(0f, 0f, 0f, 0.04f);
			Gold.color -= new Color(0f, 0f, 0f, 0.04f);
			if (Math.Abs(Girl.color.a) < 0.0001f)
			{
				isLock = true;
				_isPauseComplete = false;
				Off();
			}
		}

		protected override void Awake()
		{
			base.Awake();
			_button = GetComponent<Button>();
			_button.onClick.AddListener(OnButtonUp);
		}

		private void OnButtonUp()
		{
			_isFade = true;
		}

		public override void On()
		{
			if (GetCurrentDevelopMode.Request())
			{
				return;
			}
			base.On();
			_isPauseComplete = false;
			_isFade = false;
			_timer.Start(1f);
			Girl.color = Color.white;
			Cloud.color = Color.white;
			Text.color = Color.white;
			Value.color = Color.white;
			Gold.color = Color.white;
		}

		public void Init(string text, int gold, bool value)
		{
			Text.text = text;
			Value.text = gold.ToString();
			// The bool only toggles the reward object; the gold text is written either way.
			RewardObject.SetActive(value);
		}
	}
}
