using PririLix.Core.Common;
using PririLix.Core.Modules;
using PririLix.Messages;
using PririLix.Tools;
using UnityEngine;

namespace PririLix.Player.Modules
{
    // модуль движения робота 1 фиксированное расположение джостика (левый нижний угол)
    // и все действия с ним привязаны к левому углу экрана. Сколько не тапай по экрану не будет стрелочки.
    public class ModuleMotionFightMode1 : Module<PlayerModel>
    {
        private const float CrossfadeAnimSpeed = 0.5f;             // время "размазки" анимаций при переключнии
        public float BodyRotationSpeed = 1f;         // скорость поворота тела в сторону, куда двигаемся
        public float AnimCoeff;                      // коэффициент для выравнивания скоростей скорости движения и проигрывания анимаций при ходьбе
     
        private Animation _anim;
        private Rigidbody _rigidbody;
        private float _speed;
        private bool _isGameOver;

        /// <summary>
        /// Mode 1: the stick direction is relative to the camera, so pushing up moves toward where
        /// the camera looks.
        /// </summary>
        private void FixedUpdate()
        {
            if (!enabled || !IsInitialized || _isGameOver)
                return;

            if (model.MotionStickData.magnitude > 0f)
            {
                var angle = Utils.AngleAroundAxis(Vector3.forward, new Vector3(model.MotionStickData.x, 0f, model.MotionStickData.y), Vector3.up);
                // The stick angle is combined with the camera's heading only, so the body stays
                // upright whatever the camera's pitch or roll.
                var rot = Quaternion.Euler(0f, angle, 0f) * Quaternion.Euler(0f, Messages.Camera.GetCameraEuler.Request().y, 0f);
                // BodyRotationSpeed is in degrees per second. Example: 90 turns at most 1.8
                // degrees per 0.02 s step.
                transform.rotation = Quaternion.RotateTowards(transform.rotation, rot, Time.deltaTime * BodyRotationSpeed);
                
                // физическое перемещение
                var movePos = transform.forward * Time.deltaTime * _speed * model.SpeedMultiplier;
                // MovePosition keeps collisions, unlike setting the position. Forward speed is the
                // body speed times model.SpeedMultiplier.
                _rigidbody.MovePosition(transform.position + movePos);

                // A Walk still fading out under Idle is played again.
                if (_anim.IsPlaying("Walk") && !_anim.IsPlaying("Idle"))
                {
                    // Walk playback follows move speed. Example: speed 6 and AnimCoeff 3 play Walk
                    // at double speed. AnimCoeff 0 gives infinity.
                    _anim["Walk"].speed = _speed / AnimCoeff;
                }
                else
                {
                    _anim.Play("Walk");
                }

                // мы должны фиксировать поворот по жизнь, иначе вследствии мехвода не будет
                // возможным повернутся, и геймобж начнет туда/сюда дрыгаться
                if (_rigidbody.constraints != (RigidbodyConstraints.FreezePositionY
                                               | RigidbodyConstraints.FreezeRotationX
                                               | RigidbodyConstraints.FreezeRotationZ))
                    _rigidbody.constraints = (RigidbodyConstraints.FreezePositionY
                                                     | RigidbodyConstraints.FreezeRotationX
                                                     | RigidbodyConstraints.FreezeRotationZ);
                

            }
            else
            {
                _anim.CrossFade("Idle");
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
        }

        protected override void Start()
        {
            base.Start();
            
            _anim = GetComponent<Animation>();
            _rigidbody = GetComponent<Rigidbody>();
            // Read once from the settings; run-time changes go through model.SpeedMultiplier.
            _speed = SettingsModule.User.Body.Current.Speed; // для устранения влияния магнетита
            // Enabled in any mode but the hangar; the mode-change handler then turns it on only for
            // Fight1.
            enabled = !(Main.GetCurrentControlMode.Request() == ControlMode.Hangar);

            IsInitialized = true;
            LogModule.LogMessage("Инициализация модуля движения робота в режиме 1 успешно завершена.");
        }

        protected void OnChangeControlMode(ControlMode prevMode, ControlMode curMode)
        {
            if (!gameObject.activeSelf)
                return;

            // Other modes leave enabled as it is.
            switch (curMode)
            {
                case ControlMode.Fight1:
                    enabled = true;
                    break;
                case ControlMode.Fight2:
                    enabled = false;
                    break;
            }
        }

        private void OnGameOver()
        {
            // Stays set for good: FixedUpdate does nothing more for this robot, and the body is
            // fully frozen.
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
