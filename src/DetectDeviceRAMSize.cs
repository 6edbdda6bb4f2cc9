/*
 * Logs SystemInfo.systemMemorySize once at Start, through LogError so it appears as an error
 * entry.
 */
using UnityEngine;

public class DetectDeviceRAMSize : MonoBehaviour {

	private void Start ()
	{
	    Debug.LogError("RAM size = " + SystemInfo.systemMemorySize);
	}
}
