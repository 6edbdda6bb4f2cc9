/*
 * Main hangar menu panel. Start looks up its child elements, binds the robot buttons to the user's
 * robots, and then wires each button's Up event. These cover robot purchase accept and cancel,
 * three graphics-quality buttons, a music toggle, opening and closing the options window, and
 * requests for the map-selection and equipment states. Quality and music choices are written to
 * the saved user settings at once. Successful robot actions end with Refresh, while failures are
 * only logged. Update maps Escape to closing the options window or quitting.
 */
using PririLix.BaseClasses;
using PririLix.Core;
using PririLix.Core.Modules;
using PririLix.Core.Modules.Settings;

using System;
using System.Collections.Generic;
using System.Linq;

using PririLix.Data;

using UnityEngine;
using UnityEngine.UI;

namespace PririLix.UI.Panels.HangarMainMenu
{
	public class PanelHangarMainMenu : BasePanel
	{
		private ButtonSelectHighGraphic buttonHighGraphic;
		private ButtonSelectLowGraphic buttonLowGraphic;
		private ButtonSelectMediumGraphic buttonMediumGraphic;
		private ButtonSwitchMusic buttonSwitchMusic;
		private WindowOptions windowOptions;

		protected override void Start()
		{
			base.Start();

			// Cached here because Update and the options buttons use it. Unity calls Start before
			// the first Update of an enabled script, so Update never sees it unset.
			windowOptions = this.GetElement<WindowOptions>();

			buttonLowGraphic = this.GetElement<ButtonSelectLowGraphic>();
			buttonMediumGraphic = this.GetElement<ButtonSelectMediumGraphic>();
			buttonHighGraphic = this.GetElement<ButtonSelectHighGraphic>();
			buttonSwitchMusic = this.GetElement<ButtonSwitchMusic>();

			// Robot buttons must be bound before the Refresh at the end of Start, which redraws
			// them.
			SetButtonsList(this.GetElements<ButtonSelectRobot>());

			// On a successful cancel it notifies SelectRobot listeners, hides the purchase window
			// and redraws. On failure the window stays open and only an error is logged.
			this.GetElement<ButtonCancelPurchaseRobot>().Up.Subscribe(() =>
			{
				User.Robot.PurchaseCancel(result =>
				{
					if (result)
					{
						Messages.UI.SelectRobot.Send();
						this.GetElement<WindowPurchaseRobot>().Off();
						Refresh();
					}
					else
					{
						Debug.LogError("Error of cancellation of the robot's purchase!");
					}
				});
			});

			// A successful accept hides the window, redraws and plays the buy sound. Unlike
			// cancel, it sends no SelectRobot message.
			this.GetElement<ButtonAcceptPurchaseRobot>().Up.Subscribe(() =>
			{
				User.Robot.PurchaseAccept(result =>
				{
					if (result)
					{
						this.GetElement<WindowPurchaseRobot>().Off();
						Refresh();
						SoundManager.PlaySound("Sound_Buy", false);
					}
					else
					{
						Debug.LogError("Error of confirmation of the robot's purchase!");
					}
				});
			});

			// Each quality handler applies the level to QualitySettings, stores it in the user
			// settings and saves. It then recolours the three buttons so only the chosen one shows
			// ActiveColor.
			buttonLowGraphic.Up.Subscribe(() =>
			{
				QualitySettings.SetQualityLevel((int)QualityLevel.Low);
				SettingsModule.User.Settings.QualityLevel = (int)QualityLevel.Low;
				SettingsModule.SaveUser();
				buttonLowGraphic.Image.color = buttonLowGraphic.ActiveColor;
				buttonMediumGraphic.Image.color = buttonMediumGraphic.NormalColor;
				buttonHighGraphic.Image.color = buttonHighGraphic.NormalColor;
			});

			buttonMediumGraphic.Up.Subscribe(() =>
			{
				QualitySettings.SetQualityLevel((int)QualityLevel.Medium);
				SettingsModule.User.Settings.QualityLevel = (int)QualityLevel.Medium;
				SettingsModule.SaveUser();
				buttonLowGraphic.Image.color = buttonLowGraphic.NormalColor;
				buttonMediumGraphic.Image.color = buttonMediumGraphic.ActiveColor;
				buttonHighGraphic.Image.color = buttonHighGraphic.NormalColor;
			});

			buttonHighGraphic.Up.Subscribe(() =>
			{
				QualitySettings.SetQualityLevel((int)QualityLevel.High);
				SettingsModule.User.Settings.QualityLevel = (int)QualityLevel.High;
				SettingsModule.SaveUser();
				buttonLowGraphic.Image.color = buttonLowGraphic.NormalColor;
				buttonMediumGraphic.Image.color = buttonMediumGraphic.NormalColor;
				buttonHighGraphic.Image.color = buttonHighGraphic.ActiveColor;
			});

			// Initial colours follow the saved level. A stored value that matches none of the
			// three cases leaves all three Image colours as they are.
			switch (SettingsModule.User.Settings.QualityLevel)
			{
				case (int)QualityLevel.Low:
					buttonLowGraphic.Image.color = buttonLowGraphic.ActiveColor;
					buttonMediumGraphic.Image.color = buttonMediumGraphic.NormalColor;
					buttonHighGraphic.Image.color = buttonHighGraphic.NormalColor;
					break;

				case (int)QualityLevel.Medium:
					buttonLowGraphic.Image.color = buttonLowGraphic.NormalColor;
					buttonMediumGraphic.Image.color = buttonMediumGraphic.ActiveColor;
					buttonHighGraphic.Image.color = buttonHighGraphic.NormalColor;
					break;

				case (int)QualityLevel.High:
					buttonLowGraphic.Image.color = buttonLowGraphic.NormalColor;
					buttonMediumGraphic.Image.color = buttonMediumGraphic.NormalColor;
					buttonHighGraphic.Image.color = buttonHighGraphic.ActiveColor;
					break;
			}

			// Any positive saved volume counts as music on.
			buttonSwitchMusic.Image.color = SettingsModule.User.Settings.MusicVolume > 0 ? buttonSwitchMusic.ActiveColor : buttonSwitchMusic.NormalColor;

			// Toggling off sets the volume to 0 and fades out the hangar loop, while toggling on
			// always sets 0.5 and fades it back in, looping. Example: a saved 0.8 becomes 0, then
			// 0.5 on the next press, not 0.8. Both paths save the user.
			buttonSwitchMusic.Up.Subscribe(() =>
			{
				if (SettingsModule.User.Settings.MusicVolume > 0)
				{
					SettingsModule.User.Settings.MusicVolume = 0;
					SoundManager.FadeOutMusic("Music_Hangar_Loop", 0f, 1f);
					buttonSwitchMusic.Image.color = buttonSwitchMusic.NormalColor;
				}
				else
				{
					SettingsModule.User.Settings.MusicVolume = 0.5f;
					SoundManager.FadeInMusic("Music_Hangar_Loop", loop: true, volume: SettingsModule.User.Settings.MusicVolume, crossfadeSpeed: 1f);
					buttonSwitchMusic.Image.color = buttonSwitchMusic.ActiveColor;
				}
				SettingsModule.SaveUser();
			});

			this.GetElement<ButtonCloseWindowOptions>().Up.Subscribe(() =>
			{
				windowOptions.Off();
			});

			this.GetElement<ButtonOpenWindowOptions>().Up.Subscribe(() =>
			{
				windowOptions.On();
			});

			// These buttons only send NewGameState requests; this panel does not switch views
			// itself.
			this.GetElement<ButtonOpenPanelSelectGame>().Up.Subscribe(() =>
			{
				Messages.Main.NewGameState.Send(GameStates.HangarSelectMap);
			});

			this.GetElement<ButtonOpenPanelEquipment>().Up.Subscribe(() =>
			{
				Messages.Main.NewGameState.Send(GameStates.HangarSelectEquipment);
			});

			Refresh();
		}

