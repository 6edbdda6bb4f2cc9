/*
 * Holds the aiming stick's rect, its pointer (first child), its drag limit as a fraction of width,
 * and a send rate; PanelFight.InitRotationStick passes 0.3 and 1.0.
 */
using UnityEngine;
using PririLix.BaseClasses;

namespace PririLix.UI.Panels.Fight
{
    public class RotationStick : BaseElement<PanelFight>
    { 
        private float sendFrequency;

        public float            MaxDeltaPos { get; set; }
        public RectTransform    rectTransform { get; set; }
        public RectTransform    StickPointer { get; set; }

        public void PostInitialize(float _maxDeltaPos, float _sendFrequency)
        {
            rectTransform = GetComponent<RectTransform>();
            MaxDeltaPos = _maxDeltaPos;
            sendFrequency = _sendFrequency;
            StickPointer = transform.GetChild(0).GetComponent<RectTransform>();
            isInitialized = true;
        }
    }
}
