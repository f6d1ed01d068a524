// Stand-in for Unity's UI (UnityEngine.UI Graphic, Image, Text, Button, Toggle/ToggleGroup, Slider, Scrollbar, ScrollRect;
// CanvasGroup): state only, nothing is drawn; taps come through Engine.Click.
using System;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        [SerializeField] float m_Alpha = 1;
        public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        [SerializeField] float m_FillAmount = 1;
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : MonoBehaviour, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public void OnPointerClick(PointerEventData eventData) => onClick.Invoke();
    }

    public class Toggle : MonoBehaviour, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        public ToggleGroup group;
        [SerializeField] bool m_IsOn;

        // As Unity's: a change fires onValueChanged; turning on in a group turns the others off first, and the last
        // one on stays on unless the group allows switching off. A prefab asset only keeps the value.
        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                if (gameObject.isAsset) return;
                if (group != null && group.isActiveAndEnabled && isActiveAndEnabled && (m_IsOn || !group.allowSwitchOff && !group.AnyTogglesOn()))
                {
                    m_IsOn = true;
                    foreach (Toggle other in group.Toggles().Where(t => t != this)) other.isOn = false;
                }
                onValueChanged.Invoke(m_IsOn);
            }
        }

        public void OnPointerClick(PointerEventData eventData) => isOn = !isOn;
    }

    public class ToggleGroup : MonoBehaviour
    {
        public bool allowSwitchOff;
        internal Toggle[] Toggles() => FindObjectsOfType<Toggle>().Where(t => t.group == this).ToArray();
        public bool AnyTogglesOn() => Toggles().Any(t => t.isOn);
    }

    public class Slider : MonoBehaviour
    {
        [SerializeField] float m_Value;
        public float value { get => m_Value; set => m_Value = Mathf.Clamp01(value); }
    }

    public class Scrollbar : MonoBehaviour
    {
        [SerializeField] float m_Value;
        public float value { get => m_Value; set => m_Value = Mathf.Clamp01(value); }
    }

    public class ScrollRect : MonoBehaviour { }
}
