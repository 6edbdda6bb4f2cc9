/*
 * Flies a pooled projectile forward each frame, checks a sphere around ImpactPosition for targets
 * and obstacles, spawns an impact effect, sends damage to each target, then despawns itself. Init
 * must be called on every spawn to reset the lifetime timer and damage and to restart the smoke.
 * Optional Smoke is detached with emission off and the projectile deactivated, with Despawn given
 * 15 seconds. OnBeforeDespawn puts the smoke back under the projectile when the pool's
 * BeforeDespawn message names this object, so the two are reused together.
 */
using PririLix.Core.Modules;
using PririLix.Messages;
using PririLix.Effects;
using UnityEngine;

public class Ammo : MonoBehaviour
{
	public int WeaponID;
	public float Lifetime = 2.0f;
	private float _lifeTimer;
	public float Speed;
	private float _damage;
	public LayerMask TargetMask;
	public LayerMask ObcastlesMask;
	public Transform ImpactPosition;

	public Transform Smoke;

	private void Awake()
	{
		// Awake runs once per instance, so the pooled projectile holds a single subscription
		// across all its reuses.
		PririLix.Messages.UnitPool.BeforeDespawn.Subscribe(OnBeforeDespawn);
	}
	public void Init(float damage)
	{
		_lifeTimer = 0f;
		_damage = damage;
		if(Smoke!=null)
		{
			Smoke.GetComponent<ParticleEmitter>().emit = true;
		}
	}

	// Update is called once per frame
	void Update()
	{
		_lifeTimer += Time.deltaTime;

		if (WeaponID == 2)
		{
			// WeaponID 2 jitters each frame's direction by up to 7 degrees on x and y and its
			// speed by 0.8 to 1.2, so Speed 50 moves 40 to 60 units per second.
			Quaternion rotation = Quaternion.Euler(new Vector3(Random.Range(-7f, 7f), Random.Range(-7f, 7f), 0.0f));
			transform.Translate(rotation * Vector3.forward * Time.deltaTime * Speed * Random.Range(0.8f, 1.2f));
		}
		else
		{
			transform.Translate(Vector3.forward * Time.deltaTime * Speed);
		}
		if (_lifeTimer > Lifetime)
		{
			if(Smoke!=null)
			{
				Smoke.SetParent(null);
				Smoke.GetComponent<ParticleEmitter>().emit = false;
				gameObject.SetActive(false);
				gameObject.Despawn(15f);
			}
			else
			{
				gameObject.Despawn();
			}
		}
		
		// Every collider within 0.7 units counts, so one frame can damage several targets and
		// spawn one effect per collider.
		Collider[] col = Physics.OverlapSphere(ImpactPosition.position, 0.7f);
		bool isHit = false;

		for (int i = 0; i < col.Length; i++)
		{
			if (col[i].gameObject != null)
			{
				if (IsInLayerMask(TargetMask, col[i].gameObject.layer))
				{
					if (ImpactPosition != null)
					{
						string impactName = string.Empty;		
						switch (WeaponID)
						{
							case 1:
							case 2:
								impactName = "Impact_Pieces_Bullet";
								break;
							case 3:
								impactName = "Rocket_Explosion";
								break;
							case 4:
								impactName = "Impact_Pieces_Gauss";
								break;

						}

						GameObject impact = UnitManager.Spawn(impactName, ImpactPosition.position, Quaternion.identity, true);
						impact.GetComponent<EffectsController>().StartEffects();

						
					}
					Weapon.Damage.Send(col[i].gameObject, _damage);
					isHit = true;
				}
				if (col[i].gameObject != null)
				{

					Collider objectCollider = col[i].gameObject.GetComponent<Collider>();
					if (objectCollider != null)
					{
						// A collider whose layer is in both masks gets the target effect and
						// damage and also the obstacle effect.
						if (IsInLayerMask(ObcastlesMask, col[i].gameObject.layer))
						{
							if (ImpactPosition != null)
							{

								string impactName = string.Empty;
								switch (WeaponID)
								{
									case 1:
									case 2:
										impactName = "Impact_Sparks_Bullet";
										break;
									case 3:
										impactName = "Rocket_Explosion";
										break;
									case 4:
										impactName = "Impact_Sparks_Gauss";
										break;

								}

								GameObject impact = UnitManager.Spawn(impactName, ImpactPosition.position, Quaternion.identity, true);
								impact.GetComponent<EffectsController>().StartEffects();
							}
							isHit = true;
						}
					}
				}
			}
		}
		// The projectile ends once, after the loop, and only when it met a target or an obstacle.
		if (isHit)
		{
			if (Smoke != null)
			{					
				Smoke.SetParent(null);
				Smoke.GetComponent<ParticleEmitter>().emit = false;
				gameObject.SetActive(false);
				gameObject.Despawn(15f);
			}
			else
			{
				gameObject.Despawn();
			}
		}
	}

	static bool IsInLayerMask(LayerMask mask, int layer)
	{
		// Layer 8 gives bit 1 << 8 = 256; a mask with value 256 ANDs to 256, which is above zero,
		// so the layer is in the mask.
		return ((mask.value & (1 << layer)) > 0);
	}
	
	private void OnBeforeDespawn(GameObject poolObject)
	{
		// Every Ammo hears every pool despawn, so it reacts only to its own object and only if it
		// has smoke.
		if (Smoke == null || gameObject != poolObject)
			return;
		Smoke.SetParent(transform);
	}
}
