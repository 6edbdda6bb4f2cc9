/*
 * Map selection screen. The arrow buttons move the current map through SettingsModule.Maps.
 * SelectMap shows the card whose SceneID matches and flags the matching map as active. The buy
 * flow spends silver to unlock the current map, and a fight can start only on an unlocked map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PririLix.BaseClasses;
using PririLix.Core;
using PririLix.Core.Modules;
using PririLix.Data;
using UnityEngine;

namespace PririLix.UI.Panels.HangarSelectGame
{
    public class PanelHangarSelectGame : BasePanel
    {
        private List<ButtonGameMap> maps;
        private WindowAcceptBuyMap windowAcceptBuyMap;
        
        void Update()
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                Messages.Main.NewGameState.Send(GameStates.HangarMainMenu);
            }
        }
        
        protected override void Start()
        {
            base.Start();

            // The confirmation window starts hidden; the buy button opens it.
            windowAcceptBuyMap = GetElement<WindowAcceptBuyMap>();
            windowAcceptBuyMap.Off();
            
            GetElement<ButtonOpenPanelMainMenu>().Up.Subscribe(() => {
                Messages.Main.NewGameState.Send(GameStates.HangarMainMenu);
            });
            // Cards are collected once here. Until then SelectMap does nothing, so a call to On
            // before Start leaves the cards untouched.
            maps = GetElement<MapsRootObject>().GetComponentsInChildren<ButtonGameMap>().ToList();
            GetElement<ButtonSelectMapRightArrow>().Up.Subscribe(() => {
                // At the last map the right arrow stays put but still redraws; the left arrow
                // below does the same at the first map.
                if (SettingsModule.Map != SettingsModule.Maps.Last)
                {
                    SettingsModule.Map = SettingsModule.Map.Next;
                }
                SelectMap();
            });
            GetElement<ButtonSelectMapLeftArrow>().Up.Subscribe(() => {
                if (SettingsModule.Map != SettingsModule.Maps.First)
                {
                    SettingsModule.Map = SettingsModule.Map.Previous;
                }
                SelectMap();
            });
            GetElement<ButtonGoFight>().Up.Subscribe(() => {
                if (SettingsModule.Map.Value.IsUnlock)
                {
                    Messages.Main.NewGameState.Send(GameStates.LoadFight);
                }
            });
            GetElement<ButtonBuyMap>().Up.Subscribe(() => {
                windowAcceptBuyMap.On();
            });
            GetElement<ButtonAcceptBuyMap>().Up.Subscribe(() => {
                // Buying needs strictly more silver than the price, so with 500 silver and a price
                // of 500 nothing happens and the window stays open.
                if (User.Silver > SettingsModule.Map.Value.Price)
                {
                    User.Silver -=  SettingsModule.Map.Value.Price;
                    SettingsModule.Map.Value.IsUnlock = true;
                    // The silver change and the unlock flag are saved before the window closes and
                    // the state changes to map selection.
                    SettingsModule.SaveUser();
                    windowAcceptBuyMap.Off();
                    Messages.Main.NewGameState.Send(GameStates.HangarSelectMap);
                    SoundManager.PlaySound("Sound_Buy", false);
                }
            });
            GetElement<ButtonCancelBuyMap>().Up.Subscribe(() => {
                windowAcceptBuyMap.Off();
            });
            
            SelectMap();
            
            isInitialize = true;
        }

        void SelectMap()
        {
            if (maps == null)
            {
                return;
            }

            foreach (var map in maps)
            {
                if (map.SceneID == SettingsModule.Map.Value.SceneID)
                {
                    map.On();
                }
                else
                {
                    map.Off();
                }
            }

            // Every map's IsActive is rewritten, so only maps that share the current SceneID end
            // up active.
            foreach (var map in SettingsModule.Maps)
            {
                map.IsActive = map.SceneID == SettingsModule.Map.Value.SceneID;
            }
        }

        public override void On()
        {
            base.On();

            SelectMap();
        }
    }
}
