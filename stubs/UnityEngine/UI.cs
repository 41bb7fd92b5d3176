// Stands in for the engine's uGUI and event system: Text, ScrollRect and the pointer event data they use.

namespace UnityEngine.EventSystems
{
	public partial class PointerEventData
	{
		public Vector2 delta { get; }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.EventSystems;

	public partial class Text : MonoBehaviour
	{
		string m_Text = "";
		public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
	}

	public partial class ScrollRect : MonoBehaviour
	{
		Vector2 normalized;
		public bool horizontal = true, vertical = true;
		public Vector2 normalizedPosition { set => normalized = value; }
		public float horizontalNormalizedPosition { get => normalized.x; set => normalizedPosition = new Vector2(value, normalized.y); }
		public float verticalNormalizedPosition { get => normalized.y; set => normalizedPosition = new Vector2(normalized.x, value); }

		// A drag moves the normalized position by the pointer delta over the screen size.
		public virtual void OnDrag(PointerEventData eventData)
		{
			Vector2 d = eventData.delta;
			normalizedPosition = new Vector2(horizontal ? Mathf.Clamp01(normalized.x - d.x / Screen.width) : normalized.x, vertical ? Mathf.Clamp01(normalized.y - d.y / Screen.height) : normalized.y);
		}
		public virtual void OnEndDrag(PointerEventData eventData) { }
	}
}
