/*
 * Tracks this robot's health from the shared weapon damage broadcast, shows it on a fill bar and,
 * at zero or below, replaces the robot with its destroyed version. Init sets maximum and current
 * health and must run before damage arrives, since the bar divides by _health. Explosion spawns a
 * floating HUD from the pool, announces the kill with bonus points, instantiates the destroyed
 * prefab with the same skin and then destroys this object.
 */
using System;
using PririLix.Core.Modules;
using PririLix.Core.Modules.Resources;
using PririLix.Messages;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class AIDamage : MonoBehaviour
{
    public Image HealthBar;
    public GameObject FloatHUD;
    
    private float _currentHealth;
    private int _health;
    private int _skinID;

    void Awake()
    {
        Weapon.Damage.Subscribe(OnGetDamage);
    }

    void OnDestroy()
    {
        Weapon.Damage.Unscribe(OnGetDamage);
    }

    public void Init(int health, int skinID)
    {
        _health = health;
        _skinID = skinID;
        _currentHealth = _health;
        HealthBar.fillAmount = 1;
    }

    private void OnGetDamage(GameObject obj, float damage)
    {
        if (this.gameObject != null && obj != this.gameObject)
        {
            return;
        }
        // The cast truncates, so 2.9 damage removes 2 health and anything under 1 removes none.
        _currentHealth -= (int) damage;
        HealthBar.fillAmount = _currentHealth / _health;
        if (_currentHealth > 0f)
        {
            return;
        }
        Explosion();
    }

    private void Explosion()
    {
		var floatHUD = UnitManager.Spawn("Bot_FloatHUD",
            this.transform.position + new Vector3(0f, 11f, 0f),
            Quaternion.identity, true);
        if (floatHUD != null)
        {
            floatHUD.GetComponent<FloatHUD>().Init(this.transform, Waves.GetBonusExperience.Request());
        }

        AI.AIDestroy.Send(this.gameObject, Waves.GetBonusPoints.Request());
		
		var destroyedRobotPrefab = PririLix.Messages.Resources.GetAIDestroyedRobotPrefab.Request(
			this.GetComponent<IdentifierRobot>().RobotID, 
			this.GetComponent<IdentifierRobot>().BodyID);
		if (destroyedRobotPrefab != null) {
			var destroyedRobot = Instantiate(destroyedRobotPrefab, this.transform.position, this.transform.rotation);
			if (destroyedRobot != null) {
				destroyedRobot.GetComponent<AISkinner>().Init(_skinID);
			}
		}
        DestroyRobot();
    }

    private void DestroyRobot()
    {
        // Destroy is deferred to the end of the frame, so unsubscribing now keeps later hits in
        // this frame from running Explosion again.
        Weapon.Damage.Unscribe(OnGetDamage);
        Object.Destroy(this.gameObject);
    }
}
