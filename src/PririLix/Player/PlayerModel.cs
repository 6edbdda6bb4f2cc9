/*
 * Holds the player robot's live state: stick input, boost multipliers, the body transform, and the
 * four weapon mounts with their spawned weapons. Initialize subscribes to the input, boost and
 * body messages, finds the slot and laser children by name, and takes the user's current robot. It
 * then sets IsInitialize and sends an armor value of 1.0. SetWeapons, called afterwards, swaps the
 * weapon object in each slot for a new instance of the prefab fetched by ID. The message handlers
 * only overwrite fields, and the body transform is handed back to anyone who requests it.
 */
using PririLix.Data;
using PririLix.Tools;
using UnityEngine;
using PririLix.Messages;
using PririLix.Core;
using PririLix.Core.Common;
using PririLix.Core.Modules;

namespace PririLix.Player
{
    /// <summary>
    ///     Модель робота игрока.
    /// </summary>
    public class PlayerModel : Model<PlayerModel>
    {
        /// <summary>
        ///     Вектор базового напрвления движения корпуса робота.
        /// </summary>
        public Vector3 BaseDirection = Vector3.forward;

        /// <summary>
        ///     Коэффициент значения урона.
        /// </summary>
        public float DamageMultiplier = 1.0f;

        /// <summary>
        ///     Вращение головы робота.
        /// </summary>
        public Quaternion HeadRotation;

        /// <summary>
        ///     Данные с стика управления.
        /// </summary>
        public Vector2 MotionStickData;

        /// <summary>
        ///     Данные с стика поворота.
        /// </summary>
        public Vector2 RotationStickData;

        /// <summary>
        ///     Коэффициент значения скорости.
        /// </summary>
        public float SpeedMultiplier = 1.0f;

        /// <summary>
        ///     Трансформ позиции первого оружия.
        /// </summary>
        public Transform WeaponSlot1;

        /// <summary>
        ///     Трансформ позиции второго оружия.
        /// </summary>
        public Transform WeaponSlot2;

        /// <summary>
        ///     Трансформ позиции третьего оружия.
        /// </summary>
        public Transform WeaponSlot3;

        /// <summary>
        ///     Трансформ позиции четвертого оружия.
        /// </summary>
        public Transform WeaponSlot4;

        /// <summary>
        ///     Инстанцирированный объект первого оружия.
        /// </summary>
        public GameObject Weapon1;

        /// <summary>
        ///     Инстанцирированный объект второго оружия.
        /// </summary>
        public GameObject Weapon2;

        /// <summary>
        ///     Инстанцирированный объект третьего оружия.
        /// </summary>
        public GameObject Weapon3;

        /// <summary>
        ///     Инстанцирированный объект четвертого оружия.
        /// </summary>
        public GameObject Weapon4;
        /// <summary>
        /// Set only by the BodyTransform message, not found by name in Initialize like the slots.
        /// </summary>
        private Transform bodyTransform;
        private Transform laser1;
        private Transform laser2;
        /// <summary>
        /// The user's current robot, read once in Initialize; if it is null, SetWeapons falls back
        /// to a default weapon in slot 1.
        /// </summary>
        private RobotRow _robot;

        #region Circuit

