using System.Collections.Generic;
using PririLix.Core.Common;
using PririLix.Core.Modules;
using PririLix.Core.Modules.Resources;
using PririLix.Messages;
using UnityEngine;

// получает урон от выстрелов, отображает информацию о состоянии здоровья,
// уничтожает игрока при отрицательном уровне здоровья
public class ModuleDamage : Module<PririLix.Player.PlayerModel>
{
    /// <summary>
    /// Percent of full armor: 5 means the alarm starts at 5% or less and stops above it.
    /// </summary>
    public float AlarmTreshold = 5f;                 // порог предупреждения о низком здоровье
    private int armor, currentArmor;                 // текущий и фактический уровни здоровья

    private bool isDead;
    private bool isAlarm;                            // в режиме предупреждения о низком здоровье
    private readonly List<float> damageQueue = new List<float>();

    private void Update()
    {
        // звук приуприждения о низком здоровье
        if (!isAlarm && (float)currentArmor / (float)armor <= AlarmTreshold / 100f)
        {
            isAlarm = true;
            SoundManager.PlaySound("Sound_Health_Alarm", true);
        }

        // отменяем звук предупреждения о низком здоровье, если здоровье выше, чем AlarmTreshold
        if (isAlarm && (float)currentArmor / (float)armor > AlarmTreshold / 100f)
        {
            SoundManager.StopSound("Sound_Health_Alarm");
            isAlarm = false;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        LogModule.LogMessage("Старт инициализации модуля урона.");
        Weapon.Damage.Subscribe(OnGetDamage);
        Boosts.Medicine.Subscribe(OnMedicine);
        Boosts.HealthUp.Subscribe(OnMedicine);
        // Full armor comes from the current body settings and stays fixed; heals cannot raise
        // currentArmor above it.
        armor = currentArmor = SettingsModule.User.Body.Current.Armor;
    }

    protected override void Start()
    {
        base.Start();

        enabled = !(Main.GetCurrentControlMode.Request() == ControlMode.Hangar);
        IsInitialized = true;
        LogModule.LogMessage("Инициализация модуля урона завершена.");
    }


    private void DestroyRobot()
    {
        Weapon.Damage.Unscribe(OnGetDamage);
        Boosts.Medicine.Unscribe(OnMedicine);
        Boosts.HealthUp.Unscribe(OnMedicine);

        // Immediate destruction, so no other handler can reach this object later in the same
        // frame.
        DestroyImmediate(gameObject);
    }

    // взрыв при уничтожении и уничтожение
    private void Explosion()
    {
        // Sent before the body is gone, so listeners such as the minimap can detach from it first.
        Player.PlayerDestroy.Send();

        // взрыв
        var prefab = PririLix.Messages.Resources.GetPlayerDestroyedRobotPrefab.Request(GetComponent<IdentifierRobot>().RobotID * 1000, GetComponent<IdentifierRobot>().BodyID);
        if (prefab != null)
        {
            Instantiate(prefab, transform.position, transform.rotation);
        }

        // остановим звук
        SoundManager.StopSound("Sound_Health_Alarm");

        DestroyRobot();
    }

    // если нанесли урон и у робота закончилось здоровье, то уничтожаем
    private void OnGetDamage(GameObject obj, float damage)
    {
        // Damage is sent to all listeners; each robot keeps only hits addressed to its own object.
        if (isDead || !gameObject.activeSelf || gameObject != obj)
            return;

        // Fractional damage is truncated: 0.9 does nothing and 2.7 takes off 2.
        currentArmor -= (int)damage;
        Player.PlayerArmor.Send(currentArmor / (float)armor);

        // Zero armor counts as death, not just negative armor; isDead stops a second explosion.
        if (currentArmor / (float)armor > 0f)
            return;

        isDead = true;
        Explosion();
    }

    // обработка действия бустов, меняющих жизни робота
    private void OnMedicine(float value)
    {
        if (!gameObject.activeSelf)
            return;

        // Heals are clamped to full armor. Example: 95 of 100 plus 20 gives 100.
        currentArmor += (int)value;

        if (currentArmor > armor)
        {
            currentArmor = armor;
        }
        Player.PlayerArmor.Send(currentArmor / (float)armor);
    }

    private void OnDestroy()
    {
        Weapon.Damage.Unscribe(OnGetDamage);
        Boosts.Medicine.Unscribe(OnMedicine);
        Boosts.HealthUp.Unscribe(OnMedicine);
    }
}
