// Stand-in for the NGUI widgets of the game's panels: only the members that the scripts call.
// Nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UISprite : MonoBehaviour
{
    public string spriteName;
}

public class UIToggle : MonoBehaviour
{
    public bool value;
}

public class UIButton : MonoBehaviour
{
    public string normalSprite;
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;
}

public class UIInput : MonoBehaviour
{
    public string value;
}
