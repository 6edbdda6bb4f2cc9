/*
 * Turns this object toward the camera's yaw each frame while keeping its own pitch and roll, and
 * answers the minimap direction request with its forward vector; the handlers are registered in
 * Start and removed in OnDestroy.
 */
using System;
using PririLix.Messages;
using UnityEngine;

public class Minimap : MonoBehaviour
{
    private Vector3 _euler;
    
    void Start()
    {
        PririLix.Messages.Camera.SetCameraEuler.Subscribe(OnSetCameraEuler);
        PririLix.Messages.Minimap.GetCameraDirection.Subscribe(OnGetCameraDirection);
    }

    void Update()
    {
        // With t = deltaTime × 3, at 60 fps each frame closes 5% of the remaining angle, so turns
        // ease in rather than snap.
        transform.rotation = Quaternion.Lerp(transform.rotation,
            Quaternion.Euler(new Vector3(transform.eulerAngles.x, 
                PririLix.Messages.Camera.GetCameraEuler.Request().y, 
                transform.eulerAngles.z)),
            Time.deltaTime * 3);
    }

    void OnSetCameraEuler(Vector3 euler)
    {
        _euler = euler;
    }

    Vector3 OnGetCameraDirection()
    {
        return transform.forward;
    }

    void OnDestroy()
    {
        PririLix.Messages.Camera.SetCameraEuler.Unscribe(OnSetCameraEuler);
        PririLix.Messages.Minimap.GetCameraDirection.Unscribe(OnGetCameraDirection);
    }
}
