// Stand-in for the Unity engine's UI and events (not Unity's code): texts, images, buttons,
// toggles and scroll views that keep their state and raise their events; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (var listener in listeners.ToArray())
            {
                listener();
            }
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (var listener in listeners.ToArray())
            {
                listener(arg0);
            }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        public string text { get; set; } = string.Empty;
    }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
    }

    /// <summary>
    /// A tap does something only on an interactable control that is active in the hierarchy.
    /// </summary>
    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;

        public bool IsTappable()
        {
            return interactable && enabled && gameObject.activeInHierarchy;
        }
    }

    public class Button : Selectable
    {
        public UnityEvent onClick { get; } = new UnityEvent();

        /// <summary>
        /// A tap on the button, as the engine's pointer-click handler takes it.
        /// </summary>
        public void OnPointerClick()
        {
            if (IsTappable())
            {
                onClick.Invoke();
            }
        }
    }

    public class Toggle : Selectable
    {
        private bool isOnValue;

        public UnityEvent<bool> onValueChanged { get; } = new UnityEvent<bool>();

        /// <summary>
        /// onValueChanged is raised whenever the value changes, also when set from code.
        /// </summary>
        public bool isOn
        {
            get { return isOnValue; }
            set
            {
                if (isOnValue != value)
                {
                    isOnValue = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        /// <summary>
        /// A tap flips the toggle.
        /// </summary>
        public void OnPointerClick()
        {
            if (IsTappable())
            {
                isOn = !isOn;
            }
        }
    }

    public class ScrollRect : Behaviour
    {
        private float verticalNormalizedPositionValue = 1f;

        public UnityEvent<Vector2> onValueChanged { get; } = new UnityEvent<Vector2>();

        /// <summary>
        /// 1 is the top and 0 the bottom; onValueChanged is raised when it changes.
        /// </summary>
        public float verticalNormalizedPosition
        {
            get { return verticalNormalizedPositionValue; }
            set
            {
                if (verticalNormalizedPositionValue != value)
                {
                    verticalNormalizedPositionValue = value;
                    onValueChanged.Invoke(new Vector2(0, value));
                }
            }
        }
    }
}
