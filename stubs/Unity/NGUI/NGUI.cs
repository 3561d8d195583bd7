// Stand-in for the NGUI 2.x widgets the game uses (UIWidget, UISprite, UISlicedSprite, UIFilledSprite,
// UILabel, UIPanel, UIGrid, UIFont, UIDragObject). There is no renderer here: the widgets keep their state (sprite name,
// text, depth, alpha, colour, fill, clip range, pivot) and draw nothing. NGUI's camera delivers OnClick,
// OnPress and OnDrag by SendMessage; the host does that here.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		Center,
		Bottom
	}

	public int depth;
	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	public void MarkAsChanged()
	{
	}

	public virtual void MakePixelPerfect()
	{
	}
}

public class UISprite : UIWidget
{
	public enum Type
	{
		Simple,
		Filled
	}

	public string spriteName = "";
	public Type type = Type.Simple;
	public float fillAmount = 1;
}

public class UISlicedSprite : UISprite
{
}

public class UIFilledSprite : UISprite
{
}

public class UIFont : MonoBehaviour
{
}

public class UILabel : UIWidget
{
	public string text = "";
	public UIFont font;
	public int maxLineCount;
}

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
}

// Lays its active children out in rows of maxPerLine cells (a single row when 0), in name order.
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200;
	public float cellHeight = 200;
	public int maxPerLine;

	public void Reposition()
	{
		System.Collections.Generic.List<Transform> list = new System.Collections.Generic.List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (t.gameObject.activeSelf)
				list.Add(t);
		}
		list.Sort(delegate(Transform a, Transform b) { return string.CompareOrdinal(a.name, b.name); });
		for (int i = 0; i < list.Count; i++)
		{
			int x = maxPerLine > 0 ? i % maxPerLine : i;
			int y = maxPerLine > 0 ? i / maxPerLine : 0;
			list[i].localPosition = new Vector3(cellWidth * x, -cellHeight * y, list[i].localPosition.z);
		}
	}
}

// Moves its target along with the touch that drags it (NGUI's UIDragObject, without momentum or bounds).
public class UIDragObject : MonoBehaviour
{
	public Transform target;

	void OnDrag(Vector2 delta)
	{
		if (target != null)
			target.localPosition = target.localPosition + new Vector3(delta.x, delta.y, 0);
	}
}
