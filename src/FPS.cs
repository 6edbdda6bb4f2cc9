/*
 * Counts frames in Update and turns them into a frames-per-second value about every quarter
 * second. OnGUI draws that value as an integer near the top-right corner.
 */
using System.Globalization;
using UnityEngine;

public class FPS : MonoBehaviour
{
    private float _dt;
    private float _fps;
    private int _frameCount;
    private const float UpdateRate = 4;   // 4 updates per sec.

    private GUIStyle style;
    
    private void Start()
    {
        style = new GUIStyle()
        {
            alignment = TextAnchor.MiddleCenter,
            fontSize = 24,
            normal =
            {
                textColor = Color.white
            }
        };
    }


    private void OnGUI()
    {
        Rect labelRectFps = new Rect(Screen.width - 400f, 10, 300, 30);
        GUI.Label(labelRectFps, "FPS: " + ((int)_fps).ToString(CultureInfo.InvariantCulture), style);
    }

    private void Update()
    {
        ++_frameCount;
        _dt += Time.deltaTime;
        if (_dt > 1.0f/UpdateRate)
        {
            // Example: 16 frames over 0.26 s gives about 61.5 fps, shown as 61. Subtracting 0.25
            // instead of zeroing keeps the 0.01 s overshoot for the next window.
            _fps = _frameCount/_dt;
            _frameCount = 0;
            _dt -= 1.0f/UpdateRate;
        }
    }
}
