/*
 * Moves a bot over the NavMesh with a walk animation. Far from the player it walks to a target,
 * and it picks a new target once it is within 20 units of the current one. Before wave
 * PlayerVisibleOnWave that target is a random point near the world origin; from that wave on it is
 * the player's position. Inside ManeuvringDistance it walks to random points around the player
 * instead. Update idles until Init has found the player, and the player-destroyed message stops
 * the bot for good.
 */
using PririLix.Core.Modules;
using static PririLix.Messages.Player;
using UnityEngine;

namespace PririLix.AI
{
    [RequireComponent(typeof(NavMeshAgent))]
    [RequireComponent(typeof(Animation))]
    public class AIMotion : MonoBehaviour
    {
        #region Public fields

        //Дистанция на которой НПС будет маневрировать вокруг игрока
        public float ManeuvringDistance = 10f;
        //Дистанция маневра НПС
        public float ManeuvringOffset = 5f;
        /// <summary>
        /// Waves numbered below this make the bot roam random points; from this wave on it heads
        /// for the player.
        /// </summary>
        public int PlayerVisibleOnWave = 5;

        #endregion

        private NavMeshAgent _agent;
        private Transform _player;
        private Animation _anim;

        private Vector3 _target = Vector3.zero;
        private bool isManeuvring = false;
        private bool _isGameOver;

        /// <summary>
        /// Requested anew on every read, so the checks in Init and Update always use the current
        /// wave number.
        /// </summary>
        private int _currentWaveNumber => PririLix.Messages.Waves.GetCurrentWaveNumber.Request();

        private void Awake()
        {
            PlayerDestroy.Subscribe(OnPlayerDestroy);

            _agent = GetComponent<NavMeshAgent>();
            _anim = GetComponent<Animation>();

            // Setting Random.seed reseeds Unity's shared generator, so every later Random draw in
            // the game continues from this bot's instance ID.
            Random.seed = GetInstanceID();

            // The integer Range excludes its upper bound, so priorities fall between 1 and 98.
            _agent.avoidancePriority = Random.Range(1, 99);
        }

        public void Init(float speed)
        {
            _player = GameObject.FindGameObjectWithTag("Player").transform;
            _agent.speed = speed;
            _target = _currentWaveNumber < PlayerVisibleOnWave ? GetManeuvringPoint(Vector3.zero, 130) : _player.transform.position;
            _agent.SetDestination(_target);

            // Walk playback speed scales with agent speed; e.g. a speed of 4 gives 0.5.
            _anim["Walk"].speed = _agent.speed / 8f;
            _anim.CrossFade("Walk", 0.3f);
        }

        void Update()
        {
            if (_isGameOver) return;
            if (_player == null) return;

            if (_target != Vector3.zero) Debug.DrawLine(transform.position, _target, Color.blue);

            if (Vector3.Distance(transform.position, _player.transform.position) > ManeuvringDistance)
            {
                // Keeps the current target until the bot gets within 20 units of it.
                if (Vector3.Distance(transform.position, _target) > 20f) return;

                //Если игрок далече от НПС идем искать на местности
                _target = _currentWaveNumber < PlayerVisibleOnWave ? GetManeuvringPoint(Vector3.zero, 130) : _player.transform.position;
                _agent.SetDestination(_target);
            }
            else
            {
                if (!isManeuvring)
                {
                    //Если игрок на дистанции маневра - маневрировать вокруг игрока на точке как на окружности 
                    isManeuvring = true;
                    // GetManeuvringPoint also writes _target, so if the player later moves out of
                    // range, the 20-unit check measures against this point.
                    _agent.SetDestination(GetManeuvringPoint(_player.transform.position, ManeuvringDistance));
                }
                else
                {
                    // Clearing the flag makes the next frame in range choose a new point around
                    // the player.
                    if (_agent.remainingDistance <= ManeuvringOffset)
                    {
                        isManeuvring = false;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps sampling random points in a sphere of radius maneuvringDistance around
        /// basePosition until one lies within 1 unit of the NavMesh. It stores that hit in _target
        /// and returns it with y set to 0, and only returns zero once the game is over.
        /// </summary>
        private Vector3 GetManeuvringPoint(Vector3 basePosition, float maneuvringDistance)
        {
            while (!_isGameOver)
            {
                Vector3 randomDirection = basePosition + (Random.insideUnitSphere * maneuvringDistance);

                NavMeshHit hit;
                if (NavMesh.SamplePosition(randomDirection, out hit, 1f, ~0))
                {
                    _target = hit.position;
                    return new Vector3(hit.position.x, 0f, hit.position.z);
                }
            }

            return Vector3.zero;
        }

        public void Stop()
        {
            _agent.Stop();

            _anim.CrossFade("Stop", 0.3f);
        }

        public void Resume()
        {
            // Needs Init to have set _player.
            _agent.Resume();

            _agent.SetDestination(GetManeuvringPoint(_player.transform.position, ManeuvringDistance));

            _anim["Walk"].speed = _agent.speed / 8f;
            _anim.CrossFade("Walk", 0.3f);
        }

        private void OnPlayerDestroy()
        {
            // After this runs, Update returns early and GetManeuvringPoint returns zero without
            // sampling.
            Stop();

            _isGameOver = true;
        }

        private void OnDestroy()
        {
            PlayerDestroy.Unscribe(OnPlayerDestroy);
        }
    }
}
