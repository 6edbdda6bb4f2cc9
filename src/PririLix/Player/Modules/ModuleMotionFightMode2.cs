/*
 * Moves the robot from the motion stick while the Fight2 control mode is active. On each physics
 * step with stick input, it turns the body toward the stick direction, moves the Rigidbody forward
 * by speed times SpeedMultiplier, drives the Walk animation and leaves yaw unfrozen. Without
 * input, it cross-fades to Idle and freezes all rotation. Start enables it in any mode but the
 * hangar, and later mode changes turn it on for Fight2 and off for Fight1. GameOver stops it for
 * good with a Stop animation.
 */
using PririLix.Core.Common;
using PririLix.Core.Modules;
using PririLix.Messages;
using PririLix.Tools;
using UnityEngine;

namespace PririLix.Player.Modules
{
    // модуль движения робота в режиме 2, управление камерой смещением мышки, камера вращается вокург
    // Body в расстоянии 9
    public class ModuleMotionFightMode2 : Module<PlayerModel>
    {
        private const float CrossfadeAnimSpeed = 0.5f;             // время "размазки" анимаций при переключнии
        public float BodyRotationSpeed = 1f;         // скорость поворота тела в сторону, куда двигаемся
        public float AnimCoeff;                      // коэффициент для выравнивания скоростей скорости движения и проигрывания анимаций при ходьбе
     
        private Animation _anim;
        private Rigidbody _rigidbody;
        /// <summary>
        /// The base speed is read once from the current body settings. Runtime changes arrive
        /// through model.SpeedMultiplier instead.
        /// </summary>
        private float _speed;
        /// <summary>
        /// Set only by OnGameOver and never cleared, so FixedUpdate stays idle afterward.
        /// </summary>
        private bool _isGameOver;

        private void FixedUpdate()
        {
            if (!enabled || !IsInitialized || _isGameOver)
                return;
            
            if (model.MotionStickData.magnitude > 0f)
            {
                // The stick vector, laid in the XZ plane, goes through Utils.AngleAroundAxis, and
                // the result is used directly as the world yaw. Unlike ModuleMotionFightMode1, no
                // camera heading is added.
                var angle = Utils.AngleAroundAxis(Vector3.forward, new Vector3(model.MotionStickData.x, 0f, model.MotionStickData.y), Vector3.up);
                var rot = Quaternion.Euler(0f, angle, 0f);
                // The body turns at most BodyRotationSpeed degrees per second. For example, 180 at
                // a 0.02 s step turns it 3.6°.
                transform.rotation = Quaternion.RotateTowards(transform.rotation, rot, Time.deltaTime * BodyRotationSpeed);

                // физическое перемещение
                var movePos = transform.forward * Time.deltaTime * _speed * model.SpeedMultiplier;
                transform.GetComponent<Rigidbody>().MovePosition(transform.position + movePos);

                // A Walk still fading out under Idle is played again.
                if (_anim.IsPlaying("Walk") && !_anim.IsPlaying("Idle"))
                {
                    // Walk playback rate scales with movement speed. For example, speed 6 with
                    // AnimCoeff 3 plays Walk at double rate.
                    _anim["Walk"].speed = _speed / AnimCoeff;
                }
                else
                {
                    _anim.Play("Walk");
                }

                // Y rotation is left free while moving so RotateTowards can turn the body, while Y
                // position and X/Z tilt stay locked.
                _rigidbody.constraints = (RigidbodyConstraints.FreezePositionY
                                              | RigidbodyConstraints.FreezeRotationX
                                              | RigidbodyConstraints.FreezeRotationZ);
                Messages.Player.BodyTransform.Send(transform);

            }
            else
            {
                _anim.CrossFade("Idle");
                // At rest yaw is frozen too, so collisions cannot spin the idle robot.
                _rigidbody.constraints = (RigidbodyConstraints.FreezePositionY
                                             | RigidbodyConstraints.FreezeRotationX
                                             | RigidbodyConstraints.FreezeRotationY
                                             | RigidbodyConstraints.FreezeRotationZ);
            }

            Messages.Player.BodyTransform.Send(transform);

        }

        protected override void Awake()
        {
            base.Awake();
            LogModule.LogMessage("Старт инициализации модуля движения робота в режиме 1.");
            Main.ChangeControlMode.Subscribe(OnChangeControlMode);
            Main.GameOver.Subscribe(OnGameOver);

            // The components are cached in Awake, so OnGameOver can use them even if it fires
            // before Start.
            _anim = GetComponent<Animation>();
            _rigidbody = GetComponent<Rigidbody>();
            _speed = SettingsModule.User.Body.Current.Speed; // для устранения влияния магнетита
        }

        protected override void Start()
        {
            base.Start();
            enabled = !(Main.GetCurrentControlMode.Request() == ControlMode.Hangar);
            IsInitialized = true;
            LogModule.LogMessage("Инициализация модуля движения робота в режиме 1 успешно завершена.");
        }

        protected void OnChangeControlMode(ControlMode prevMode, ControlMode curMode)
        {
            if (!gameObject.activeSelf)
                return;

            // Only Fight1 and Fight2 change the state; other modes leave enabled as it is.
            switch (curMode)
            {
                case ControlMode.Fight1:
                    enabled = false;
                    break;
                case ControlMode.Fight2:
                    enabled = true;
                    break;
            }
        }

        /// <summary>
        /// Locks all rotation as in the idle state and plays Stop. _isGameOver then keeps
        /// FixedUpdate from overriding this.
        /// </summary>
        private void OnGameOver()
        {
            _isGameOver = true;
            _anim.CrossFade("Stop");
            _rigidbody.constraints = (RigidbodyConstraints.FreezePositionY
                                              | RigidbodyConstraints.FreezeRotationX
                                              | RigidbodyConstraints.FreezeRotationY
                                              | RigidbodyConstraints.FreezeRotationZ);
        }

        private void OnDestroy()
        {
            Main.ChangeControlMode.Unscribe(OnChangeControlMode);
            Main.GameOver.Unscribe(OnGameOver);
        }
    }
}
