// Stand-in for the NGUI widgets that src/mainScreen.cs uses, not NGUI's code. A click is SendMessage("OnClick") on
// the button's object, as NGUI's camera sends it.
using UnityEngine;

public class UILabel : Component { public string text; }
public class UIButton : Component { public string normalSprite; }
public class UIImageButton : Component { public string normalSprite; }

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;

    void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }

    public static UIEventListener Get(GameObject go) => go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
}
