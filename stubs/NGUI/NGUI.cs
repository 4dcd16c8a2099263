// Stand-in for the NGUI UI library (not the library itself): the widgets the game's scripts use.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
}

public class UISprite : UIWidget
{
	public string spriteName = "";

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UIAtlas : MonoBehaviour
{
}

public class UIInput : MonoBehaviour
{
	public string value = "";
	public string defaultText = "";

	public string text
	{
		get => value;
		set => this.value = value;
	}
}

public class UIDragCamera : MonoBehaviour
{
}
