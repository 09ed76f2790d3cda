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

    public enum PointerButton { Left, Right, Middle }

    public class BaseEventData
    {
        public GameObject selectedObject;
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public Vector2 pressPosition;
        public Vector2 delta;
        public int clickCount = 1;
        public PointerButton button;
        public GameObject pointerPress;
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public enum InputButton { Left, Right, Middle }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject;
        void OnEnable() { current = this; }
        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
        public bool IsPointerOverGameObject() { return false; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        [SerializeField] protected Color m_Color = Color.white;
        public bool raycastTarget = true;
        public Material material;
        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public RectTransform rectTransform { get { return transform as RectTransform; } }
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { var c = m_Color; c.a = alpha; m_Color = c; }
        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) { m_Color = targetColor; }
        public void SetAllDirty() { }
    }

    public class MaskableGraphic : Graphic { public bool maskable = true; }

    public class Font : Object { }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class Text : MaskableGraphic
    {
        [SerializeField] protected string m_Text = "";
        public int fontSize = 14;
        public Font font;
        public TextAnchor alignment;
        public bool supportRichText = true;
        public bool resizeTextForBestFit;
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
        [SerializeField] Sprite m_Sprite;
        public Sprite overrideSprite;
        public Type type;
        public FillMethod fillMethod;
        public float fillAmount = 1f;
        public bool preserveAspect;
        public bool fillClockwise = true;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public void SetNativeSize() { }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
        public Rect uvRect = new Rect(0, 0, 1, 1);
    }

    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, disabledColor;
        public float colorMultiplier, fadeDuration;
        public static ColorBlock defaultColorBlock { get { return new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.gray, disabledColor = Color.gray, colorMultiplier = 1f, fadeDuration = 0.1f }; } }
    }

    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        [SerializeField] bool m_Interactable = true;
        public Graphic targetGraphic;
        public ColorBlock colors = ColorBlock.defaultColorBlock;
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
        public bool IsInteractable()
        {
            if (!m_Interactable) return false;
            for (var t = transform; t != null; t = t.parent)
            {
                var g = t.GetComponent<CanvasGroup>();
                if (g != null && !g.interactable) return false;
            }
            return true;
        }
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void Select() { if (EventSystem.current) EventSystem.current.SetSelectedGameObject(gameObject); }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable()) m_OnClick.Invoke();
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;
        internal readonly List<Toggle> toggles = new List<Toggle>();
        public void SetAllTogglesOff() { foreach (var t in toggles.ToArray()) t.isOn = false; }
        public bool AnyTogglesOn() { return toggles.Exists(t => t.isOn); }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        [SerializeField] bool m_IsOn;
        [SerializeField] ToggleGroup m_Group;
        public Graphic graphic;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public ToggleGroup group
        {
            get { return m_Group; }
            set { if (m_Group) m_Group.toggles.Remove(this); m_Group = value; if (value) value.toggles.Add(this); }
        }

        public bool isOn
        {
            get { return m_IsOn; }
            set { Set(value, true); }
        }

        public void SetIsOnWithoutNotify(bool value) { Set(value, false); }

        void Set(bool value, bool notify)
        {
            if (m_IsOn == value) return;
            if (!value && m_Group && !m_Group.allowSwitchOff && m_Group.toggles.TrueForAll(t => t == this || !t.isOn)) return;
            m_IsOn = value;
            if (graphic) graphic.enabled = value;
            if (value && m_Group)
                foreach (var t in m_Group.toggles.ToArray()) if (t != this && t.isOn) t.m_IsOn = false;
            if (notify) onValueChanged.Invoke(value);
        }

        void OnEnable() { if (m_Group && !m_Group.toggles.Contains(this)) m_Group.toggles.Add(this); }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable()) isOn = !isOn;
        }
    }

    public class Slider : Selectable
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        [SerializeField] float m_Value;
        public float minValue;
        public float maxValue = 1f;
        public bool wholeNumbers;
        public Direction direction;
        public RectTransform fillRect, handleRect;
        public SliderEvent onValueChanged = new SliderEvent();

        public float value
        {
            get { return m_Value; }
            set { Set(value, true); }
        }

        public float normalizedValue
        {
            get { return Mathf.Approximately(minValue, maxValue) ? 0f : Mathf.InverseLerp(minValue, maxValue, value); }
            set { this.value = Mathf.Lerp(minValue, maxValue, value); }
        }

        public void SetValueWithoutNotify(float input) { Set(input, false); }

        void Set(float input, bool notify)
        {
            var v = Mathf.Clamp(input, Math.Min(minValue, maxValue), Math.Max(minValue, maxValue));
            if (wholeNumbers) v = Mathf.Round(v);
            if (m_Value == v) return;
            m_Value = v;
            if (notify) onValueChanged.Invoke(v);
        }
    }

    public class Scrollbar : Selectable
    {
        [Serializable] public class ScrollEvent : UnityEvent<float> { }
        public float value;
        public float size;
        public ScrollEvent onValueChanged = new ScrollEvent();
    }

    public class ScrollRect : UIBehaviour
    {
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
        public RectTransform content;
        public RectTransform viewport;
        public bool horizontal = true, vertical = true;
        public Vector2 normalizedPosition;
        public float horizontalNormalizedPosition, verticalNormalizedPosition;
        public Vector2 velocity;
        public ScrollRectEvent onValueChanged = new ScrollRectEvent();
        public void StopMovement() { velocity = Vector2.zero; }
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
        public bool isFocused { get { return false; } }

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
        public void ActivateInputField() { }
        public void DeactivateInputField() { }
    }

    public class Dropdown : Selectable
    {
        [Serializable] public class DropdownEvent : UnityEvent<int> { }
        public int value;
        public DropdownEvent onValueChanged = new DropdownEvent();
    }

    public class Mask : UIBehaviour { public bool showMaskGraphic = true; }
    public class RectMask2D : UIBehaviour { }
    public class Shadow : UIBehaviour { public Color effectColor = Color.black; public Vector2 effectDistance = new Vector2(1, -1); }
    public class Outline : Shadow { }
    public class LayoutElement : UIBehaviour { public float minWidth, minHeight, preferredWidth, preferredHeight, flexibleWidth, flexibleHeight; public bool ignoreLayout; }
    public class LayoutGroup : UIBehaviour { public float spacing; }
    public class HorizontalLayoutGroup : LayoutGroup { }
    public class VerticalLayoutGroup : LayoutGroup { }
    public class GridLayoutGroup : LayoutGroup { public Vector2 cellSize; }
    public class ContentSizeFitter : UIBehaviour { }
    public class CanvasScaler : UIBehaviour { public Vector2 referenceResolution = new Vector2(800, 600); public float matchWidthOrHeight; }
    public class GraphicRaycaster : UIBehaviour { }
    public class AspectRatioFitter : UIBehaviour { public float aspectRatio = 1f; }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
        public static void MarkLayoutForRebuild(RectTransform rect) { }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float angularSpeed = 120f;
        public float acceleration = 8f;
        public float stoppingDistance;
        public float radius = 0.5f;
        public float height = 2f;
        public float baseOffset;
        public int avoidancePriority = 50;
        public bool autoBraking = true;
        public bool updatePosition = true;
        public bool updateRotation = true;
        public bool isStopped;
        Vector3 dest;
        bool path;
        Vector3 lastVelocity;

        public Vector3 destination { get { return dest; } set { SetDestination(value); } }
        public bool hasPath { get { return path; } }
        public bool pathPending { get { return false; } }
        public bool isOnNavMesh { get { return isActiveAndEnabled; } }
        public bool isOnOffMeshLink { get { return false; } }
        public Vector3 velocity { get { return lastVelocity; } set { lastVelocity = value; } }
        public Vector3 desiredVelocity { get { return lastVelocity; } }
        public Vector3 nextPosition { get { return transform.position; } set { transform.position = value; } }
        public float remainingDistance { get { return path ? Vector3.Distance(transform.position, dest) : 0f; } }

        public bool SetDestination(Vector3 target)
        {
            if (!isActiveAndEnabled) { Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh."); return false; }
            dest = target;
            path = true;
            return true;
        }

        public void ResetPath() { path = false; lastVelocity = Vector3.zero; }
        public bool Warp(Vector3 newPosition) { transform.position = newPosition; path = false; return true; }
        public void Move(Vector3 offset) { transform.position += offset; }

        internal override void EngineUpdate()
        {
            lastVelocity = Vector3.zero;
            if (!path || isStopped) return;
            var pos = transform.position;
            var to = dest - pos;
            var dist = to.magnitude;
            if (dist <= Math.Max(stoppingDistance, 0.001f)) { if (dist < 0.001f) path = false; return; }
            var step = Math.Min(dist, speed * Time.deltaTime);
            var dir = to / dist;
            if (updatePosition) transform.position = pos + dir * step;
            if (updateRotation && new Vector3(dir.x, 0, dir.z).sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(new Vector3(dir.x, 0, dir.z));
            lastVelocity = Time.deltaTime > 0 ? dir * (step / Time.deltaTime) : Vector3.zero;
        }
    }

    public class NavMeshObstacle : Behaviour { public bool carving; }

    public struct NavMeshHit { public Vector3 position; public bool hit; public float distance; }

    public static class NavMesh
    {
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition, hit = true };
            return true;
        }
        public const int AllAreas = -1;
    }
}
