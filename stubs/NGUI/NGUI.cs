// Stand-in for NGUI (UIWidget, UILabel, UISprite, UICamera): widgets hold what the scripts set; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;
}

public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize;
}

public class UISprite : UIWidget { }

public class UICamera : MonoBehaviour { }