        /// <summary>
        /// Subscribes before the lookups so input and boost values are stored from this point on;
        /// IsInitialize is set only after the slots, lasers and robot are in place.
        /// </summary>
        protected override void Initialize()
        {
            LogModule.LogMessage("Старт инициализации модели робота.");

            base.Initialize();

            //Подписки
            Main.ChangeGameState.Subscribe(OnChangeGameState);
            // Stick handlers only store the latest vector in the public fields, replacing the
            // previous one.
            Messages.UI.MotionStickData.Subscribe(OnMotionStickData);
            Messages.UI.RotationStickData.Subscribe(OnRotationStickData);
            // Boost handlers overwrite SpeedMultiplier and DamageMultiplier with the sent value
            // instead of combining it with the current one.
            Messages.Boosts.SpeedUp.Subscribe(OnSpeedUp);
            Messages.Boosts.DamageUp.Subscribe(OnDamageUp);
            Messages.Player.BodyTransform.Subscribe(OnBodyTransform);
            // Subscribes a function that returns the stored body transform, answering requests on
            // this message.
            Messages.Player.GetPlayerBodyTransform.Subscribe(OnGetPlayerBodyTransform);

            //Получение данных с объекта
            WeaponSlot1 = Utils.FindInChildrenByName(gameObject, "Slot1").transform;
            if (WeaponSlot1 == null)
            {
                LogModule.LogError("Ошибка! Не найден объект позиции оружия в первом слоте.");
            }
            WeaponSlot2 = Utils.FindInChildrenByName(gameObject, "Slot2").transform;
            if (WeaponSlot2 == null)
            {
                LogModule.LogError("Ошибка! Не найден объект позиции оружия во втором слоте.");
            }
            WeaponSlot3 = Utils.FindInChildrenByName(gameObject, "Slot3").transform;
            if (WeaponSlot3 == null)
            {
                LogModule.LogError("Ошибка! Не найден объект позиции оружия в третьем слоте.");
            }
            WeaponSlot4 = Utils.FindInChildrenByName(gameObject, "Slot4").transform;
            if (WeaponSlot4 == null)
            {
                LogModule.LogError("Ошибка! Не найден объект позиции оружия в четвертом слоте.");
            }
            laser1 = Utils.FindInChildrenByName(gameObject, "Laser1").transform;
            if (laser1 == null)
            {
                LogModule.LogError("Ошибка! Не найден объект позиции левого лазера.");
            }
            laser2 = Utils.FindInChildrenByName(gameObject, "Laser2").transform;
            if (laser2 == null)
            {
                LogModule.LogError("Ошибка! Не найден объект позиции правого лазера.");
            }

            // Read once here, so a later change to the user's robot reaches SetWeapons only after
            // Initialize runs again.
            _robot = SettingsModule.User.Robot.Current;

            // Set after every lookup, so the flag marks a model whose slots and robot have already
            // been read.
            IsInitialize = true;

            //Установка брони робота.
            Messages.Player.PlayerArmor.Send(1.0f);

            LogModule.LogMessage("Инициализация модели робота успешно завершена.");
        }

