using UnityEngine;
using UnityEngine.EventSystems;
using PririLix.Core.Modules;
using PririLix.Data;

namespace PririLix.BaseClasses
{
    /// <summary>
    ///     Базовый класс кнопки навигации.
    /// </summary>
    public class BaseNavigateButton<T> : MonoBehaviour,
        IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler where T : BasePanel
    {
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
        public Core.Message BeginDrag = new Core.Message();

        /// <summary>
        ///     Сообщение.
        /// </summary>
        public Core.Message Down = new Core.Message();

        /// <summary>
        ///     Сообщение.
        /// </summary>
        public Core.Message Drag = new Core.Message();

        /// <summary>
        ///     Сообщение.
        /// </summary>
        public Core.Message Drop = new Core.Message();

        /// <summary>
        ///     Сообщение.
        /// </summary>
        public Core.Message EndDrag = new Core.Message();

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
        public Core.Message Up = new Core.Message();

        #region Circuit

        /// <summary>
        /// Subscribes in Awake so the panel's initialize message, sent from the panel's Start, is
        /// not missed.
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
        /// Runs whenever any panel of type T sends its initialize message; each send adds another
        /// subscription and another registration.
        /// </summary>
        protected virtual void Initialize(BasePanel panel)
        {
            // Получаем данные.
            User = SettingsModule.User;

            // Ищем панель.
            Panel = (T)panel;
            // The cast throws on a wrong panel type rather than yielding null, so this only
            // catches a null panel.
            if (Panel == null)
            {
                LogModule.LogError("Error! Failed to get panel.");
                return;
            }

            // Подписываемся.
            Panel.
                LockPanel.Subscribe(OnPanelLock);
            Panel.
                RefreshPanel.Subscribe(OnPanelRefresh);

            // Регистрируемся.
            Panel.RegistrationElement(this);
        }

        #endregion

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

            // Input passes when the panel is unlocked, or when this button was explicitly
            // unblocked to stay usable while a window locks the panel.
            if (!IsPanelLock || isUnlockedButton)
            {
                BeginDrag.Send();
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
                Drag.Send();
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
                Drop.Send();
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
                EndDrag.Send();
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
                // Lock changes before initialization are dropped, so a panel locked early is still
                // seen as unlocked here.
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
                Down.Send();

                // The click sound plays only on presses that get through the lock.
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
                Up.Send();
            }
        }

        #endregion
    }
}
