// Stand-in for Unity's UnityEngine.UI components: Graphic, Image, Text, Selectable, Button, Toggle, ToggleGroup, Slider, InputField, ScrollRect (engine not available here).
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public virtual Material material { get; set; }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }

        /// <summary>
        /// Empty here; Unity resizes the RectTransform to the sprite's size.
        /// </summary>
        public void SetNativeSize()
        {
        }
    }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        public Image image { get; set; }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        protected internal override void OnCreated()
        {
            // Unity's Button adds no Image by itself and leaves image unset until assigned; this
            // stub finds or adds one.
            image = GetComponent<Image>() ?? gameObject.AddComponent<Image>();
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged = new ToggleEvent();
        bool _isOn;
        ToggleGroup _group;

        public ToggleGroup group
        {
            get { return _group; }
            set
            {
                if (_group != null)
                    _group._toggles.Remove(this);
                _group = value;
                if (value != null)
                    value._toggles.Add(this);
            }
        }

        // as Unity's: in an active group an on toggle stays on unless the group allows switching off,
        // and the event is sent even then
        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (_isOn == value)
                    return;
                _isOn = value;
                if (_group != null && _group.gameObject.activeInHierarchy && (_isOn || (!_group.AnyTogglesOn() && !_group.allowSwitchOff)))
                {
                    _isOn = true;
                    _group.NotifyToggleOn(this);
                }
                onValueChanged.Invoke(_isOn);
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;
        internal readonly System.Collections.Generic.List<Toggle> _toggles = new System.Collections.Generic.List<Toggle>();

        public bool AnyTogglesOn()
        {
            return _toggles.Exists(t => t.isOn);
        }

        // as Unity's on enabling: one toggle on (the first of those on), unless the group allows none
        void OnEnable()
        {
            if (!allowSwitchOff && !AnyTogglesOn() && _toggles.Count != 0)
                _toggles[0].isOn = true;
            Toggle first = _toggles.Find(t => t.isOn);
            if (first != null)
                NotifyToggleOn(first);
        }

        public void NotifyToggleOn(Toggle toggle)
        {
            foreach (Toggle t in _toggles.ToArray())
            {
                if (t != toggle)
                    t.isOn = false;
            }
        }
    }

    public class Slider : Selectable
    {
        float _value;

        public virtual float value
        {
            get { return _value; }
            // Clamps to 0 to 1 because there is no minValue or maxValue here; Unity clamps to
            // those bounds.
            set { _value = value < 0f ? 0f : value > 1f ? 1f : value; }
        }
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content { get; set; }

        /// <summary>
        /// Unity's ScrollRect creates no child and leaves content null until set; this stub makes a
        /// Content child.
        /// </summary>
        protected internal override void OnCreated()
        {
            GameObject g = new GameObject("Content");
            g.transform.SetParent(transform, false);
            content = (RectTransform)g.transform;
        }
    }
}
