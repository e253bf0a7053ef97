// Stand-in for the NGUI touch UI kit: the widgets keep what scripts set (text, depth, colour, the
// typed value); nothing is drawn, and `show` prints them.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;
}

public class UISprite : UIWidget { }

public class UILabel : UIWidget
{
	public string text = "";
}

public class UIPanel : MonoBehaviour { }

public class UIInput : MonoBehaviour
{
	public string value = "";
}

/// <summary>Calls a method by name on the target (or its own object) when clicked.</summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick() { (target != null ? target : gameObject).SendMessage(functionName); }
}
