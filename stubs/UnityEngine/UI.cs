// Stand-in for Unity's uGUI package (UnityEngine.UI, UnityEngine.EventSystems) and the AI module's
// NavMeshAgent (UnityEngine.AI). The widgets hold their values and raise their events; nothing is
// drawn. A NavMeshAgent walks straight to its destination at its speed.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public bool IsActive() { return isActiveAndEnabled; }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public enum EventTriggerType { PointerDown, PointerUp }

    /// <summary>The pointer events a scene wires on an object: each entry's callback runs on its event.</summary>
    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        [Serializable] public class TriggerEvent : UnityEvent<BaseEventData> { }
        [Serializable] public class Entry { public EventTriggerType eventID; public TriggerEvent callback = new TriggerEvent(); }
        public List<Entry> triggers = new List<Entry>();

        void Execute(EventTriggerType id, BaseEventData data)
        {
            foreach (var e in triggers) if (e.eventID == id) e.callback.Invoke(data);
        }
        public void OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }
        public void OnPointerUp(PointerEventData eventData) { Execute(EventTriggerType.PointerUp, eventData); }
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current;
        void OnEnable() { current = this; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        [SerializeField] protected Color m_Color = Color.white;
        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = "";
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }

    public class Image : MaskableGraphic
    {
        [SerializeField] Sprite m_Sprite;
        /// <summary>
        /// fillAmount is a plain field in this stub, so any value is kept as set; Unity's Image
        /// clamps fillAmount to the range 0 to 1.
        /// </summary>
        public float fillAmount = 1f;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
    }

    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        [SerializeField] bool m_Interactable = true;
        public Graphic targetGraphic;
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
        public bool IsInteractable()
        {
            if (!m_Interactable) return false;
            // This stub walks every ancestor, and any CanvasGroup with interactable off blocks the
            // widget, even a disabled group. Unity skips disabled groups and stops climbing at a
            // group marked ignoreParentGroups.
            for (var t = transform; t != null; t = t.parent)
            {
                var g = t.GetComponent<CanvasGroup>();
                if (g != null && !g.interactable) return false;
            }
            return true;
        }
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

        /// <summary>
        /// Any click counts in this stub, since PointerEventData has no button; Unity's Button
        /// reacts only to the left button.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable()) m_OnClick.Invoke();
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;
        internal readonly List<Toggle> toggles = new List<Toggle>();
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        [SerializeField] bool m_IsOn;
        [SerializeField] ToggleGroup m_Group;
        public Graphic graphic;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get { return m_IsOn; }
            set { Set(value); }
        }

        void Set(bool value)
        {
            if (m_IsOn == value) return;
            if (!value && m_Group && !m_Group.allowSwitchOff && m_Group.toggles.TrueForAll(t => t == this || !t.isOn)) return;
            m_IsOn = value;
            if (graphic) graphic.enabled = value;
            if (value && m_Group)
                foreach (var t in m_Group.toggles.ToArray()) if (t != this && t.isOn) t.m_IsOn = false;
            onValueChanged.Invoke(value);
        }

        /// <summary>
        /// A toggle joins its group on enable and stays in the list after being disabled; Unity's
        /// Toggle leaves its group in OnDisable.
        /// </summary>
        void OnEnable() { if (m_Group && !m_Group.toggles.Contains(this)) m_Group.toggles.Add(this); }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable()) isOn = !isOn;
        }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        [SerializeField] float m_Value;
        public float minValue;
        public float maxValue = 1f;
        public bool wholeNumbers;
        public SliderEvent onValueChanged = new SliderEvent();

        public float value
        {
            get { return m_Value; }
            set { Set(value); }
        }

        void Set(float input)
        {
            var v = Mathf.Clamp(input, Math.Min(minValue, maxValue), Math.Max(minValue, maxValue));
            if (wholeNumbers) v = Mathf.Round(v);
            if (m_Value == v) return;
            m_Value = v;
            onValueChanged.Invoke(v);
        }
    }

    public class InputField : Selectable
    {
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [SerializeField] string m_Text = "";
        public int characterLimit;
        public Text textComponent;
        public Graphic placeholder;
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();

        public string text
        {
            get { return m_Text; }
            set
            {
                var v = value ?? "";
                if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
                if (m_Text == v) return;
                m_Text = v;
                if (textComponent) textComponent.text = v;
                onValueChanged.Invoke(v);
            }
        }

        /// <summary>Stand-in only: what happens when the player finishes typing.</summary>
        public void EndEdit() { onEndEdit.Invoke(m_Text); }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public int avoidancePriority = 50;
        public bool updatePosition = true;
        public bool updateRotation = true;
        public bool isStopped;
        Vector3 dest;
        bool path;
        Vector3 lastVelocity;

        public Vector3 destination { get { return dest; } set { SetDestination(value); } }
        public Vector3 velocity { get { return lastVelocity; } set { lastVelocity = value; } }

        public bool SetDestination(Vector3 target)
        {
            if (!isActiveAndEnabled) { Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh."); return false; }
            dest = target;
            path = true;
            return true;
        }

        internal override void EngineUpdate()
        {
            lastVelocity = Vector3.zero;
            if (!path || isStopped) return;
            var pos = transform.position;
            var to = dest - pos;
            var dist = to.magnitude;
            if (dist <= Math.Max(stoppingDistance, 0.001f)) { if (dist < 0.001f) path = false; return; }
            // The agent moves at full speed from its first frame and faces its heading at once.
            // Unity's agent speeds up by its acceleration and turns at its angular speed.
            var step = Math.Min(dist, speed * Time.deltaTime);
            var dir = to / dist;
            if (updatePosition) transform.position = pos + dir * step;
            if (updateRotation && new Vector3(dir.x, 0, dir.z).sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(new Vector3(dir.x, 0, dir.z));
            lastVelocity = Time.deltaTime > 0 ? dir * (step / Time.deltaTime) : Vector3.zero;
        }
    }
}
