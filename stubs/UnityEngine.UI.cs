// Stand-in for Unity's UI and events (namespaces UnityEngine.UI, UnityEngine.Events), not Unity
// itself: only the members these scripts call. No layout or drawing; the host clicks a button
// with onClick.Invoke().
namespace UnityEngine.Events {

public delegate void UnityAction();

public class UnityEvent {
	UnityAction calls;
	public void AddListener(UnityAction call) { calls += call; }
	public void RemoveAllListeners() { calls = null; }
	public void Invoke() { if (calls != null) calls(); }
}

}

namespace UnityEngine.UI {

public class Selectable : Behaviour {
	public enum Transition { None, ColorTint }
	public Transition transition = Transition.ColorTint;
	public bool interactable = true;
}

public class Button : Selectable {
	public Events.UnityEvent onClick = new Events.UnityEvent();
}

public class Image : Behaviour {
	public Sprite sprite;
	public CanvasRenderer canvasRenderer { get { return GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>(); } }
	/// <summary>
	/// ignoreTimeScale is ignored in this stub, and the fade follows the scaled Time.time. In
	/// Unity, passing true fades on unscaled time.
	/// </summary>
	public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { canvasRenderer.Fade(alpha, duration); }
}

public class Text : Behaviour {
	public string text;
}

public class Scrollbar : Behaviour {
	public float value;
}

public class ScrollRect : Behaviour {
	public bool horizontal, vertical;
}

public class GridLayoutGroup : Behaviour {
	public enum Axis { Horizontal, Vertical }
	public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
	public Vector2 cellSize, spacing;
	public Axis startAxis;
	public RectOffset padding;
	public Constraint constraint;
	public int constraintCount;
	public TextAnchor childAlignment;
}

}
