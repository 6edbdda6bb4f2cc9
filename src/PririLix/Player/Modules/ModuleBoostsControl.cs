/*
 * Reacts to boost messages for the player robot. It spawns rocket volleys and mines, shows
 * medicine and magnetic-wave effects, and draws a laser sight from one of two arm mounts. Handlers
 * subscribe in Awake, unsubscribe in OnDestroy, and return early while the GameObject is inactive.
 * The laser state is shared: OnLasersightSlot picks the arm, OnLasersight sets the beam length and
 * visibility, and Update recomputes the beam ends every frame. Rocket volleys are parented under a
 * scene object named AmmoRoot, which Start finds or creates.
 */
using System.Collections;
using PririLix.Boosts;
using PririLix.Core.Common;
using PririLix.Core.Modules;
using PririLix.Messages;
using UnityEngine;

namespace PririLix.Player.Modules
{
    public class ModuleBoostsControl : Module<PlayerModel>
    {
        public GameObject MedicineEffectPrefab;
        public GameObject MagneticWaveEffectPrefab;
        public Transform LaserPos1;      // положение лазера на машине левая рука
        public Transform LaserPos2;      // положение лазера на машине правая рука

        // управление лазером
        private float _laserLenght = 1f; // длина лазерного луча
        private LineRenderer _laserRenderer;
        /// <summary>
        /// Slots 1 and 3 use LaserPos1 and slots 2 and 4 use LaserPos2. Any other value, including
        /// the initial 0, leaves the beam points untouched.
        /// </summary>
        private int _slotID;             // для определения к какой руке прицепить луч
        private GameObject _ammoRoot;

        protected override void Awake()
        {
            base.Awake();

            LogModule.LogMessage("Старт инициализации модуля управления бустами.");
            Messages.Boosts.RocketVolley.Subscribe(OnRocketVoley);
            Messages.Boosts.Mines.Subscribe(OnMines);
            Messages.Boosts.Medicine.Subscribe(OnMedicine);
            Messages.Boosts.MagneticWave.Subscribe(OnMagneticWave);
            Messages.Boosts.Lasersight.Subscribe(OnLasersight);
            Messages.Boosts.LasersightSlot.Subscribe(OnLasersightSlot);

            _laserRenderer = GetComponent<LineRenderer>();
        }

        protected override void Start()
        {
            base.Start();

            // Disabling here stops only Update, which draws the laser; the message handlers still
            // run.
            enabled = !(Main.GetCurrentControlMode.Request() == ControlMode.Hangar);
            _ammoRoot = GameObject.Find("AmmoRoot") ?? new GameObject("AmmoRoot");

            IsInitialized = true;
            LogModule.LogMessage("Инициализация модуля управления бустами успешно завершена.");
        }

        /// <summary>
        /// Drops mines one every 0.2 s, fanning them from 90° to 270° about the robot's Y axis. For
        /// example, quantity 3 gives deltaAngle 180/2 = 90, so the angles are 90, 180 and 270. Each
        /// mine starts 10 units above and 1.7 units behind the robot. It gets an impulse of 90
        /// along the up vector tilted 45° about X and turned by angle, in the robot's frame.
        /// </summary>
        private IEnumerator Mines(float damage, float quantity)
        {
            var angle = 90f;
            for (int i = 0; i < quantity; i++)
            {
                // The robot's position is read on every iteration, so mines follow the robot if it
                // moves during the 0.2 s gaps.
                var startPos = new Vector3(transform.position.x, transform.position.y + 10f, transform.position.z);
                var deltaAngle = 180f / (quantity - 1f);
                var go = Instantiate(Messages.Resources.GetBoostPrefab.Request(2), startPos - transform.forward * 1.7f, transform.rotation);
                if (go == null)
                    continue;
                var boost = go.GetComponent<BoostMine>();
                boost.gameObject.layer = LayerMask.NameToLayer("PlayerProjectiles");
                boost.Damage = damage;
                var rot = transform.rotation * Quaternion.Euler(new Vector3(45f, angle, 0f));
                go.GetComponent<Rigidbody>().AddForce(rot * Vector3.up * 90f, ForceMode.Impulse);
                angle += deltaAngle;

                yield return new WaitForSeconds(0.2f);
            }
        }

