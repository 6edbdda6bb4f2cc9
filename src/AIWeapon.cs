/*
 * Drives a bot's guns by filling up to four weapon slots with gun prefabs and giving each gun a
 * firing coroutine. Init subscribes to the player-destroyed and pause messages, then creates a
 * weapon per slot from its ID. Every frame, Update casts a ray from each gun's muzzle and raises
 * that slot's fire flag when the first thing hit is on the PlayerController layer within
 * AttackDistance. The coroutines poll their slot's flag and spawn pooled ammo through UnitManager.
 * Pause stops the sounds, and player death stops both the sounds and all coroutines; with On
 * false, Init and the handlers do nothing.
 */
using PririLix.Core.Modules;
using PririLix.Messages;
using static PririLix.Messages.Player;
using PririLix.Weapons;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AIWeapon : MonoBehaviour
{
    // Выключает управление оружием и расчеты
    public bool On = false;

    //Дистанция до игрока на котором бот может начинать стрелять по нему
    public float AttackDistance = 40f;

    #region Weapon Prefabs

    /// <summary>
    /// Gun prefab created for weapon ID 1, with ID 2 using the shotgun and ID 3 the rocket
    /// launcher. Any other ID leaves the slot empty.
    /// </summary>
    public GameObject MachinegunPrefab;
    public GameObject MachinegunAmmoPrefab;


    public GameObject ShotgunPrefab;
    public GameObject ShotgunAmmoPrefab;


    public GameObject RocketlauncherPrefab;
    public GameObject RocketlauncherAmmoPrefab;

    #endregion

    #region Weapon Slots

    /// <summary>
    /// Mount points: each slot's gun is created at the slot's position and rotation and parented to
    /// it, so it follows the slot.
    /// </summary>
    public GameObject Slot1;

    public GameObject Slot2;

    public GameObject Slot3;

    public GameObject Slot4;

    #endregion

    /// <summary>
    /// Damage passed to each spawned ammo's Init. These are set by Init only after the slots have
    /// been created.
    /// </summary>
    private float _machinegunAmmoDamage;
    private float _shotgunAmmoDamage;
    private float _rocketlauncherAmmoDamage;

    /// <summary>
    /// Only ever tested for null in Update. Aiming comes from each gun's own forward direction, not
    /// from this transform.
    /// </summary>
    private Transform _playerHead;

    /// <summary>
    /// Per-slot fire flags that Update writes from its raycasts and the firing coroutines read.
    /// They start false, so nothing fires before the first Update.
    /// </summary>
    private bool _isCanFireSlot1 = false;

    private bool _isCanFireSlot2 = false;

    private bool _isCanFireSlot3 = false;

    private bool _isCanFireSlot4 = false;

    private bool _isGameOver;

    private bool _isGamePause;

    /// <summary>
    /// Sound and Gun of each slot's weapon. They stay null for a slot whose ID matched no weapon,
    /// which is what Update and the stop calls test for.
    /// </summary>
    private AudioSource _audio1;
    private AudioSource _audio2;
    private AudioSource _audio3;
    private AudioSource _audio4;

    private Gun _gun1;
    private Gun _gun2;
    private Gun _gun3;
    private Gun _gun4;

    /// <summary>
    /// Handles of every firing coroutine started, so that player death and OnDestroy can stop all
    /// of them.
    /// </summary>
    private readonly List<Coroutine> _coroutins = new List<Coroutine>();

    /// <summary>
    /// Weapon IDs choose each slot's gun. The damage values are stored after the coroutines have
    /// started; this works because each coroutine's first pass finds its flag still false and
    /// yields before spawning any ammo.
    /// </summary>
    public void Init(int weapon1ID, int weapon2ID, int weapon3ID, int weapon4ID, float mgunDamage, float sgunDamage, float rlaunchDamage)
    {
        if (!On) return;

        // Subscribed only when On is true; OnDestroy unsubscribes both.
        PlayerDestroy.Subscribe(OnPlayerDestroyed);
        PririLix.Messages.UI.GamePause.Subscribe(OnGamePause);
        _playerHead = GetPlayerHeadTransform.Request();
        
        InitSLot1(weapon1ID);
        InitSLot2(weapon2ID);
        InitSLot3(weapon3ID);
        InitSLot4(weapon4ID);

        _machinegunAmmoDamage = mgunDamage;
        _shotgunAmmoDamage = sgunDamage;
        _rocketlauncherAmmoDamage = rlaunchDamage;
    }

    /// <summary>
    /// Creates the slot 1 gun for IDs 1 to 3 and starts the matching coroutine with slot number 1,
    /// which the coroutine uses to read this slot's flag and sound. InitSLot2 to InitSLot4 do the
    /// same with their own slot, sound and gun fields.
    /// </summary>
    private void InitSLot1(int weaponID)
    {
        if (!On) return;

        switch (weaponID)
        {
            case 1:
                GameObject machinegun = Instantiate(MachinegunPrefab, Slot1.transform.position, Slot1.transform.rotation);

                if (machinegun != null)
                {
                    machinegun.transform.SetParent(Slot1.transform);
                    _audio1 = machinegun.GetComponent<AudioSource>();
                    _gun1 = machinegun.GetComponent<Gun>();
                    // The gun's AmmoStartPosition object is the point and rotation that spawned
                    // ammo takes.
                    _coroutins.Add(StartCoroutine(MachinegunFire(_gun1.AmmoStartPosition, 1)));
                }
                break;

            case 2:
                GameObject shotgun = Instantiate(ShotgunPrefab, Slot1.transform.position, Slot1.transform.rotation);

                if (shotgun != null)
                {
                    shotgun.transform.SetParent(Slot1.transform);
                    _audio1 = shotgun.GetComponent<AudioSource>();
                    _gun1 = shotgun.GetComponent<Gun>();
                    _coroutins.Add(StartCoroutine(ShotgunFire(_gun1.AmmoStartPosition, 1)));
                }
                break;

            case 3:
                GameObject rocketlauncher = Instantiate(RocketlauncherPrefab, Slot1.transform.position, Slot1.transform.rotation);

                if (rocketlauncher != null)
                {
                    rocketlauncher.transform.SetParent(Slot1.transform);
                    _audio1 = rocketlauncher.GetComponent<AudioSource>();
                    _gun1 = rocketlauncher.GetComponent<Gun>();
                    // The rocket launcher coroutine only waits and then ends, so this slot's gun
                    // still raycasts in Update but spawns no ammo.
                    _coroutins.Add(StartCoroutine(RocketlauncherFire(_gun1.AmmoStartPosition, 1)));
                }
                break;
        }
    }

    private void InitSLot2(int weaponID)
    {
        if (!On) return;

        switch (weaponID)
        {
            case 1:
                GameObject machinegun = Instantiate(MachinegunPrefab, Slot2.transform.position, Slot2.transform.rotation);

                if (machinegun != null)
                {
                    machinegun.transform.SetParent(Slot2.transform);
                    _audio2 = machinegun.GetComponent<AudioSource>();
                    _gun2 = machinegun.GetComponent<Gun>();
                    _coroutins.Add(StartCoroutine(MachinegunFire(_gun2.AmmoStartPosition, 2)));
                }
                break;

            case 2:
                GameObject shotgun = Instantiate(ShotgunPrefab, Slot2.transform.position, Slot2.transform.rotation);

                if (shotgun != null)
                {
                    shotgun.transform.SetParent(Slot2.transform);
                    _audio2 = shotgun.GetComponent<AudioSource>();
                    _gun2 = shotgun.GetComponent<Gun>();
                    _coroutins.Add(StartCoroutine(ShotgunFire(_gun2.AmmoStartPosition, 2)));
                }
                break;

            case 3:
                GameObject rocketlauncher = Instantiate(RocketlauncherPrefab, Slot2.transform.position, Slot2.transform.rotation);

                if (rocketlauncher != null)
                {
                    rocketlauncher.transform.SetParent(Slot2.transform);
                    _audio2 = rocketlauncher.GetComponent<AudioSource>();
                    _gun2 = rocketlauncher.GetComponent<Gun>();
                    _coroutins.Add(StartCoroutine(RocketlauncherFire(_gun2.AmmoStartPosition, 2)));
                }
                break;
        }
    }

    private void InitSLot3(int weaponID)
    {
        if (!On) return;

        switch (weaponID)
        {
            case 1:
                GameObject machinegun = Instantiate(MachinegunPrefab, Slot3.transform.position, Slot3.transform.rotation);

                if (machinegun != null)
                {
                    machinegun.transform.SetParent(Slot3.transform);
                    _audio3 = machinegun.GetComponent<AudioSource>();
                    _gun3 = machinegun.GetComponent<Gun>();
                    _coroutins.Add(StartCoroutine(MachinegunFire(_gun3.AmmoStartPosition, 3)));
                }
                break;

            case 2:
                GameObject shotgun = Instantiate(ShotgunPrefab, Slot3.transform.position, Slot3.transform.rotation);

                if (shotgun != null)
                {
                    shotgun.transform.SetParent(Slot3.transform);
                    _audio3 = shotgun.GetComponent<AudioSource>();
                    _gun3 = shotgun.GetComponent<Gun>();
                    _coroutins.Add(StartCoroutine(ShotgunFire(_gun3.AmmoStartPosition, 3)));
                }
                break;

            case 3:
                GameObject rocketlauncher = Instantiate(RocketlauncherPrefab, Slot3.transform.position, Slot3.transform.rotation);

                if (rocketlauncher != null)
                {
                    rocketlauncher.transform.SetParent(Slot3.transform);
                    _audio3 = rocketlauncher.GetComponent<AudioSource>();
                    _gun3 = rocketlauncher.GetComponent<Gun>();
                    _coroutins.Add(StartCoroutine(RocketlauncherFire(_gun3.AmmoStartPosition, 3)));
                }
                break;
        }
    }

    private void InitSLot4(int weaponID)
    {
        if (!On) return;

        switch (weaponID)
        {
            case 1:
                GameObject machinegun = Instantiate(MachinegunPrefab, Slot4.transform.position, Slot4.transform.rotation);

                if (machinegun != null)
                {
                    machinegun.transform.SetParent(Slot4.transform);
                    _audio4 = machinegun.GetComponent<AudioSource>();
                    _gun4 = machinegun.GetComponent<Gun>();
                    _coroutins.Add(StartCoroutine(MachinegunFire(_gun4.AmmoStartPosition, 4)));
                }
                break;

            case 2:
                GameObject shotgun = Instantiate(ShotgunPrefab, Slot4.transform.position, Slot4.transform.rotation);

                if (shotgun != null)
                {
                    shotgun.transform.SetParent(Slot4.transform);
                    _audio4 = shotgun.GetComponent<AudioSource>();
                    _gun4 = shotgun.GetComponent<Gun>();
                    _coroutins.Add(StartCoroutine(ShotgunFire(_gun4.AmmoStartPosition, 4)));
                }
                break;

            case 3:
                GameObject rocketlauncher = Instantiate(RocketlauncherPrefab, Slot4.transform.position, Slot4.transform.rotation);

                if (rocketlauncher != null)
                {
                    rocketlauncher.transform.SetParent(Slot4.transform);
                    _audio4 = rocketlauncher.GetComponent<AudioSource>();
                    _gun4 = rocketlauncher.GetComponent<Gun>();
                    _coroutins.Add(StartCoroutine(RocketlauncherFire(_gun4.AmmoStartPosition, 4)));
                }
                break;
        }
    }

    /// <summary>
    /// Refreshes the four fire flags each frame. While off, over, paused or without a player head
    /// it returns early, and the flags keep their last values.
    /// </summary>
    void Update()
    {
        if (!On || _isGameOver || _isGamePause || _playerHead == null) return;

        if (_gun1 != null)
        {
            RaycastHit hit;
            // The ray has no length limit and no layer mask, so the first collider of any layer is
            // reported; a wall between gun and player gives a non-player hit and clears the flag.
            // E.g. with AttackDistance 40, a player hit at 35 sets the flag and one at 45 clears
            // it.
            if (Physics.Raycast(_gun1.AmmoStartPosition.transform.position, _gun1.AmmoStartPosition.transform.forward, out hit))
            {
                // The red debug ray is always drawn AttackDistance long, wherever the actual hit
                // was.
                Debug.DrawRay(_gun1.AmmoStartPosition.transform.position, _gun1.AmmoStartPosition.transform.forward * AttackDistance, Color.red);

                if (hit.transform.gameObject.layer == LayerMask.NameToLayer("PlayerController") && hit.distance <= AttackDistance)
                {
                    _isCanFireSlot1 = true;
                }
                else
                {
                    _isCanFireSlot1 = false;
                }
            }
            else
            {
                _isCanFireSlot1 = false;
            }
        }

        // Slots 2 to 4 repeat the slot 1 test with their own gun and flag.
        if (_gun2 != null)
        {
            RaycastHit hit;
            if (Physics.Raycast(_gun2.AmmoStartPosition.transform.position, _gun2.AmmoStartPosition.transform.forward, out hit))
            {
                Debug.DrawRay(_gun2.AmmoStartPosition.transform.position, _gun2.AmmoStartPosition.transform.forward * AttackDistance, Color.red);

                if (hit.transform.gameObject.layer == LayerMask.NameToLayer("PlayerController") && hit.distance <= AttackDistance)
                {
                    _isCanFireSlot2 = true;
                }
                else
                {
                    _isCanFireSlot2 = false;
                }
            }
            else
            {
                _isCanFireSlot2 = false;
            }
        }

        if (_gun3 != null)
        {
            RaycastHit hit;
            if (Physics.Raycast(_gun3.AmmoStartPosition.transform.position, _gun3.AmmoStartPosition.transform.forward, out hit))
            {
                Debug.DrawRay(_gun3.AmmoStartPosition.transform.position, _gun3.AmmoStartPosition.transform.forward * AttackDistance, Color.red);

                if (hit.transform.gameObject.layer == LayerMask.NameToLayer("PlayerController") && hit.distance <= AttackDistance)
                {
                    _isCanFireSlot3 = true;
                }
                else
                {
                    _isCanFireSlot3 = false;
                }
            }
            else
            {
                _isCanFireSlot3 = false;
            }
        }

        if (_gun4 != null)
        {
            RaycastHit hit;
            if (Physics.Raycast(_gun4.AmmoStartPosition.transform.position, _gun4.AmmoStartPosition.transform.forward, out hit))
            {
                Debug.DrawRay(_gun4.AmmoStartPosition.transform.position, _gun4.AmmoStartPosition.transform.forward * AttackDistance, Color.red);

                if (hit.transform.gameObject.layer == LayerMask.NameToLayer("PlayerController") && hit.distance <= AttackDistance)
                {
                    _isCanFireSlot4 = true;
                }
                else
                {
                    _isCanFireSlot4 = false;
                }
            }
            else
            {
                _isCanFireSlot4 = false;
            }
        }
    }

    /// <summary>
    /// Loops until game over. Each pass reads the flag and sound of slotID, fires one seven-pellet
    /// volley if allowed and not paused, then waits 1 to 3 seconds.
    /// </summary>
    private IEnumerator ShotgunFire(GameObject start, int slotID)
    {
        if (!On) yield break;

        while (!_isGameOver)
        {
            bool isCanFire = false;
            // Starts as slot 1's sound; the switch replaces it for slots 1 to 4.
            AudioSource sound = _audio1;

            switch (slotID)
            {
                case 1:
                    isCanFire = _isCanFireSlot1;
                    sound = _audio1;
                    break;

                case 2:
                    isCanFire = _isCanFireSlot2;
                    sound = _audio2;
                    break;

                case 3:
                    isCanFire = _isCanFireSlot3;
                    sound = _audio3;
                    break;

                case 4:
                    isCanFire = _isCanFireSlot4;
                    sound = _audio4;
                    break;
            }

            if (isCanFire && !_isGamePause)
            {
                // Yaw offsets in degrees that fan the pellets out two degrees apart, from -6 to
                // +6.
                float[] angles = new float[7] { -6f, -4f, -2f, 0, 2f, 4f, 6f };

                for (int i = 0; i < 7; i++)
                {
                    // Each pellet also gets up to 0.3 units of position jitter and up to 1 degree
                    // of rotation jitter on every axis.
                    Vector3 offsetPosition = new Vector3(UnityEngine.Random.Range(-0.3f, 0.3f), UnityEngine.Random.Range(-0.3f, 0.3f), UnityEngine.Random.Range(-0.3f, 0.3f));
                    Quaternion offsetRotation = Quaternion.Euler(new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f)));
                    
                    // Ammo is fetched from UnitManager by name and spawned active. A null result
                    // skips only that pellet; the rest of the volley and its sound still go ahead.
                    GameObject go = UnitManager.Spawn("Bot_Ammo_Shotgun", start.transform.position + offsetPosition, start.transform.rotation * offsetRotation, active: true);
                    if (go != null)
                    {
                        // The fan yaw is added on top of the jittered muzzle rotation; e.g. pellet
                        // 0 is turned -6 degrees about the vertical axis.
                        go.transform.eulerAngles += new Vector3(0f, angles[i], 0f);
                        go.GetComponent<Ammo>().Init(_shotgunAmmoDamage);
                    }
                }

                sound.Play();
            }

            yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 3f));
        }
    }

    /// <summary>
    /// Machinegun loop: when the slot's flag allows it and the game is not paused, it plays the
    /// sound, fires a burst, stops the sound, then waits 1 to 3 seconds.
    /// </summary>
    private IEnumerator MachinegunFire(GameObject start, int slotID)
    {
        if (!On) yield break;

        while (!_isGameOver)
        {
            bool isCanFire = false;
            AudioSource sound = _audio1;

            switch (slotID)
            {
                case 1:
                    isCanFire = _isCanFireSlot1;
                    sound = _audio1;
                    break;

                case 2:
                    isCanFire = _isCanFireSlot2;
                    sound = _audio2;
                    break;

                case 3:
                    isCanFire = _isCanFireSlot3;
                    sound = _audio3;
                    break;

                case 4:
                    isCanFire = _isCanFireSlot4;
                    sound = _audio4;
                    break;
            }

            if (isCanFire && !_isGamePause)
            {
                sound.Play();

                // The bound is redrawn from 10 to 99 at every check, so the burst's length is
                // decided shot by shot rather than once at the start. E.g. after 20 shots a draw
                // of 15 ends the burst, while a draw of 60 lets it continue.
                for (int i = 0; i < UnityEngine.Random.Range(10, 100); i++)
                {
                    Quaternion offsetRotation = Quaternion.Euler(new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f)));
                    
                    GameObject go = UnitManager.Spawn("Bot_Ammo_Machinegun", start.transform.position, start.transform.rotation * offsetRotation, active: true);
                    if (go != null)
                    {
                        go.GetComponent<Ammo>().Init(_machinegunAmmoDamage);
                        // Shots are 0.1 seconds apart, and a null spawn skips this wait. The flag
                        // and pause are not re-read inside the burst, so once begun it runs to its
                        // end.
                        yield return new WaitForSeconds(0.1f);
                    }
                }

                sound.Stop();
            }


            yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 3f));
        }
    }

    /// <summary>
    /// Waits a random 2 to 6 seconds, then ends without looping or spawning anything.
    /// </summary>
    private IEnumerator RocketlauncherFire(GameObject start, int slotID)
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(2f, 6f));
    }

    private void OnGamePause(bool value)
    {
        if (!On) return;

        // Pausing silences sounds; the coroutines keep running on scaled time but fire no new shots.
        _isGamePause = value;

        // Both pausing and unpausing stop every slot's sound. A machinegun only starts its sound
        // again at its next burst.
        if (_audio1 != null) _audio1.Stop();
        if (_audio2 != null) _audio2.Stop();
        if (_audio3 != null) _audio3.Stop();
        if (_audio4 != null) _audio4.Stop();
    }

    /// <summary>
    /// Stops the sounds and every stored coroutine, then sets _isGameOver so Update returns early
    /// from now on.
    /// </summary>
    private void OnPlayerDestroyed()
    {
        if (!On) return;

        if (_audio1 != null) _audio1.Stop();
        if (_audio2 != null) _audio2.Stop();
        if (_audio3 != null) _audio3.Stop();
        if (_audio4 != null) _audio4.Stop();

        foreach (var corountin in _coroutins)
        {
            StopCoroutine(corountin);
        }

        _coroutins.Clear();

        _isGameOver = true;
    }

    /// <summary>
    /// Unsubscribes both handlers and stops anything still running. The coroutine list may already
    /// be empty if the player was destroyed first.
    /// </summary>
    private void OnDestroy()
    {
        PlayerDestroy.Unscribe(OnPlayerDestroyed);
        PririLix.Messages.UI.GamePause.Unscribe(OnGamePause);

        if (_audio1 != null) _audio1.Stop();
        if (_audio2 != null) _audio2.Stop();
        if (_audio3 != null) _audio3.Stop();
        if (_audio4 != null) _audio4.Stop();

        foreach (var corountin in _coroutins)
        {
            if(corountin!=null)StopCoroutine(corountin);
        }

        _coroutins.Clear();
    }
}
