// Stand-in for the Unity engine: UI (Canvas, CanvasGroup, RectTransformUtility, GUI, UnityEngine.UI, EventSystems, SceneManagement); nothing is drawn.
namespace UnityEngine
{
	public class Canvas : Behaviour
	{
		/// <summary>
		/// Always null with no setter, while Unity's worldCamera can be assigned.
		/// </summary>
		public Camera worldCamera { get; }
	}

	public class CanvasGroup : Behaviour
	{
		float _alpha = 1f;
		public float alpha { get => _alpha; set => _alpha = Mathf.Clamp(value, 0f, 1f); }
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
	}

	public static class RectTransformUtility
	{
		// Overlay canvas: the screen point less the rect's world position.
		public static void ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			Vector3 p = rect.position;
			localPoint = new Vector2(screenPoint.x - p.x, screenPoint.y - p.y);
		}
	}

	public class GUISkin : ScriptableObject { }

	public static class GUI
	{
		public static GUISkin skin { get; set; }
		public static void Box(Rect position, string text) { }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}

	public class Image : Graphic
	{
		float fill = 1f;
		public Sprite sprite { get; set; }
		public float fillAmount { get => fill; set => fill = Mathf.Clamp(value, 0f, 1f); }
	}

	public class Button : MonoBehaviour { }

	public class Slider : MonoBehaviour
	{
		float max = 1f, val;
		public float maxValue { get => max; set { max = value; this.value = val; } }
		/// <summary>
		/// Clamps to 0..maxValue: there is no minValue, which Unity's Slider has, and no
		/// onValueChanged event.
		/// </summary>
		public float value { get => val; set => val = Mathf.Clamp(value, 0f, max); }
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }

	public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }

	// Unity's event system sends a pointer's events to the handlers on the components of the UI object under it.
	public static class ExecuteEvents
	{
		public static readonly System.Action<IBeginDragHandler, PointerEventData> beginDragHandler = (h, d) => h.OnBeginDrag(d);
		public static readonly System.Action<IDragHandler, PointerEventData> dragHandler = (h, d) => h.OnDrag(d);
		public static readonly System.Action<IEndDragHandler, PointerEventData> endDragHandler = (h, d) => h.OnEndDrag(d);

		public static void Execute<T>(GameObject target, PointerEventData eventData, System.Action<T, PointerEventData> functor)
		{
			foreach (T handler in target.GetComponents<T>())
				if (!(handler is Behaviour b) || b.enabled) functor(handler, eventData);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
}