        /// <summary>
        /// Each frame the beam runs from the chosen mount along its forward axis. It ends at the
        /// first raycast hit within _laserLenght, or at full length when nothing is hit. For
        /// example, length 20 with a wall 7 units ahead ends the beam 7 units out.
        /// </summary>
        private void Update()
        {
            if (_slotID == 1 || _slotID == 3)
            {
                _laserRenderer.SetPosition(0, LaserPos1.position);
                RaycastHit hit;
                if (Physics.Raycast(LaserPos1.position, LaserPos1.forward, out hit, _laserLenght))
                {
                    _laserRenderer.SetPosition(1, LaserPos1.position + LaserPos1.forward * hit.distance);
                }
                else
                {
                    _laserRenderer.SetPosition(1, LaserPos1.position + LaserPos1.forward * _laserLenght);
                }
            }

            if (_slotID == 2 || _slotID == 4)
            {
                _laserRenderer.SetPosition(0, LaserPos2.position);
                RaycastHit hit;
                if (Physics.Raycast(LaserPos2.position, LaserPos2.forward, out hit, _laserLenght))
                {
                    _laserRenderer.SetPosition(1, LaserPos2.position + LaserPos2.forward * hit.distance);
                }
                else
                {
                    _laserRenderer.SetPosition(1, LaserPos2.position + LaserPos2.forward * _laserLenght);
                }
            }
            _laserRenderer.SetWidth(2f, 2f);
        }

        private void OnLasersightSlot(int slotID)
        {
            if (!gameObject.activeSelf)
                return;
            _slotID = slotID;
        }

        /// <summary>
        /// lenght becomes the raycast distance used in Update. activeBoost only toggles visibility,
        /// so Update keeps computing beam points while the beam is hidden.
        /// </summary>
        private void OnLasersight(float lenght, bool activeBoost)
        {
            if (!gameObject.activeSelf)
                return;
            _laserLenght = lenght;
            _laserRenderer.enabled = activeBoost;
        }

        private void OnMedicine(float value)
        {
            if (!gameObject.activeSelf)
                return;
            // The effect is rotated -90° about X and parented to the robot so it follows the
            // robot.
            var go = Instantiate(MedicineEffectPrefab, transform.position, Quaternion.Euler(new Vector3(-90f, 0f, 0f)));
            if (go != null)
                go.transform.SetParent(transform);
        }

        private void OnMines(float damage, float quantity)
        {
            if (!gameObject.activeSelf)
                return;
            // The mines come from a coroutine on this component, so spawning stops if the
            // component's GameObject is destroyed or deactivated.
            StartCoroutine(Mines(damage, quantity));
        }

        private void OnRocketVoley(float damage, float speed)
        {
            if (!gameObject.activeSelf)
                return;
            // The volley starts 5 units in front of the player's head, facing the way the head
            // faces.
            var head = Messages.Player.GetPlayerHeadTransform.Request();
            var go = Instantiate(Messages.Resources.GetBoostPrefab.Request(1), head.position + head.transform.forward * 5f, head.rotation);

            if (go == null)
                return;
            go.transform.SetParent(_ammoRoot.transform);
            go.layer = LayerMask.NameToLayer("PlayerProjectiles");
            // One volley prefab can hold several rockets; each flies on as its own shot, with the
            // speed set before Init receives the damage, and the empty volley goes.
            foreach (var rocket in go.GetComponentsInChildren<Ammo>())
            {
                rocket.transform.SetParent(_ammoRoot.transform);
                rocket.Speed = speed;
                rocket.Init(damage);
            }
            Destroy(go);
        }

        private void OnMagneticWave(float range, float freeze)
        {
            if (!gameObject.activeSelf)
                return;
            // The wave spawns half a unit above the robot with the prefab's own rotation and is
            // parented to the robot so it moves with it.
            var go = Instantiate(MagneticWaveEffectPrefab, transform.position + new Vector3(0f, 0.5f, 0f), MagneticWaveEffectPrefab.transform.rotation);
            if (go == null)
                return;
            go.transform.SetParent(transform);

            SoundManager.PlaySound("Sound_Boost_Magnetic_Wave", false);
        }

        private void OnDestroy()
        {
            Messages.Boosts.RocketVolley.Unscribe(OnRocketVoley);
            Messages.Boosts.Mines.Unscribe(OnMines);
            Messages.Boosts.Medicine.Unscribe(OnMedicine);
            Messages.Boosts.MagneticWave.Unscribe(OnMagneticWave);
            Messages.Boosts.Lasersight.Unscribe(OnLasersight);
            Messages.Boosts.LasersightSlot.Unscribe(OnLasersightSlot);
        }
    }
}
