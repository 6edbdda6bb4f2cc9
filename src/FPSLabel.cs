/*
 * Shows a smoothed FPS value on this object's Text, only when the show-FPS setting read once in
 * Start is on.
 */
using PririLix.Messages;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Лэйбл для отображения кадров в секунду.
/// </summary>
public class FPSLabel : MonoBehaviour
{
    const float _updateRate = 4.0f;

    bool _isShowFPS;

    Text _label;

    float _deltaTime;

    void Start()
    {
        _isShowFPS = Main.GetCurrentShowFPS.Request();
        _label = GetComponent<Text>();
    }

    void Update()
    {
        if (!_isShowFPS || _label == null) return;

        // Each frame closes 10% of the gap to the new frame time, e.g. 0.020 moving toward 0.010
        // gives 0.019.
        _deltaTime += (Time.deltaTime - _deltaTime) * 0.1f;

        _label.text = "FPS: " + (int) (1.0f/_deltaTime);
    }
}
