/*
 * Pools inactive copies of one prefab so units can be spawned and returned instead of being
 * created and destroyed. PoolUnit, added to each copy, points at its pool and holds IsSpawned, and
 * that flag, not the active state, decides whether a copy is free. Spawn takes the first free
 * copy, or adds one when IsAllowExpandPool is set, places it, marks it taken and sets its active
 * state between the BeforeSpawn and Spawn messages. Despawn undoes this between the BeforeDespawn
 * and Despawn messages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PririLix.Core.Modules;
using PririLix.Messages;
using UnityEngine;
using UnitPoolMessages = PririLix.Messages.UnitPool;

public class PoolUnit : MonoBehaviour
{
    public UnitPool Pool;
	/// <summary>
	/// Stays true for a unit spawned with active false, so it remains reserved while hidden.
	/// </summary>
	public bool IsSpawned;
}

public class UnitPool : MonoBehaviour
{
    public readonly List<GameObject> Units = new List<GameObject>();
    public string PoolName;
    public GameObject Prefab;
    public bool IsAllowExpandPool;
    public int PreInstantiate;
    public int InPool;

    private void Awake()
    {
        if (Prefab != null)
        {
            for (var i = 0; i < PreInstantiate; i++)
            {
                InstantiateObject();
            }
        }
        else
        {
            LogModule.LogError("Error of instance objects in pool "
                               + this.name + "! Not found prefab.");
        }
    }

    private GameObject InstantiateObject()
    {
        var result = Instantiate(Prefab, Vector3.zero, Quaternion.identity);
        if (result == null)
        {
            return null;
        }
        
        result.transform.SetParent(this.transform);
        result.name = Prefab.name + "_(Inactive)";
        var poolUnit = result.AddComponent<PoolUnit>();
        poolUnit.Pool = this;
        poolUnit.IsSpawned = false;
        // Copies are created inactive so pre-made units don't run until they are spawned.
        result.SetActive(false);
        Units.Add(result);
        InPool = Units.Count;
        
        return result;
    }

    public GameObject Spawn(Vector3 position, bool active)
    {

        var result = GetFirstNoActiveObject();
        if (result != null)
        {
            UnitPoolMessages.BeforeSpawn.Send(result);
            // Spawn does not re-parent, so a spawned unit stays a child of the pool unless the
            // caller moves it.
            result.transform.position = position;
            result.GetComponent<PoolUnit>().IsSpawned = true;
            result.name = Prefab.name + "_(Active)";
            // Activation comes after placement, so OnEnable handlers already see the new position.
            result.SetActive(active);
            UnitPoolMessages.Spawn.Send(result);
            return result;
        }

        // With no free copy and expansion off, the caller gets null and nothing is logged.
        if (!IsAllowExpandPool)
        {
            return null;
        }

        result = InstantiateObject();
		    UnitPoolMessages.BeforeSpawn.Send(result);
		    result.transform.position = position;
            result.GetComponent<PoolUnit>().IsSpawned = true;
            result.name = Prefab.name + "_(Active)";
            result.SetActive(active);
            UnitPoolMessages.Spawn.Send(result);

        return result;
    }

    public GameObject Spawn(Vector3 position, Quaternion rotation, bool active)
    {

        var result = GetFirstNoActiveObject();
        if (result != null)
        {
		    UnitPoolMessages.BeforeSpawn.Send(result);
		    result.transform.position = position;
                result.transform.rotation = rotation;
                result.GetComponent<PoolUnit>().IsSpawned = true;
                result.name = Prefab.name + "_(Active)";
                result.SetActive(active);
                UnitPoolMessages.Spawn.Send(result);
			return result;
        }

        if (!IsAllowExpandPool)
        {
            return null;
        }

        result = InstantiateObject();
		    UnitPoolMessages.BeforeSpawn.Send(result);
		    result.transform.position = position;
            result.transform.rotation = rotation;
            result.GetComponent<PoolUnit>().IsSpawned = true;
            result.name = Prefab.name + "_(Active)";
            result.SetActive(active);
            UnitPoolMessages.Spawn.Send(result);
		
        return result;
    }

    private GameObject GetFirstNoActiveObject()
    {
        // Scans in creation order; null entries and objects lacking PoolUnit are logged and
        // skipped, and the scan continues.
        foreach (var unit in Units)
        {
            if (unit != null)
            {
                var poolUnit = unit.GetComponent<PoolUnit>();
                if (poolUnit != null)
                {
                    if (!poolUnit.IsSpawned)
                    {
                        return unit;
                    }
                    continue;
                }

                LogModule.LogError("Error of getting component \"PoolObject\" from pool object " + unit.name);
                continue;
            }

            LogModule.LogError("Error of getting obj from pool " + this.name);
        }
        return null;
    }

    public bool Despawn(GameObject poolObject)
    {

        // A unit that is already free returns false and sends no messages, so a second Despawn of
        // the same unit has no effect.
        if (!poolObject.GetComponent<PoolUnit>().IsSpawned)
        {
            return false;
        }
		UnitPoolMessages.BeforeDespawn.Send(poolObject);
		// The unit is moved back to the pool's position and re-parented, because a spawned unit
		// may have been attached elsewhere.
		poolObject.transform.position = this.transform.position;
		poolObject.transform.SetParent(this.transform);
        poolObject.GetComponent<PoolUnit>().IsSpawned = false;
        poolObject.name = Prefab.name + "_(Inactive)";
        // Deactivated before the Despawn message, so listeners see the unit already inactive.
        poolObject.SetActive(false);
		UnitPoolMessages.Despawn.Send(poolObject);
        return true;
    }

    public void Despawn(GameObject poolObject, float timer, Action callback)
    {
        StartCoroutine(DespawnByTimeout(poolObject, timer, callback));
    }

    private IEnumerator DespawnByTimeout(GameObject poolObject, float timer, Action callback)
    {
        yield return new WaitForSeconds(timer);
        // Unity's null check also catches a destroyed unit; in that case, or when the unit was
        // already despawned during the wait, the callback is skipped.
        if (poolObject == null || !poolObject.GetComponent<PoolUnit>().IsSpawned)
        {
            yield break;
        }
		UnitPoolMessages.BeforeDespawn.Send(poolObject);
		poolObject.transform.position = this.transform.position;
		poolObject.transform.SetParent(this.transform);
        poolObject.GetComponent<PoolUnit>().IsSpawned = false;
        poolObject.name = Prefab.name + "_(Inactive)";
        poolObject.SetActive(false);
		UnitPoolMessages.Despawn.Send(poolObject);
        callback?.Invoke();
    }
}
