/*
 * Runs the bot waves of a fight. When the game state becomes Fight it collects the spawn points
 * tagged AIRespawn and the map's switched-on waves, then starts the first; a wave spawns up to
 * three bots after pauses, and each destroyed bot is replaced by one of the same profile until the
 * wave's NumberOfBots have been born, while a wave reporting IsComplete hands over to the next.
 * After the last wave, or when the player is destroyed, it waits three seconds, adds the gathered
 * experience and silver to the user, stores a score and sends GameOver. The Waves requests are
 * answered from the running totals and the current wave.
 */
using PririLix.AI;
using PririLix.Core.Modules.Resources;
using PririLix.Data;
using DalvoTra.Core;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PririLix.Core.Modules
{
    public class AIWavesModule : MonoBehaviour
    {
        /// <summary>
        /// Run totals for the result and the score, reset by Init at every fight start.
        /// </summary>
        public int NumberOfDestroyedBots { get; set; }
        public int NumberOfCompletedWaves { get; set; }

        public int QuantityOfBonusExperience { get; set; }
        public int QuantityOfBonusSilver { get; set; }
        public int QuantityOfBonusPoints { get; set; }

        List<GameObject> _respawnes;
        GameObject _aiRoot;
        LinkedList<WaveRow> _waves;
        /// <summary>
        /// Current wave node; it stays null when no wave of the map is switched on.
        /// </summary>
        LinkedListNode<WaveRow> _wave;

        private void Awake()
        {
            Messages.Main.ChangeGameState.Subscribe(OnChangeGameState);
            Messages.Player.PlayerDestroy.Subscribe(OnPlayerDestroy);
            Messages.Waves.GetCurrentExperience.Subscribe(OnGetCurrentExperience);
            Messages.Waves.GetCurrentSilver.Subscribe(OnGetCurrentSilver);
            Messages.Waves.GetCurrentWaveNumber.Subscribe(OnGetCurrentWaveNumber);
            Messages.Waves.GetBonusExperience.Subscribe(OnGetBonusExperience);
            Messages.Waves.GetBonusPoints.Subscribe(OnGetBonusPoints);
            Messages.AI.AIDestroy.Subscribe(OnAIDestroyed);
        }

        private void Init()
        {
            _aiRoot = GameObject.Find("AI") ?? new GameObject("AI");
            _respawnes = GameObject.FindGameObjectsWithTag("AIRespawn").ToList();
            if (_aiRoot == null || _respawnes == null || _respawnes.Count == 0)
            {
                LogModule.LogError("Ошибка инициализации волны " + _wave?.Value.WaveID + ".");
            }
            // Only waves with On set are taken, in the map's order; the linked list gives the
            // following wave through Next.
            _waves = new LinkedList<WaveRow>(SettingsModule.Map.Value.Waves.Where((w) => w.On));
            _wave = _waves.First;
            QuantityOfBonusExperience = 0;
            QuantityOfBonusSilver = 0;
            QuantityOfBonusPoints = 0;
            NumberOfDestroyedBots = 0;
            NumberOfCompletedWaves = 0;
        }

        IEnumerator StartWave()
        {
            // The counters live on the shared wave row, so they are reset before each start,
            // including a second fight on the same map.
            _wave.Value.BornBots = 0;
            _wave.Value.DestroyedBots = 0;

            // At most three bots appear at once; with NumberOfBots 5, three spawn here and the
            // other two come one by one as replacements in OnAIDestroyed.
            int startCount = _wave.Value.NumberOfBots;
            if (startCount > 3) startCount = 3;

            for (int i = 0; i < startCount; i++)
            {
                // The pause is waited before each of these bots, so with PauseBeforeWave 2 they
                // appear at about 2, 4 and 6 seconds, and StartWave is sent with the first.
                yield return new WaitForSeconds(_wave.Value.PauseBeforeWave);
                if (i == 0) Messages.Waves.StartWave.Send(_wave.Value.WaveID);

                // The integer Random.Range excludes its upper bound, so any entry of Bots can be
                // chosen.
                var botIndex = Random.Range(0, _wave.Value.Bots.Count);
                var botRow = _wave.Value.Bots[botIndex];

                var botProfile = SettingsModule.BotProfiles.FirstOrDefault((bp) => bp.ProfileID == botRow.ProfileID);

                SpawnBot(botProfile);
            }
        }

        Vector3 GetSpawnPosition()
        {
            if (_respawnes == null)
            {
                return Vector3.zero;
            }
            if (transform != null)
            {
                var position = _respawnes[Random.Range(0, _respawnes.Count)].transform.position;
                // The integer overload gives offsets from -10 to 9 on x and z, and the height is
                // set to 0.
                return new Vector3(position.x + Random.Range(-10, 10), 0f, position.z + Random.Range(-10, 10));
            }
            return Vector3.zero;
        }

        void SpawnBot(BotProfileRow botProfile)
        {
            // A missing prefab or a failed creation logs and returns before BornBots is raised, so
            // that bot is not counted.
            var robotPrefab = Messages.Resources.GetAIRobotPrefab.Request(botProfile.BotID, botProfile.BodyID);
            if (robotPrefab == null)
            {
                LogModule.LogError("Не найден префаб бота ID: " + botProfile.BotID + " ID корпуса: " +
                    botProfile.BodyID);
                return;
            }

            var robot = Instantiate(robotPrefab, GetSpawnPosition(), Quaternion.identity);

            if (robot == null)
            {
                LogModule.LogError("Ошибка создания робота, префаб ID: " + botProfile.BotID + " ID корпуса: " +
                    botProfile.BodyID);
                return;
            }

            robot.transform.SetParent(_aiRoot.transform);

            // The profile is stored on the robot so that its replacement in OnAIDestroyed uses the
            // same profile.
            robot.GetComponent<IdentifierRobot>().ProfileID = botProfile.ProfileID;

            robot.GetComponent<AIMotion>().Init(botProfile.Speed);
            robot.GetComponent<AIHeadRotation>().Init();
            robot.GetComponent<AISkinner>().Init(botProfile.SkinID);
            robot.GetComponent<AIWeapon>().Init(botProfile.Weapon1ID, botProfile.Weapon2ID, botProfile.Weapon3ID,
                botProfile.Weapon4ID, botProfile.MachinegunDamage, botProfile.ShotgunDamage, botProfile.RocketLauncherDamage);
            robot.GetComponent<AIDamage>().Init(botProfile.Health, botProfile.SkinID);
            robot.GetComponent<AIBoosts>().Init();

            _wave.Value.BornBots++;
        }

        IEnumerator WavesComplete()
        {
            // Delay before results and GameOver; switching to LoadHangar during it stops the
            // coroutine, so no result is written.
            yield return new WaitForSeconds(3);
            CalcResult();
            Messages.Main.GameOver.Send();
        }

        void CalcResult()
        {
            SettingsModule.User.Experience += QuantityOfBonusExperience;
            SettingsModule.User.Silver += QuantityOfBonusSilver;

            // Level before the new experience is applied, the first index the loop checks; a rise
            // from 2 to 4 checks Levels[2] and Levels[3].
            var level = SettingsModule.User.Level;
            var isNewLevel = SettingsModule.SetNewLevel();
            if (isNewLevel)
            {
                // The levels reached by this fight are walked, so each level's gold is paid only
                // once, also after a restart, where IsRewarded (not saved) is false again.
                for (var i = level; i < SettingsModule.User.Level; i++)
                {
                    if (!SettingsModule.Levels[i].IsRewarded)
                    {
                        SettingsModule.User.Gold += SettingsModule.Levels[i].BonusGold;
                        SettingsModule.Levels[i].IsRewarded = true;
                    }
                }
            }

            // One score row per fight, added to the user's list and saved together with the new
            // experience, silver and gold.
            var score = new ScoreRow()
            {
                PlayerName = "Player",
                Points = QuantityOfBonusPoints,
                Killed = NumberOfDestroyedBots,
                Waves = NumberOfCompletedWaves
            };

            SettingsModule.User.Score.Add(score);
            SettingsModule.SaveUser();
        }

        //Делегаты
        void OnChangeGameState(GameStates prevState, GameStates curState)
        {
            switch (curState)
            {
                case GameStates.Fight:
                    // An empty wave list is only logged; Init still runs and then no wave starts.
                    if (SettingsModule.Map.Value.Waves.Count == 0)
                    {
                        LogModule.LogError("Не назначены волны ботов.");
                    }

                    Init();
                    // With no wave switched on there is nothing to start.
                    if (_wave != null) StartCoroutine(StartWave());
                    break;
                case GameStates.LoadHangar:
                    // Leaving for the hangar stops pending spawns and the delayed game over.
                    StopAllCoroutines();
                    break;
            }
        }

        void OnPlayerDestroy()
        {
            // The current wave is counted as completed with the kills made so far; 4 kills at
            // BonusExperience 10 add 40 experience.
            NumberOfCompletedWaves++;
            NumberOfDestroyedBots += _wave.Value.DestroyedBots;
            QuantityOfBonusExperience += _wave.Value.DestroyedBots * _wave.Value.BonusExperience;
            QuantityOfBonusSilver += _wave.Value.DestroyedBots * _wave.Value.BonusSilver;
            StartCoroutine(WavesComplete());
        }

        int OnGetCurrentExperience()
        {
            return QuantityOfBonusExperience;
        }

        int OnGetCurrentSilver()
        {
            return QuantityOfBonusSilver;
        }

        int OnGetBonusExperience()
        {
            return _wave.Value.BonusExperience;
        }

        int OnGetBonusPoints()
        {
            return _wave.Value.BonusPoints;
        }

        int OnGetCurrentWaveNumber()
        {
            return _wave.Value.WaveID;
        }

        void OnAIDestroyed(GameObject obj, int score)
        {
            _wave.Value.DestroyedBots++;
            // Points are added per kill at once, while experience and silver are added only when a
            // wave ends.
            QuantityOfBonusPoints += _wave.Value.BonusPoints;

            if (_wave.Value.IsComplete)
            {
                NumberOfCompletedWaves++;
                NumberOfDestroyedBots += _wave.Value.DestroyedBots;
                QuantityOfBonusExperience += _wave.Value.DestroyedBots * _wave.Value.BonusExperience;
                QuantityOfBonusSilver += _wave.Value.DestroyedBots * _wave.Value.BonusSilver;

                LogModule.LogMessage("Wave " + NumberOfCompletedWaves + " finished.");

                // Reference comparison with the last node: the final wave ends the fight,
                // otherwise the next wave starts with reset counters.
                if (_wave == _waves.Last)
                {
                    StartCoroutine(WavesComplete());
                }
                else
                {
                    _wave = _wave.Next;
                    StartCoroutine(StartWave());
                }
            }
            else
            {
                // Once every bot of the wave has been born, a kill brings no replacement.
                if (_wave.Value.BornBots == _wave.Value.NumberOfBots)
                {
                    return;
                }

                // The replacement takes the destroyed bot's profile, not a random pick from the
                // wave's Bots.
                var profileID = obj.GetComponent<IdentifierRobot>().ProfileID;

                var botProfile = SettingsModule.BotProfiles.FirstOrDefault((bp) => bp.ProfileID == profileID);                

                SpawnBot(botProfile);
            }
        }
    }
}
