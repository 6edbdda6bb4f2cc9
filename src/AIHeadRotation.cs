/*
 * Turns a bot's head toward the player's head every frame and freezes it once the player-destroyed
 * message arrives. Init subscribes to that message and fetches the player's head transform, so it
 * has to run before the first Update; OnDestroy unsubscribes.
 */
using PririLix.Messages;
using static PririLix.Messages.Player;
using System;
using UnityEngine;


public class AIHeadRotation : MonoBehaviour
{
    public GameObject Head;
    public float HeadRotationSpeed;

    private Transform _playerHead;

    private bool _isGameOver;

    public void Init()
    {
        PlayerDestroy.Subscribe(OnPlayerDestroyed);
        _playerHead = GetPlayerHeadTransform.Request();
    }

    // Look at
    void Update()
    {
        if (_isGameOver) return;

        Debug.DrawLine(Head.transform.position, _playerHead.position, Color.green);

        Vector3 direction = (_playerHead.position - Head.transform.position).normalized;
        Quaternion rotation = Quaternion.LookRotation(direction, Vector3.up);
        // RotateTowards caps each step at speed times frame time; e.g. 90 degrees per second at
        // 0.02 seconds per frame turns at most 1.8 degrees.
        Head.transform.rotation = Quaternion.RotateTowards(Head.transform.rotation, rotation, Time.deltaTime * HeadRotationSpeed);
    }

    private void OnPlayerDestroyed()
    {
        _isGameOver = true;
    }

    private void OnDestroy()
    {
        PlayerDestroy.Unscribe(OnPlayerDestroyed);
    }
}
