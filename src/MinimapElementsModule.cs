/*
 * Keeps the radar's element group over the robot during a fight and turns it with the camera's
 * heading. In the hangar the group stays under its original parent and Update is switched off. In
 * other modes Start moves the group under the robot's parent. Other code gets the group's
 * transform through the GetRadarTransform message, and PlayerDestroy hands the group back to the
 * original parent.
 */
using PririLix.Core.Common;
using PririLix.Messages;
using UnityEngine;


// отвечает за положение "стрелок" на радаре
public class MinimapElementsModule : Module<PririLix.Player.PlayerModel>
{
    public GameObject MinimapElements;
    private Transform baseRadarParent;

    protected override void Awake()
    {
        PririLix.Messages.Minimap.GetRadarTransform.Subscribe(OnGetRadarTransform);
        Player.PlayerDestroy.Subscribe(OnPlayerDestroy);
        // The parent is captured here, before Start reparents the group, so later code can restore
        // it.
        baseRadarParent = MinimapElements.transform.parent;
    }

    protected override void Start()
    {
        base.Start();
        if (Main.GetCurrentControlMode.Request() == ControlMode.Hangar)
        {

            MinimapElements.transform.SetParent(baseRadarParent);
            enabled = false;
        }
        else
        {
            MinimapElements.transform.SetParent(transform.parent);
            enabled = true;
        }
    }

    // положение элементов радара совпадает с положением робота
    // элементы радара поворчиваются в соотвествии с поворотом камеры
    private void Update()
    {
        // Only X and Z follow the robot, and the group keeps its own height.
        MinimapElements.transform.position = new Vector3(transform.position.x, MinimapElements.transform.position.y, transform.position.z);
        // With no camera-direction responder, the group still follows the robot's position but
        // keeps its current rotation.
        if (PririLix.Messages.Minimap.GetCameraDirection.IsEmpty())
            return;
        var dir = PririLix.Messages.Minimap.GetCameraDirection.Request();
        var vec = new Vector3(dir.x, transform.forward.y, dir.z);
        // A zero vector is skipped because it has no direction to face.
        if (vec != Vector3.zero)
            MinimapElements.transform.forward = vec;
    }

    // отдаем трансформ элементов радара, если робот активен
    private Transform OnGetRadarTransform()
    {
        if (!gameObject.activeSelf)
        {
            return null;
        }
        return MinimapElements.transform;
    }

    // отсоединяемся от робота
    private void OnPlayerDestroy()
    {
        if (!gameObject.activeSelf) return;
        MinimapElements.transform.SetParent(baseRadarParent);
    }

    private void OnDestroy()
    {
        PririLix.Messages.Minimap.GetRadarTransform.Unscribe(OnGetRadarTransform);
        Player.PlayerDestroy.Unscribe(OnPlayerDestroy);
    }
}