        /// <summary>
        /// Requires Initialize first, since it reads the slot transforms and _robot. Slots are
        /// handled in order 1 to 4, and any failed prefab fetch or instantiation returns at once,
        /// leaving the later slots as they were.
        /// </summary>
        public void SetWeapons()
        {
            // With no robot, only slot 1 is filled, using the weapon with ID 1; slots 2 to 4 keep
            // whatever they held.
            if (_robot == null)
            {
                //Устанавливаю оружие по умолчанию

                var weapon1Prefab = Messages.Resources.GetWeaponPrefab.Request(1);

                if (weapon1Prefab == null)
                {
                    LogModule.LogError("Ошибка! Не удалось получить префаб оружия, для первого оружейного слота.");
                    return;
                }

                // Unity defers Destroy until after the current update, so the old weapon stays in
                // the scene for the rest of this frame.
                Object.Destroy(Weapon1);

                // Spawned at the slot's world position and rotation, then parented below it;
                // SetParent keeps that world pose by default.
                Weapon1 = Object.Instantiate(weapon1Prefab, WeaponSlot1.position, WeaponSlot1.rotation);

                if (Weapon1 == null)
                {
                    LogModule.LogError("Ошибка! Не удалось инстанцировать оружие, для первого оружейного слота.");
                    return;
                }

                // Instantiate names the copy with a "(Clone)" suffix, and this restores the plain
                // prefab name.
                Weapon1.name = weapon1Prefab.name;
                Weapon1.transform.SetParent(WeaponSlot1);
            }
            else
            {
                //Устанавливаю оружие основываясь на данных робота.

                if (_robot.WeaponSlots[0].Weapon.WeaponID != 0)
                {
                    // Reached only for a nonzero WeaponID; a slot with ID 0 is skipped and keeps
                    // any weapon object already in it.
                    var weapon1Prefab = Messages.Resources.GetWeaponPrefab.Request(_robot.WeaponSlots[0].Weapon.WeaponID);

                    if (weapon1Prefab == null)
                    {
                        LogModule.LogError("Ошибка! Не удалось получить префаб оружия, для первого оружейного слота.");
                        return;
                    }

                    // The old weapon is destroyed only after the prefab fetch succeeds, so a
                    // failed fetch leaves it in place.
                    Object.Destroy(Weapon1);

                    Weapon1 = Object.Instantiate(weapon1Prefab, WeaponSlot1.position, WeaponSlot1.rotation);

                    if (Weapon1 == null)
                    {
                        LogModule.LogError("Ошибка! Не удалось инстанцировать оружие, для первого оружейного слота.");
                        return;
                    }

                    Weapon1.name = weapon1Prefab.name;
                    Weapon1.transform.SetParent(WeaponSlot1);
                }

                // WeaponSlots is indexed 0 to 3 without a length check, so the robot must carry at
                // least four slot entries.
                if (_robot.WeaponSlots[1].Weapon.WeaponID != 0)
                {
                    var weapon2Prefab = Messages.Resources.GetWeaponPrefab.Request(_robot.WeaponSlots[1].Weapon.WeaponID);

                    if (weapon2Prefab == null)
                    {
                        LogModule.LogError("Ошибка! Не удалось получить префаб оружия, для второго оружейного слота.");
                        return;
                    }

                    Object.Destroy(Weapon2);

                    Weapon2 = Object.Instantiate(weapon2Prefab, WeaponSlot2.position, WeaponSlot2.rotation);

                    if (Weapon2 == null)
                    {
                        LogModule.LogError("Ошибка! Не удалось инстанцировать оружие, для второго оружейного слота.");
                        return;
                    }

                    Weapon2.name = weapon2Prefab.name;
                    Weapon2.transform.SetParent(WeaponSlot2);
                }

                // A failure in slot 1 or 2 returned earlier, so slot 3 is reached only once both
                // earlier slots are settled.
                if (_robot.WeaponSlots[2].Weapon.WeaponID != 0)
                {
                    var weapon3Prefab = Messages.Resources.GetWeaponPrefab.Request(_robot.WeaponSlots[2].Weapon.WeaponID);

                    if (weapon3Prefab == null)
                    {
                        LogModule.LogError("Ошибка! Не удалось получить префаб оружия, для третьего оружейного слота.");
                        return;
                    }

                    Object.Destroy(Weapon3);

                    Weapon3 = Object.Instantiate(weapon3Prefab, WeaponSlot3.position, WeaponSlot3.rotation);

                    if (Weapon3 == null)
                    {
                        LogModule.LogError("Ошибка! Не удалось инстанцировать оружие, для третьего оружейного слота.");
                        return;
                    }

                    Weapon3.name = weapon3Prefab.name;
                    Weapon3.transform.SetParent(WeaponSlot3);
                }

                // Slot 4 pairs index 3 with WeaponSlot4 and Weapon4, following the same order:
                // fetch the prefab, destroy the old weapon, then spawn.
                if (_robot.WeaponSlots[3].Weapon.WeaponID != 0)
                {
                    var weapon4Prefab = Messages.Resources.GetWeaponPrefab.Request(_robot.WeaponSlots[3].Weapon.WeaponID);

                    if (weapon4Prefab == null)
                    {
                        LogModule.LogError("Ошибка! Не удалось получить префаб оружия, для четвертого оружейного слота.");
                        return;
                    }

                    Object.Destroy(Weapon4);

                    Weapon4 = Object.Instantiate(weapon4Prefab, WeaponSlot4.position, WeaponSlot4.rotation);

                    if (Weapon4 == null)
                    {
                        LogModule.LogError("Ошибка! Не удалось инстанцировать оружие, для четвертого оружейного слота.");
                        return;
                    }

                    Weapon4.name = weapon4Prefab.name;
                    Weapon4.transform.SetParent(WeaponSlot4);
                }
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        ///     Обрабатывает смену состояния игры.
        /// </summary>
        private void OnChangeGameState(GameStates prevStates, GameStates curState)
        {
        }

        /// <summary>
        /// Stores the transform sent on BodyTransform; a later message replaces it.
        /// </summary>
        private void OnBodyTransform(Transform _bodyTransform)
        {
            bodyTransform = _bodyTransform;
        }

        /// <summary>
        /// Overwrites rather than stacks: two DamageUp messages of 2.0 leave DamageMultiplier at
        /// 2.0, not 4.0.
        /// </summary>
        private void OnDamageUp(float value)
        {
            DamageMultiplier = value;
        }

        private void OnMotionStickData(Vector2 data)
        {
            MotionStickData = data;
        }

        private void OnRotationStickData(Vector2 data)
        {
            RotationStickData = data;
        }

        private void OnSpeedUp(float value)
        {
            SpeedMultiplier = value;
        }

        /// <summary>
        /// Answers GetPlayerBodyTransform requests and returns null until a BodyTransform message
        /// has arrived.
        /// </summary>
        private Transform OnGetPlayerBodyTransform()
        {
            return bodyTransform;
        }

        #endregion
    }
}
