// Stand-in for the NGUI user-interface kit: UIRect, UIWidget, UILabel, UISprite, UITexture, UIPanel and UIRoot keeping their state.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Anything with an alpha that TweenAlpha can fade (a widget or a panel).</summary>
public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;
	public Pivot pivot = Pivot.Center;
	public bool autoResizeBoxCollider;

	public Pivot rawPivot { get { return pivot; } set { pivot = value; } }
	public override float alpha { get { return color.a; } set { color = new Color(color.r, color.g, color.b, value); } }

	/// <summary>Bottom-left, top-left, top-right, bottom-right, in the widget's own space.</summary>
	public Vector3[] localCorners {
		get {
			float x = pivot == Pivot.TopLeft || pivot == Pivot.Left || pivot == Pivot.BottomLeft ? 0f
				: pivot == Pivot.TopRight || pivot == Pivot.Right || pivot == Pivot.BottomRight ? -width : -width * 0.5f;
			float y = pivot == Pivot.BottomLeft || pivot == Pivot.Bottom || pivot == Pivot.BottomRight ? 0f
				: pivot == Pivot.TopLeft || pivot == Pivot.Top || pivot == Pivot.TopRight ? -height : -height * 0.5f;
			return new[] { new Vector3(x, y, 0f), new Vector3(x, y + height, 0f), new Vector3(x + width, y + height, 0f), new Vector3(x + width, y, 0f) };
		}
	}

	public Vector3[] worldCorners {
		get {
			var corners = localCorners;
			for (int i = 0; i < 4; i++) corners[i] = transform.TransformPoint(corners[i]);
			return corners;
		}
	}

	public Vector3 worldCenter {
		get { var c = localCorners; return transform.TransformPoint((c[0] + c[2]) * 0.5f); }
	}

	/// <summary>The widget's corners in relativeTo's space.</summary>
	public Bounds CalculateBounds (Transform relativeTo)
	{
		var corners = worldCorners;
		var min = relativeTo.InverseTransformPoint(corners[0]);
		var max = relativeTo.InverseTransformPoint(corners[2]);
		var bounds = new Bounds(min, Vector3.zero);
		bounds.Encapsulate(max);
		return bounds;
	}

	/// <summary>The panel that draws this widget: the nearest UIPanel above it.</summary>
	public UIPanel CreatePanel ()
	{
		return GetComponentInParent<UIPanel>();
	}

	public void ParentHasChanged ()
	{
		CreatePanel();
	}

	/// <summary>Nothing is drawn here, so the widget has no geometry to rebuild.</summary>
	public void Update () { }

	public virtual void MakePixelPerfect () { }
}

public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize = 16;
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName = "";

	public UISpriteData GetAtlasSprite ()
	{
		return atlas != null ? atlas.GetSprite(spriteName) : null;
	}

	/// <summary>Sizes the widget to its atlas sprite.</summary>
	public override void MakePixelPerfect ()
	{
		var sprite = GetAtlasSprite();
		if (sprite != null) {
			width = sprite.width;
			height = sprite.height;
		}
	}
}

public class UITexture : UIWidget
{
	public Texture mainTexture;

	/// <summary>Sizes the widget to its texture.</summary>
	public override void MakePixelPerfect ()
	{
		if (mainTexture != null) {
			width = mainTexture.width;
			height = mainTexture.height;
		}
	}
}

public class UIPanel : UIRect
{
	/// <summary>The enabled panels.</summary>
	public static List<UIPanel> list = new List<UIPanel>();

	public int depth;
	[SerializeField] float mAlpha = 1f;

	public override float alpha { get { return mAlpha; } set { mAlpha = value; } }

	void OnEnable () { list.Add(this); }
	void OnDisable () { list.Remove(this); }
}

public class UIRoot : MonoBehaviour
{
}
