using UnityEngine;
using UnityEngine.EventSystems;
using PririLix.Core.Modules;
using PririLix.Data;

namespace PririLix.BaseClasses
{
    /// <summary>
    ///     Базовый класс кнопки с объектом.
    /// </summary>
    public class BaseObjectButton<T, T0> : MonoBehaviour,
        IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler where T : BasePanel where T0 : BaseRow
    {
        /// <summary>
        ///     Ссылка на данные объекта.
        /// </summary>
        public T0 ButtonObject;

        /// <summary>
        ///     Флаг.
        /// </summary>
        protected bool isInitialized;

        /// <summary>
        ///     Модель пользователя.
        /// </summary>
        protected UserData User;

        /// <summary>
        ///     Сообщение.
        /// </summary>
        public Core.Message<BaseObjectButton<T, T0>, PointerEventData> BeginDrag = new Core.Message<BaseObjectButton<T, T0>, PointerEventData>();

        /// <summary>
        ///     Сообщение.
        /// </summary>
        public Core.Message<BaseObjectButton<T, T0>> Down = new Core.Message<BaseObjectButton<T, T0>>();

        /// <summary>
        ///     Сообщение.
        /// </summary>
        public Core.Message<BaseObjectButton<T, T0>, PointerEventData> Drag = new Core.Message<BaseObjectButton<T, T0>, PointerEventData>();

        /// <summary>
        ///     Сообщение.
        /// </summary>
        public Core.Message<BaseObjectButton<T, T0>, PointerEventData> Drop = new Core.Message<BaseObjectButton<T, T0>, PointerEventData>();

        /// <summary>
        ///     Сообщение.
        /// </summary>
        public Core.Message<BaseObjectButton<T, T0>, PointerEventData> EndDrag = new Core.Message<BaseObjectButton<T, T0>, PointerEventData>();

        /// <summary>
        ///     Флаг блокировки.
        /// </summary>
        private bool IsPanelLock;

        /// <summary>
        ///     Флаг разблокировки.
        /// </summary>
        private bool isUnlockedButton;

        /// <summary>
        ///     Панель.
        /// </summary>
        private T Panel;

        /// <summary>
        ///     Сообщение.
        /// </summary>
        public Core.Message<BaseObjectButton<T, T0>> Up = new Core.Message<BaseObjectButton<T, T0>>();

        #region Circuit

        /// <summary>
        /// Subscribes in Awake so the initialize message sent from the panel's Start is caught.
        /// </summary>
        protected void Awake()
        {
            // Подписываемся.
            Base.GetMessage<T>().
                Subscribe(Initialize);

            // Устанавливаем по умолчанию.
            User = SettingsModule.User;
        }

        /// <summary>
        /// Each initialize message sent by a panel of type T adds one more subscription and
        /// registration.
        /// </summary>
        protected virtual void Initialize(BasePanel panel)
        {
            // Получаем данные.
            User = SettingsModule.User;

            // Ищем панель.
            Panel = (T)panel;
            if (Panel == null)
            {
                LogModule.LogError("Error! Failed to get panel.");
                return;
            }

            // Подписываемся.
            Panel.LockPanel.Subscribe(OnPanelLock);
            // Refreshes are ignored until a subclass sets isInitialized.
            Panel.RefreshPanel.Subscribe(OnPanelRefresh);

            // Регистрируемся.
            Panel.RegistrationElement(this);
        }

        #endregion

        /// <summary>
        ///     Устанавливает данные объекта.
        /// </summary>
        public virtual void Postinitialize(T0 obj)
        {
            // The object is stored even when null; the error is only logged.
            ButtonObject = obj;
            if (ButtonObject == null)
            {
                LogModule.LogError("Ошибка! Не проинициализирован объект кнопки.");
            }
        }

        /// <summary>
        ///     Обновляет данные кнопки.
        /// </summary>
        public virtual void Refresh()
        {
            // Получаем данные.
            User = SettingsModule.User;
        }

        /// <summary>
        ///     Устанавливает значение разблокировки.
        /// </summary>
        public void SetUnblock(bool value)
        {
            isUnlockedButton = value;
        }

        #region Event Handlers

        /// <summary>
        ///     Обрабатывает событие: начало перемещения.
        /// </summary>
        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            // Проверяем инициализацию.
            if (!isInitialized)
            {
                return;
            }

            // Drag and drop messages carry this button, so a receiver can read ButtonObject from
            // the sender.
            if (!IsPanelLock || isUnlockedButton)
            {
                BeginDrag.Send(this, eventData);
            }
        }

        /// <summary>
        ///     Обрабатывает событие: перемещение.
        /// </summary>
        public virtual void OnDrag(PointerEventData eventData)
        {
            // Проверяем инициализацию.
            if (!isInitialized)
            {
                return;
            }

            if (!IsPanelLock || isUnlockedButton)
            {
                Drag.Send(this, eventData);
            }
        }

        /// <summary>
        ///     Обрабатывает событие: отпускание в месте.
        /// </summary>
        public virtual void OnDrop(PointerEventData eventData)
        {
            // Проверяем инициализацию.
            if (!isInitialized)
            {
                return;
            }

            if (!IsPanelLock || isUnlockedButton)
            {
                Drop.Send(this, eventData);
            }
        }

        /// <summary>
        ///     Обрабатывает событие: отпускание перемещение.
        /// </summary>
        public virtual void OnEndDrag(PointerEventData eventData)
        {
            // Проверяем инициализацию.
            if (!isInitialized)
            {
                return;
            }

            if (!IsPanelLock || isUnlockedButton)
            {
                EndDrag.Send(this, eventData);
            }
        }

        /// <summary>
        ///     Обрабатывает событие: смена состояния блокировки.
        /// </summary>
        private void OnPanelLock(bool value)
        {
            // Проверяем инициализацию.
            if (!isInitialized)
            {
                // A lock sent before initialization is lost, so the button keeps treating the
                // panel as unlocked.
                return;
            }

            // Получаем данные.
            IsPanelLock = value;
        }

        /// <summary>
        ///     Обрабатывает событие: обновление данных панели.
        /// </summary>
        private void OnPanelRefresh()
        {
            // Проверяем инициализацию.
            if (!isInitialized)
            {
                return;
            }

            // Получаем данные.
            Refresh();
        }

        /// <summary>
        ///     Обрабатывает событие: нажатие.
        /// </summary>
        public virtual void OnPointerDown(PointerEventData eventData)
        {
            // Проверяем инициализацию.
            if (!isInitialized)
            {
                return;
            }

            if (!IsPanelLock || isUnlockedButton)
            {
                Down.Send(this);

                // Only presses that reach subscribers make the click sound.
                SoundManager.PlaySound("Sound_Click_Button", false);
            }
        }

        /// <summary>
        ///     Обрабатывает событие: отпускание.
        /// </summary>
        public virtual void OnPointerUp(PointerEventData eventData)
        {
            // Проверяем инициализацию.
            if (!isInitialized)
            {
                return;
            }

            if (!IsPanelLock || isUnlockedButton)
            {
                Up.Send(this);
            }
        }

        #endregion
    }
}
