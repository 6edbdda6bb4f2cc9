/*
 * Fades a black Image in or out with a coroutine that changes alpha by FadeSpeed every 0.02
 * seconds, then calls Off when done.
 */
using System.Collections;
using PririLix.BaseClasses;
using PririLix.Core.Modules;
using UnityEngine;
using UnityEngine.UI;

namespace PririLix.UI.Panels.Fader
{
	public class PanelFader : BasePanel
	{
		private Image image;
		private bool isComplete;
		public float FadeSpeed = 0.1f;
		public PanelFader()
		{
		}

		protected override void Awake()
		{
			image = GetComponent<Image>();
		}

		public void FaderIn()
		{
			On();
			image.color = new Color(0f, 0f, 0f, 0f);
			isComplete = false;
			StartCoroutine(In());
		}

		public void FaderOut()
		{
			On();
			image.color = new Color(0f, 0f, 0f, 1f);
			isComplete = false;
			StartCoroutine(Out());
		}

		private IEnumerator In()
		{
			while (!isComplete)
			{
				if (image.color.a < 1f)
				{
					// With FadeSpeed 0.1, alpha climbs from 0 to at least 1 in ten steps, about
					// 0.2 seconds.
					image.color += new Color(0f, 0f, 0f, FadeSpeed);
					yield return new WaitForSeconds(0.02f);
				}
				else
				{
					isComplete = true;
				}
			}
			Off();
		}

		private IEnumerator Out()
		{
			while (!isComplete)
			{
				if (image.color.a > 0f)
				{
					// Fading out starts from alpha 1 and loops until alpha is no longer above
					// zero, then Off runs.
					image.color -= new Color(0f, 0f, 0f, FadeSpeed);
					yield return new WaitForSeconds(0.02f);
				}
				else
				{
					isComplete = true;
				}
			}
			Off();
		}
	}
}
