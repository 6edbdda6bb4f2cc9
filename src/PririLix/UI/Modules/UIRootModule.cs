/*
 * Root UI switcher that persists across scene loads and shows panels by game state. Awake marks
 * the object DontDestroyOnLoad and subscribes to the state-change, canvas-scaler and show-girl
 * messages, and OnDestroy removes the same three handlers. On each state change it first turns off
 * the main menu, selection and fight panels, then turns on what the new state needs. Background,
 * Header, Loader, Fader and Girl are outside that reset and keep their state until a case changes
 * them.
 */
using PririLix.Core;
using PririLix.Core.Modules;
using PririLix.UI.Panels.Background;
using PririLix.UI.Panels.Fader;
using PririLix.UI.Panels.Loader;
using PririLix.UI.Panels.HangarHeader;
using PririLix.UI.Panels.HangarMainMenu;
using PririLix.UI.Panels.HangarSelectEquipment;
using PririLix.UI.Panels.HangarSelectBody;
using PririLix.UI.Panels.HangarSelectWeapons;
using PririLix.UI.Panels.HangarSelectBoosts;
using PririLix.UI.Panels.HangarSelectSkin;
using PririLix.UI.Panels.HangarSelectGame;
using PririLix.UI.Panels.Fight;
using PririLix.UI.Panels.Girl;

using UnityEngine;
using UnityEngine.UI;

namespace PririLix.UI.Modules
{
	public class UIRootModule : MonoBehaviour
	{
		public PanelBackground Background;
		public PanelFader Fader;
		public PanelLoader Loader;
		public PanelHangarHeader Header;
		public PanelHangarMainMenu MainMenu;
		public PanelHangarSelectEquipment SelectEquipment;
		public PanelHangarSelectBody SelectBody;
		public PanelHangarSelectWeapons SelectWeapons;
		public PanelHangarSelectBoosts SelectBoosts;
		public PanelHangarSelectSkin SelectSkin;
		public PanelHangarSelectGame SelectGame;
		public PanelFight Fight;
		public PanelGirl Girl;

		private void Awake()
		{
			DontDestroyOnLoad(gameObject);
			Messages.Main.ChangeGameState.Subscribe(OnChangeGameState);
			Messages.UI.GetCanvasScaler.Subscribe(OnGetCanvasScaler);
			Messages.UI.ShowGirl.Subscribe(OnShowGirl);
		}

		private void PanelsOff()
		{
			MainMenu.Off();
			SelectEquipment.Off();
			SelectBody.Off();
			SelectWeapons.Off();
			SelectBoosts.Off();
			SelectSkin.Off();
			SelectGame.Off();
			Fight.Off();
		}

		private void OnChangeGameState(GameStates oldState, GameStates newState)
		{
			LogModule.LogMessage("UI Root Module: " + newState);

			// This runs before the switch, so every state starts with these panels off. A state
			// with no case ends with all of them off.
			PanelsOff();

			switch(newState)
			{
				case GameStates.LoadHangar:
					Loader.On();
					break;
				case GameStates.HangarLoaded:
					Loader.Off();
					Fader.FaderOut();
					break;
				// Girl is not reset by PanelsOff, so it stays on through the HangarMainMenu state
				// requested right after it.
				case GameStates.Girl:
					Girl.On();
					Messages.Main.NewGameState.Send(GameStates.HangarMainMenu);
					break;
				case GameStates.HangarMainMenu:
					Background.On();
					Header.On();
					MainMenu.On();
					break;
				case GameStates.HangarSelectMap:
					Header.On();
					SelectGame.On();
					break;
				case GameStates.HangarSelectEquipment:
					Background.On();
					Header.On();
					SelectEquipment.On();
					break;
					case GameStates.HangarSelectBody:
					Header.On();
					SelectBody.On();
					break;
				case GameStates.HangarSelectWeapons:
					Header.On();
					SelectWeapons.On();
					break;
				case GameStates.HangarSelectBoosts:
					Header.On();
					SelectBoosts.On();
					break;
				case GameStates.HangarSelectSkin:
					Header.On();
					SelectSkin.On();
					break;
				// MainMenu is already off from PanelsOff. Header and Background, which PanelsOff
				// leaves alone, are turned off here before the loader shows.
				case GameStates.LoadFight:
					Header.Off();
					Background.Off();
					MainMenu.Off();
					Loader.On();
					break;
				case GameStates.FightLoaded:
					Loader.Off();
					Fader.FaderOut();
					break;
				case GameStates.Fight:
					Fight.On();
					break;
			}
		}

		/// <summary>
		/// Answers the GetCanvasScaler request with the CanvasScaler on this same object, or null
		/// if it has none.
		/// </summary>
		private CanvasScaler OnGetCanvasScaler()
		{
			return GetComponent<CanvasScaler>();
		}

		/// <summary>
		/// Turns the panel on first, then Init passes it the text, gold amount and flag.
		/// </summary>
		private void OnShowGirl(string text, int gold, bool value)
		{
			Girl.On();
			Girl.Init(text, gold, value);
		}

		private void OnDestroy()
		{
			Messages.Main.ChangeGameState.Unscribe(OnChangeGameState);
			Messages.UI.GetCanvasScaler.Unscribe(OnGetCanvasScaler);
			Messages.UI.ShowGirl.Unscribe(OnShowGirl);
		}
	}
}
