// A plain stand-in for NGUI, the UI plug-in: widgets that hold what the game sets. NGUI's event
// system, which calls OnClick, OnPress and OnDrag, is the host's part.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIButton : MonoBehaviour
{
	public Color defaultColor = Color.white;
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
}

// A button's callback; the game keeps a list of them and never calls it.
public class EventDelegate
{
}
