using System;
using UnityEngine;

namespace PririLix.Core.Modules
{
    /// <summary>
    /// Every call asks MainModule for the LogOn flag through a request message, so logging is
    /// silent until a responder is subscribed to that request.
    /// </summary>
    public class LogModule
    {
        /// <summary>
        /// Вывод ошибки
        /// </summary>
        /// <param name="message"> Текст ошибки </param>
        public static void LogError(object message)
        {
            // The gate is checked per call, so toggling LogOn in the inspector takes effect
            // immediately.
            if(Messages.Main.GetCurrentLogOn.Request() == false) return;

            Debug.LogError(message);
        }

        /// <summary>
        /// Вывод исключения
        /// </summary>
        /// <param name="e"> Исключение </param>
        public static void LogException(Exception e)
        {
            if(Messages.Main.GetCurrentLogOn.Request() == false) return;

            Debug.LogException(e);
        }

        /// <summary>
        /// Вывод сообщения
        /// </summary>
        /// <param name="message"> Текст сообщения </param>
        public static void LogMessage(object message)
        {
            if(Messages.Main.GetCurrentLogOn.Request() == false) return;

            Debug.Log(message);
        }

        /// <summary>
        /// Вывод предупреждения
        /// </summary>
        /// <param name="message"> Текст предупреждения </param>
        public static void LogWarning(object message)
        {
            if(Messages.Main.GetCurrentLogOn.Request() == false) return;

            Debug.LogWarning(message);
        }
    }
}
