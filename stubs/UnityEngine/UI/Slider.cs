// Stand-in for the Unity engine: Slider. Its value stays within minValue..maxValue (whole if wholeNumbers);
// onValueChanged is invoked when the value changes.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        float m_MinValue;
        float m_MaxValue = 1f;
        bool m_WholeNumbers;
        float m_Value;
        SliderEvent m_OnValueChanged = new SliderEvent();

        public float minValue { get { return m_MinValue; } set { m_MinValue = value; Set(m_Value); } }

        public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value); } }

        public bool wholeNumbers { get { return m_WholeNumbers; } set { m_WholeNumbers = value; Set(m_Value); } }

        public float value { get { return m_Value; } set { Set(value); } }

        public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        void Set(float input)
        {
            var v = Mathf.Clamp(input, Mathf.Min(m_MinValue, m_MaxValue), Mathf.Max(m_MinValue, m_MaxValue));
            if (m_WholeNumbers) v = Mathf.Round(v);
            if (v == m_Value) return;
            m_Value = v;
            // Unity also moves the fill and handle here; this stub updates nothing visual.
            m_OnValueChanged.Invoke(v);
        }
    }
}
