/*
 * Holds the movement stick's rect, its pointer (first child) and its drag limit as a fraction of
 * width; PanelFight.InitMotionStick passes 0.3 and handles the drags.
 */
using UnityEngine;
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.Fight
{
    public class MotionStick : BaseElement<PanelFight>
    {
        public float            MaxDeltaPos { get; set; }
        public RectTransform    rectTransform { get; set; }
        public RectTransform    StickPointer { get; set; }

        public void PostInitialize(float _maxDeltaPos)
        {
            rectTransform = GetComponent<RectTransform>();
            MaxDeltaPos = _maxDeltaPos;
            StickPointer = transform.GetChild(0).GetComponent<RectTransform>();
            isInitialized = true;
        }
    }
}
