using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PririLix.Core.Modules;
using PririLix.Data;
using Object = UnityEngine.Object;

namespace PririLix.BaseClasses
{
    /// <summary>
    ///     Базовый класс панели.
    /// </summary>
    public class BasePanel : MonoBehaviour
    {
        /// <summary>
        ///     Список элементов.
        /// </summary>
        private readonly List<object> elements = new List<object>();

        /// <summary>
        ///     Флаг.
        /// </summary>
        protected bool isInitialize;

        /// <summary>
        ///     Сообщение.
        /// </summary>
        public Core.Message<bool> LockPanel = new Core.Message<bool>();

        /// <summary>
        ///     Сообщение.
        /// </summary>
        public Core.Message RefreshPanel = new Core.Message();

        /// <summary>
        ///     Данные пользователя.
        /// </summary>
        protected UserData User;

        #region Circuit

        /// <summary>
        /// Virtual so subclasses can extend it; overrides must call base to keep User set.
        /// </summary>
        protected virtual void Awake()
        {
            // Получаем данные.
            User = SettingsModule.User;
        }

        /// <summary>
        /// Sent in Start so child elements, which subscribe in their own Awake, are already
        /// listening.
        /// </summary>
        protected virtual void Start()
        {
            // Отправляем сообщение.
            var initiliseMessage = Base.GetMessage(GetType());
            if (initiliseMessage != null)
            {
                initiliseMessage.Send(this);
            }
        }

        #endregion

        /// <summary>
        ///     Выключает панель.
        /// </summary>
        public virtual void Off()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        ///     Включает панель.
        /// </summary>
        public virtual void On()
        {
            // Включаем объект.
            if (gameObject != null)
            {
                gameObject.SetActive(true);

                // Получаем данные.
                User = SettingsModule.User;
            }

            // Runs even if the object test above fails, so subscribers are refreshed in either
            // case.
            Refresh();
        }

        /// <summary>
        ///     Регистрирует элемент.
        /// </summary>
        public virtual void RegistrationElement(object element)
        {
            // Duplicates are not checked; an element registered twice appears twice.
            elements.Add(element);
        }

        /// <summary>
        ///     Возвращает список элементов.
        /// </summary>
        protected List<T> GetElements<T>()
        {
            // Returns null rather than an empty list when nothing is registered yet.
            if (elements == null || elements.Count == 0)
            {
                return null;
            }

            return elements.OfType<T>().ToList();
        }

        /// <summary>
        ///     Возвращает элемент.
        /// </summary>
        protected T GetElement<T>()
        {
            // Проверяем данные.
            if (elements == null || elements.Count == 0)
            {
                LogModule.LogError("Ошибка! Список элементов либо пуст, либо непроинициализирован.");
                return default(T);
            }

            // Ищем элемент.
            try
            {
                // First throws when no element matches; the catch turns that into a logged error
                // and a default value.
                return elements.OfType<T>().First();
            }
            catch (Exception)
            {
                LogModule.LogError("Ошибка! Не обнаружен элемент типа " + typeof(T));
            }

            return default(T);
        }

        /// <summary>
        ///     Обновляет данные панели.
        /// </summary>
        protected virtual void Refresh()
        {
            // Получаем данные.
            User = SettingsModule.User;

            // Отправляем сообщение.
            RefreshPanel.Send();
            // The header is refreshed along with every panel refresh.
            Messages.UI.RefreshHeader.Send();
        }
    }
}
