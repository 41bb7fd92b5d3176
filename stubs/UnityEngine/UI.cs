// Stands in for the engine's uGUI and event system: Text, ScrollRect and the pointer event data they use.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IInitializePotentialDragHandler : IEventSystemHandler { void OnInitializePotentialDrag(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
	public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }

	public abstract partial class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() => isActiveAndEnabled;
	}

	public partial class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }
		public GameObject currentSelectedGameObject { get; private set; }
		public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
	}

	public partial class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
		public bool used { get; private set; }
		public void Use() => used = true;
		public GameObject selectedObject { get; set; }
	}

	public partial class PointerEventData : BaseEventData
	{
		public enum InputButton { Left = 0, Right = 1, Middle = 2 }
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public Vector2 pressPosition { get; set; }
		public Vector2 scrollDelta { get; set; }
		public InputButton button { get; set; }
		public int pointerId { get; set; }
		public int clickCount { get; set; }
		public float clickTime { get; set; }
		public bool dragging { get; set; }
		public bool eligibleForClick { get; set; }
		public GameObject pointerEnter { get; set; }
		public GameObject pointerPress { get; set; }
		public GameObject pointerDrag { get; set; }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.EventSystems;

	public abstract partial class Graphic : UIBehaviour
	{
		public Color color { get; set; } = Color.white;
		public bool raycastTarget { get; set; } = true;
		public Material material { get; set; }
		public RectTransform rectTransform => GetComponent<RectTransform>();
		public virtual void SetAllDirty() { }
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => color = new Color(color.r, color.g, color.b, alpha);
		public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) => color = targetColor;
	}

	public abstract partial class MaskableGraphic : Graphic { }

	public partial class Text : MaskableGraphic
	{
		[SerializeField] string m_Text = "";
		public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
		public Font font { get; set; }
		public int fontSize { get; set; } = 14;
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public bool supportRichText { get; set; } = true;
		public bool resizeTextForBestFit { get; set; }
		public float lineSpacing { get; set; } = 1f;
		public float preferredWidth => text.Length * fontSize * 0.5f;
		public float preferredHeight => fontSize;
	}

	public partial class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IScrollHandler
	{
		public enum MovementType { Unrestricted, Elastic, Clamped }
		[Serializable] public partial class ScrollRectEvent { readonly List<Action<Vector2>> calls = new List<Action<Vector2>>(); public void AddListener(Action<Vector2> a) => calls.Add(a); public void RemoveListener(Action<Vector2> a) => calls.Remove(a); public void Invoke(Vector2 v) { foreach (Action<Vector2> a in calls.ToArray()) a(v); } }
		Vector2 normalized;
		public RectTransform content;
		public RectTransform viewport;
		public bool horizontal = true, vertical = true, inertia = true;
		public MovementType movementType = MovementType.Elastic;
		public float elasticity = 0.1f, decelerationRate = 0.135f, scrollSensitivity = 1f;
		public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();
		public Vector2 velocity { get; set; }
		public Vector2 normalizedPosition { get => normalized; set { normalized = value; onValueChanged.Invoke(value); } }
		public float horizontalNormalizedPosition { get => normalized.x; set => normalizedPosition = new Vector2(value, normalized.y); }
		public float verticalNormalizedPosition { get => normalized.y; set => normalizedPosition = new Vector2(normalized.x, value); }
		public void StopMovement() => velocity = Vector2.zero;

		// A drag moves the normalized position by the pointer delta over the screen size.
		public virtual void OnInitializePotentialDrag(PointerEventData eventData) => velocity = Vector2.zero;
		public virtual void OnBeginDrag(PointerEventData eventData) { }
		public virtual void OnDrag(PointerEventData eventData)
		{
			Vector2 d = eventData.delta;
			normalizedPosition = new Vector2(horizontal ? Mathf.Clamp01(normalized.x - d.x / Screen.width) : normalized.x, vertical ? Mathf.Clamp01(normalized.y - d.y / Screen.height) : normalized.y);
		}
		public virtual void OnEndDrag(PointerEventData eventData) { }
		public virtual void OnScroll(PointerEventData eventData) { }
	}
}
