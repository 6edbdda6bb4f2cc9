using PririLix.Core.Modules;
using UnityEngine;

/// <summary>
/// Spawned already wrecked: Start runs the whole explosion once, then this object destroys itself
/// at the end of the same call.
/// </summary>
public class DestroyRobot : MonoBehaviour
{

    // префабы эффектов и некоторые параметры (можно менять)
    public string ExplosionPrefabName;      // префаб эффекта взрыва
    public string ExplosionDecalPrefabName; // префаб декали взрыва
    public float ExplosionRadius = 10f;     // радиус разлета деталей
    public float LifeTime = 30f;            // время жизни деталей и декали
    public float RandomX = 2f;              // случайный сдвиг эффекта по X
    public float RandomY = 8f;              // случайный сдвиг эффекта по Y
    public float RandomZ = 2f;              // случайный сдвиг эффекта по Z
    public float MinExplosionForce = 5000f; // минимальная сила разлета деталей
    public float MaxExplosionForce = 6000f; // максимальная сила разлета деталей
    public float MinUpwardsModifier;        // минимальное смещение точки подрыва вверх
    public float MaxUpwardsModifier = 1f;   // максимальное смещение точки подрыва вверх
  




    private GameObject explosion;
    private Vector3 explosionPosition;

    void Start()
    {
        // Runs once; the body is gone after this call, so nothing here can be repeated later.
        Explosion();
    }

    // разрушает корпус и конечности, спавнит эффект и декаль
    void Explosion()
    {
        // перемещаем уничтоженного робота в определенный для этого слой
        transform.parent = GameObject.Find("Destroyed").transform;
        // расчитываем точку взрыва
        explosionPosition = new Vector3(Random.Range(-RandomX, RandomX), Random.Range(0, RandomY), Random.Range(-RandomZ, RandomZ));
        // спавним эффект
        explosion = UnitManager.Spawn(ExplosionPrefabName, new Vector3(0, 2, 0), Quaternion.identity, true);

        // Without an effect the parts get no force and are never reparented; only the body is
        // destroyed below.
        if (explosion != null)
        {
            explosion.transform.parent = transform;
            // The random offset is local to the robot, so the effect is parented first and
            // reparented only after it is placed.
            explosion.transform.localPosition = explosionPosition;
            explosion.layer = LayerMask.NameToLayer("Destroyed"); // перемещаем эффект взрыва в определенный для этого слой
            // Reparented so the effect outlives the body destroyed at the end of this method.
            explosion.transform.parent = GameObject.Find("Destroyed").transform;
            explosion.GetComponent<PririLix.Effects.EffectsController>().StartEffects();


            // спавним декаль взрыва
            var decal = UnitManager.Spawn(ExplosionDecalPrefabName, transform.position + new Vector3(0f, 0.1f, 0f), transform.rotation, true);
            if (decal != null)
            {
                decal.layer = LayerMask.NameToLayer("IgnoreAll"); // перемещаем декаль взрыва в определенный для этого слой

            }
            decal.Despawn(LifeTime);
       

            // прикладывем силу взрыва к деталям
            float explosionForce = Random.Range(MinExplosionForce, MaxExplosionForce);
            // One force and one upward modifier are shared by every part, so all parts fly out
            // from the same point with the same strength.
            float upModifirier = Random.Range(MinUpwardsModifier, MaxUpwardsModifier);

            foreach (var rb in GetComponentsInChildren<Rigidbody>())
            {

                // Detach before the body is destroyed, otherwise the parts would be destroyed with
                // it instead of after LifeTime.
                rb.transform.parent = GameObject.Find("Destroyed").transform;
                rb.AddExplosionForce(explosionForce, explosion.transform.position, ExplosionRadius, upModifirier, ForceMode.Impulse);
                // перемещаем детали в определенный для этого слой
                foreach (var trans in rb.GetComponentsInChildren<Transform>())
                    trans.gameObject.layer = LayerMask.NameToLayer("Destroyed");
                // удаляем через время

                Destroy(rb.gameObject, LifeTime);
            }
        }

        // удаляем корпус
        Destroy(gameObject);
    }

}
