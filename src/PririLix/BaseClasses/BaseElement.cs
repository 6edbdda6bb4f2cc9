using UnityEngine;
using UnityEngine.EventSystems;
using PririLix.Core.Common;
using PririLix.Core.Modules;

namespace PririLix.BaseClasses
{
    /// <summary>
    ///     Базовый класс элемента (PointerDown, PointerUp, BeginDrag, Drag, EndDrag, Drop).
    /// </summary>
    public class BaseElement<T> : MonoBehaviour,
        IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler where T : BasePanel
    {
        /// <summary>
        ///     Флаг.
        /// </summary>
        protected bool isInitialized;

        /// <summary>
        ///     Флаг быстрого нажатия.
        /// </summary>
        private bool isDoubleClick;

        /// <summary>
        ///     Сообщение.
        /// </summary>
        public Core.Message<PointerEventData> BeginDrag = new Core.Message<PointerEventData>();

        /// <summary>
        ///     Сообщение.
        /// </summary>
        public Core.Message<PointerEventData> DoubleClick = new Core.Message<PointerEventData>();

        /// <summary>
        ///     Сообщение.
        /// </summary>
        public Core.Message<PointerEventData> Down = new Core.Message<PointerEventData>();

        /// <summary>
        ///     Сообщение.
        /// </summary>
        public Core.Message<PointerEventData> Drag = new Core.Message<PointerEventData>();

        /// <summary>
        ///     Сообщение.
        /// </summary>
        public Core.Message<PointerEventData> Drop = new Core.Message<PointerEventData>();

        /// <summary>
        ///     Сообщение.
        /// </summary>
        public Core.Message<PointerEventData> EndDrag = new Core.Message<PointerEventData>();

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
        public Core.Message<PointerEventData> Up = new Core.Message<PointerEventData>();

        /// <summary>
        ///     Таймер.
        /// </summary>
        private readonly Timer doubleClickTimer = new Timer();

        /// <summary>
        ///     Задержка таймера.
        /// </summary>
        protected float doubleClickDelay = 0.25F;

        #region Circuit

        /// <summary>
        /// Each frame advances the timer; when the delay runs out the next press starts a new pair
        /// instead of finishing a double click.
        /// </summary>
        protected virtual void Update()
        {
            if (doubleClickTimer.IsTime(Time.deltaTime))
            {
                isDoubleClick = false;
            }
        }

        /// <summary>
        /// Subscribing in Awake lets the element catch the panel's initialize message sent from its
        /// Start.
        /// </summary>
        protected void Awake()
        {
            // Подписываемся.
            Base.GetMessage<T>().
                Subscribe(Initialize);
        }

        protected virtual void Initialize(BasePanel panel)
        {
            // Получаем данные.
            Panel = (T)panel;

            // Ищем панель.
            if (Panel == null)
            {
                LogModule.LogError("Error! Failed to get panel.");
                return;
            }

            // Подписываемся.
            Panel.RefreshPanel.Subscribe(Refresh);

            // Lock values sent before initialization are dropped.
            Panel.LockPanel.Subscribe(value =>
            {
                // Проверяем инициализацию.
                if (!isInitialized)
                {
                    return;
                }

                // Получаем данные.
                IsPanelLock = value;
            });

            // Регистрируемся.
            Panel.RegistrationElement(this);
        }

        #endregion

        /// <summary>
        ///     Обновляет данные панели.
        /// </summary>
        public virtual void Refresh()
        {}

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

            if (!IsPanelLock || isUnlockedButton)
            {
                BeginDrag.Send(eventData);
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
                Drag.Send(eventData);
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
                Drop.Send(eventData);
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
                EndDrag.Send(eventData);
            }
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
                Down.Send(eventData);
            }

            // Double-click tracking runs even when the panel is locked, but DoubleClick is sent
            // only where Down is.
            if (!isDoubleClick)
            {
                isDoubleClick = true;

                // Сбрасываем таймер быстрого нажатия.
                doubleClickTimer.Start(doubleClickDelay);
            }
            else
            {
                // The flag is cleared, so a third fast press starts a new pair.
                isDoubleClick = false;
                if (!IsPanelLock || isUnlockedButton)
                {
                    DoubleClick.Send(eventData);
                }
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
                Up.Send(eventData);
            }
        }

        #endregion
    }
}
