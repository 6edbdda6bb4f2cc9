/*
 * Copies the player body's Y rotation onto this object whenever that body's transform is
 * broadcast, keeping this object's own X and Z Euler angles.
 */
using System;
using PririLix.Messages;
using UnityEngine;

public class HangarLuke : MonoBehaviour
{
    void Awake()
    {
        Player.BodyTransform.Subscribe(OnPlayerBodyTransform);
    }

    void OnDestroy()
    {
        Player.BodyTransform.Unscribe(OnPlayerBodyTransform);
    }

    void OnPlayerBodyTransform(Transform bodyTransfrom)
    {
        transform.eulerAngles = new Vector3(
            transform.eulerAngles.x,
            bodyTransfrom.eulerAngles.y,
            transform.eulerAngles.z);
    }
}
