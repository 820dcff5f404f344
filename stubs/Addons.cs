// Stand-in for the 2D Toolkit sprites and the NGUI widgets that the scripts use: the state they
// hold, with nothing drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color;
}

public class tk2dAnimatedSprite : tk2dSprite
{
}

public class UIButtonColor : MonoBehaviour
{
	public bool isEnabled = true;

	public void turnable(bool enable)
	{
		this.isEnabled = enable;
	}
}

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UIFilledSprite : MonoBehaviour
{
	public float fillAmount;
}

public class UISlicedSprite : MonoBehaviour
{
	public string spriteName;
}
