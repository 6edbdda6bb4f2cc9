/*
 * Each frame turns the object to share the main camera's forward and up directions, keeping it
 * parallel to the screen. Camera.main is cached once in Awake.
 */
using UnityEngine;

namespace PririLix.Common
{
    public class CameraFacingBillboard : MonoBehaviour
    {

        private Camera m_Camera;

        private void Awake()
        {
            m_Camera = Camera.main;
        }

        private void Update()
        {
            transform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.forward, m_Camera.transform.rotation * Vector3.up);
        }
    }
}
