/*
 * Base for a window owned by a panel of type T. In Awake it subscribes to that panel's
 * initialization message, and once the panel sends itself, the window keeps the panel and
 * registers with it. Showing the window sends true on LockPanel and hiding it sends false, so
 * panel elements ignore input while it is open unless they are unblocked.
 */
using UnityEngine;
using PririLix.Core.Modules;
using PririLix.Data;

namespace PririLix.BaseClasses
{
    /// <summary>
    ///     Базовый класс окна.
    /// </summary>
    public class BaseWindow<T> : MonoBehaviour where T : BasePanel
    {
        /// <summary>
        ///     Флаг.
        /// </summary>
        protected bool isInitialized;

        /// <summary>
        ///     Панель.
        /// </summary>
        protected T Panel;

        /// <summary>
        ///     Данные пользователя.
        /// </summary>
        protected UserData User;

        #region Circuit

        protected void Awake()
        {
            // Подписываемся.
            Base.GetMessage<T>().
                Subscribe(Initialize);

            // Устанавливаем по умолчанию.
            User = SettingsModule.User;
        }

        /// <summary>
        /// Runs when the panel of type T sends itself from its Start.
        /// </summary>
        protected virtual void Initialize(BasePanel panel) 
        {
            // Ищем панель.
            Panel = (T)panel;
            if (Panel == null)
            {
                LogModule.LogError("Error! Failed to get panel.");
                return;
            }
            
            // Регистрируемся.
            Panel.RegistrationElement(this);
        }

        #endregion

        /// <summary>
        ///     Выключает панель.
        /// </summary>
        public virtual void Off()
        {
            // On and Off do nothing until isInitialized is true; this class never sets it, so a
            // subclass must.
            if (!isInitialized)
            {
                return;
            }

            gameObject.SetActive(false);

            // Отправляем сообщение.
            Panel.LockPanel.Send(false);
        }

        /// <summary>
        ///     Включает панель.
        /// </summary>
        public virtual void On()
        { 
            if (!isInitialized)
            {
                return;
            }

            gameObject.SetActive(true);

            // Отправляем сообщение.
            Panel.LockPanel.Send(true);
        }
    }
}
