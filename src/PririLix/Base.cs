/*
 * Maps a panel type to its initialization message in Messages.UI, so a panel and the objects that
 * serve it meet on one message by type alone. In Start a BasePanel sends itself on the message for
 * its runtime type. Elements, buttons and windows that are generic on that type subscribe to the
 * same message in Awake. Unlisted types map to null.
 */
using PririLix.BaseClasses;
using PririLix.UI.Panels.Fight;
using PririLix.UI.Panels.HangarMainMenu;
using PririLix.UI.Panels.HangarSelectBody;
using PririLix.UI.Panels.HangarSelectBoosts;
using PririLix.UI.Panels.HangarSelectEquipment;
using PririLix.UI.Panels.HangarSelectGame;
using PririLix.UI.Panels.HangarSelectSkin;
using PririLix.UI.Panels.HangarSelectWeapons;
using System;

namespace PririLix
{
    /// <summary>
    ///     Класс представляет собой основу для работы шины.
    /// </summary>
    public static class Base
    {
        /// <summary>
        ///     Возвращает выбранный тип сообщения.
        /// </summary>
        /// <param name="messageType">Тип сообщения для выбора.</param>
        private static Core.Message<BasePanel> MessageSelector(Type messageType)
        {
            // Types are compared for exact equality, so a subclass of a listed panel does not
            // match and falls through to null.
            if (messageType == typeof(PanelHangarMainMenu))
            {
                return Messages.UI.InitializePanelHangarMainMenu;
            }
            if (messageType == typeof(PanelHangarSelectEquipment))
            {
                return Messages.UI.InitializePanelHangarSelectEquipment;
            }
            if (messageType == typeof(PanelHangarSelectBody))
            {
                return Messages.UI.InitializePanelHangarSelectBody;
            }
            if (messageType == typeof(PanelHangarSelectWeapons))
            {
                return Messages.UI.InitializePanelHangarSelectWeapons;
            }
            if (messageType == typeof(PanelHangarSelectBoosts))
            {
                return Messages.UI.InitializePanelHangarSelectBoosts;
            }
            if (messageType == typeof(PanelHangarSelectSkin))
            {
                return Messages.UI.InitializePanelHangarSelectSkin;
            }
            if (messageType == typeof(PanelHangarSelectGame))
            {
                return Messages.UI.InitializePanelHangarSelectGame;
            }
            if (messageType == typeof(PanelFight))
            {
                return Messages.UI.InitializePanelFight;
            }

            // BasePanel checks for this null before sending, but the generic element classes call
            // Subscribe on the result directly, so their T must be a listed type.
            return null;
        }

        /// <summary>
        ///     Возвращает сообщение в соответствии с указанным типом сообщения.
        /// </summary>
        public static Core.Message<BasePanel> GetMessage<T>()
        {
            // For callers that know the panel type at compile time.
            return MessageSelector(typeof(T));
        }

        /// <summary>
        ///     Возвращает сообщение в соответствии с указанным типом сообщения.
        /// </summary>
        /// <param name="messageType">Тип сообщения.</param>
        public static Core.Message<BasePanel> GetMessage(Type messageType)
        {
            // BasePanel passes GetType(), so the runtime type decides the message.
            return MessageSelector(messageType);
        }
    }
}
