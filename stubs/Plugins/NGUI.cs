// Stands in for the NGUI user-interface plug-in: the widgets (labels, sprites, textures), slider,
// panel, image button, drag camera, tweeners (position and alpha, run on the frame loop), button
// message and text input that the scripts use. Nothing is drawn; widgets keep what they would show.
using UnityEngine;

/// <summary>Base of the drawn widgets: color and alpha.</summary>
public class UIWidget : MonoBehaviour
{
	Color mColor = Color.white;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { Color c = mColor; c.a = Mathf.Clamp01(value); color = c; }
	}

	/// <summary>NGUI rebuilds the widget's geometry on the next draw; nothing is drawn here, so there is
	/// nothing to rebuild: the widget's fields already hold what it shows.</summary>
	public void MarkAsChanged()
	{
	}
}

public class UILabel : UIWidget
{
	string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}
}

public class UISprite : UIWidget
{
	string mSpriteName = "";
	float mFillAmount = 1f;

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}

	/// <summary>Shown part of a filled sprite, 0 to 1.</summary>
	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}

public class UITexture : UIWidget
{
	Texture mTexture;

	public Texture mainTexture
	{
		get { return mTexture; }
		set { mTexture = value; }
	}
}

/// <summary>A panel: nothing is drawn here, so it only carries the enabled flag the scripts switch.</summary>
public class UIPanel : MonoBehaviour
{
}

public class UISlider : MonoBehaviour
{
	float mValue = 1f;

	public float sliderValue
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}

/// <summary>An image button. Setting isEnabled turns its collider on or off (disabled, NGUI sends it no
/// clicks) and puts normalSprite, when set, on the target sprite (else the first active UISprite on or
/// under it); the hover and pressed sprites are kept but never shown, as nothing hovers or presses here.</summary>
public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	bool mEnabled = true;

	public bool isEnabled
	{
		get { Collider c = collider; return c != null ? c.enabled : mEnabled; }
		set
		{
			mEnabled = value;
			Collider c = collider;
			if (c != null) c.enabled = value;
			UISprite s = target != null ? target : GetComponentInChildren<UISprite>();
			if (s != null && !string.IsNullOrEmpty(normalSprite)) s.spriteName = normalSprite;
		}
	}
}

/// <summary>A camera that UIDragCamera objects scroll. Nothing sends drags to UI objects here, so it
/// only marks the camera the scripts look up.</summary>
public class UIDraggableCamera : MonoBehaviour
{
}

/// <summary>Names the draggable camera that drags on its object would scroll.</summary>
public class UIDragCamera : MonoBehaviour
{
	public UIDraggableCamera draggableCamera;
}

/// <summary>Runs from 0 to 1 over duration seconds of game time, one step each Update, then disables itself.</summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseOut }

	public Method method = Method.Linear;
	public float duration = 1f;
	float mFactor;

	void Update()
	{
		mFactor = duration > 0f ? Mathf.Clamp01(mFactor + Time.deltaTime / duration) : 1f;
		Sample(mFactor);
		if (mFactor >= 1f) enabled = false;
	}

	/// <summary>Back to the start values.</summary>
	public void Reset()
	{
		mFactor = 0f;
		Sample(0f);
	}

	void Sample(float f)
	{
		if (method == Method.EaseOut) f = Mathf.Sin(0.5f * Mathf.PI * f);
		OnUpdate(f);
	}

	protected abstract void OnUpdate(float factor);

	/// <summary>The object's tweener of type T (added when missing), restarted over duration seconds.</summary>
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T t = go.GetComponent<T>();
		if (t == null) t = go.AddComponent<T>();
		t.duration = duration;
		t.method = Method.Linear;
		t.mFactor = 0f;
		t.enabled = true;
		return t;
	}
}

/// <summary>Moves the object's localPosition from `from` to `to`.</summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor)
	{
		transform.localPosition = from * (1f - factor) + to * factor;
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition t = Begin<TweenPosition>(go, duration);
		t.from = go.transform.localPosition;
		t.to = pos;
		return t;
	}
}

/// <summary>Fades the alpha of every widget on the object and under it from `from` to `to`.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor)
	{
		foreach (UIWidget w in GetComponentsInChildren<UIWidget>(true)) w.alpha = from + (to - from) * factor;
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha t = Begin<TweenAlpha>(go, duration);
		UIWidget w = go.GetComponentInChildren<UIWidget>();
		t.from = w != null ? w.alpha : 1f;
		t.to = alpha;
		return t;
	}
}

/// <summary>On click sends functionName (no argument) to target, or to its own object when target is null.</summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		(target != null ? target : gameObject).SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>A text field: text is what was typed (the host types it); label, when set, shows it.</summary>
public class UIInput : MonoBehaviour
{
	public UILabel label;
	string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; if (label != null) label.text = mText; }
	}
}
