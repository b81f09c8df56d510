// Stand-in for Unity's UI and events (UnityEngine.UI, UnityEngine.Events): graphics, selectables with
// their events, and UnityEvent. Listeners added while host/ builds a scene are the inspector's
// (persistent) ones, which RemoveAllListeners and RemoveListener leave in place, as in Unity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase<TAction> where TAction : System.Delegate
    {
        internal readonly List<TAction> persistent = new List<TAction>(), runtime = new List<TAction>();
        public void AddListener(TAction call) => (Engine.building ? persistent : runtime).Add(call);
        public void RemoveListener(TAction call) => runtime.Remove(call);
        public void RemoveAllListeners() => runtime.Clear();
        protected IEnumerable<TAction> Listeners => persistent.Concat(runtime).ToList();
    }

    public class UnityEvent : UnityEventBase<UnityAction>
    {
        public void Invoke() { foreach (var a in Listeners) a(); }
    }

    public class UnityEvent<T0> : UnityEventBase<UnityAction<T0>>
    {
        public void Invoke(T0 arg0) { foreach (var a in Listeners) a(arg0); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public bool IsInteractable()
        {
            if (!interactable) return false;
            for (var t = transform; t != null; t = t.parent)
            {
                var g = t.GetComponent<CanvasGroup>();
                if (g != null && !g.interactable) return false;
            }
            return true;
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool _isOn;
        public bool isOn
        {
            get => _isOn;
            set { if (_isOn == value) return; _isOn = value; onValueChanged.Invoke(value); }
        }
    }

    public class Slider : Selectable
    {
        float _value;
        /// <summary>
        /// Always clamped to 0..1 and raising no event, whereas Unity's Slider clamps to its
        /// minValue and maxValue and invokes onValueChanged.
        /// </summary>
        public float value { get => _value; set => _value = Mathf.Clamp01(value); }
    }
}
