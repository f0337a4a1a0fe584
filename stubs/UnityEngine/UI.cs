// Stand-in for the Unity engine (UnityEngine.UI and TMPro): text, images, buttons, toggles, input fields, sliders, scroll views.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Mimics uGUI and TextMeshPro components as plain stored values. Only buttons and toggles
    /// react to left pointer clicks, and a toggle in an active group switches the group's other
    /// toggles off.
    /// </summary>
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        public virtual Color color { get => m_Color; set => m_Color = value; }
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";
        public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
    }

    public class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        public virtual bool IsInteractable() => m_Interactable;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable()) return;
            onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        [SerializeField] bool m_IsOn;
        [SerializeField] ToggleGroup m_Group;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public ToggleGroup group
        {
            get => m_Group;
            set
            {
                m_Group?.toggles.Remove(this);
                m_Group = value;
                if (IsActive()) OnEnable();
            }
        }

        // Like Unity, only enabled toggles are members of their group.
        void OnEnable() { if (m_Group != null && !m_Group.toggles.Contains(this)) m_Group.toggles.Add(this); }
        void OnDisable() => m_Group?.toggles.Remove(this);

        /// <summary>Setting it fires onValueChanged when the value changes; in a group, turning one on turns the others off.</summary>
        public bool isOn { get => m_IsOn; set => Set(value, true); }
        public void SetIsOnWithoutNotify(bool value) => Set(value, false);

        void Set(bool value, bool notify)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            if (m_Group != null && m_Group.isActiveAndEnabled && IsActive())
            {
                if (m_IsOn || !m_Group.AnyTogglesOn())
                {
                    m_IsOn = true;
                    m_Group.NotifyToggleOn(this, notify);
                }
            }
            if (notify) onValueChanged.Invoke(m_IsOn);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable()) return;
            isOn = !isOn;
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        [NonSerialized] internal List<Toggle> toggles = new List<Toggle>();

        public bool AnyTogglesOn() => toggles.Exists(t => t.isOn);
        internal void NotifyToggleOn(Toggle toggle, bool notify)
        {
            foreach (var t in toggles.ToArray())
                if (t != toggle)
                    if (notify) t.isOn = false; else t.SetIsOnWithoutNotify(false);
        }
    }

    public class InputField : Selectable
    {
        public enum ContentType { Standard, Password }

        [SerializeField] string m_Text = "";
        public ContentType contentType { get; set; }
        public Text textComponent { get; set; }

        public string text
        {
            get => m_Text;
            set
            {
                var v = value ?? "";
                if (m_Text == v) return;
                m_Text = v;
                if (textComponent != null) textComponent.text = contentType == ContentType.Password ? new string('*', v.Length) : v;
            }
        }
    }

    public class Slider : Selectable
    {
        [SerializeField] float m_Value;
        public float maxValue { get; set; } = 1f;

        public float value
        {
            get => m_Value;
            // This stub clamps to 0..maxValue and raises no event, unlike Unity's Slider, which
            // clamps to minValue..maxValue and fires onValueChanged.
            set => m_Value = Mathf.Clamp(value, 0f, maxValue);
        }
    }

    public class ScrollRect : UIBehaviour
    {
        /// <summary>
        /// In this stub it is only a stored number, unlike Unity's ScrollRect, where setting it
        /// moves the content.
        /// </summary>
        public float verticalNormalizedPosition { get; set; } = 1f;
    }
}

namespace TMPro
{
    using UnityEngine.UI;

    public abstract class TMP_Text : Graphic
    {
        [UnityEngine.SerializeField] string m_text = "";
        public virtual string text { get => m_text; set => m_text = value ?? ""; }
    }

    public class TextMeshProUGUI : TMP_Text { }
}