		private void Update()
		{
			// Escape first closes an open options window. Only when that window is hidden does
			// Escape quit the application.
			if(Input.GetKeyUp(KeyCode.Escape))
			{
				if(windowOptions.gameObject.activeSelf)
				{
					windowOptions.Off();
				}
				else
				{
					Application.Quit();
				}
			}
		}

		/// <summary>
		/// Pairs robots and buttons by index. Example: 3 robots and 5 buttons bind buttons 0-2, and
		/// the second loop turns buttons 3-4 into "Empty button" placeholders. With more robots
		/// than buttons, each extra robot logs an error. A null button within the first
		/// robots.Count returns from the whole method, so the naming and ordering loop is skipped
		/// too.
		/// </summary>
		private void SetButtonsList(IList<ButtonSelectRobot> buttons)
		{
			var robots = User.Robots;
			for(int i = 0; i < robots.Count; i++)
			{
				if(i < buttons.Count)
				{
					var button = buttons[i];
					if (button == null)
					{
						return;
					}
					button.Postinitialize(robots[i]);
					// button is a new local on each iteration, so every handler works on its own
					// button. Clicking the active robot does nothing, and an unlocked robot is
					// activated. A locked robot starts a purchase request and opens the purchase
					// window on success.
					button.Up.Subscribe(btn =>
					{
						if(button.Robot.IsActive)
						{
							return;
						}

						if (button.Robot.IsUnlock)
						{
							User.Robot.Activate(button.Robot, result =>
							{
								if (result)
								{
									Messages.UI.SelectRobot.Send();
									Refresh();
								}
								else
								{
									Debug.LogError("Error of activation of the robot!");
								}
							});
						}
						else
						{
							User.Robot.PurchaseRequest(button.Robot, result =>
							{
								if (result)
								{
									Messages.UI.SelectRobot.Send();
									this.GetElement<WindowPurchaseRobot>().On();
									Refresh();
								}
								else
								{
									Debug.LogError("Error of request purchase of the robot!");
								}
							});
						}
					});
				}
				else
				{
					LogModule.LogError("Ошибка! Нет свободной кнопки для робота.");
				}
			}

			// Renames each button's GameObject after its robot, or marks it as a placeholder with
			// "Coming soon" text. It also sets sibling index i, so hierarchy order matches list
			// order.
			for (var i = 0; i < buttons.Count; i++)
			{
				if (buttons[i].Robot != null)
				{
                    buttons[i].name = buttons[i].Robot.Name;
				}
				else
				{
					buttons[i].name = "Empty button";
                    buttons[i].RobotName.text = "Coming\n\rsoon";
				}
                buttons[i].transform.SetSiblingIndex(i);
            }
		}
	}
}
