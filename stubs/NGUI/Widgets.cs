// A small working replacement of the NGUI widgets the game's scripts use: they hold their state,
// a widget's alpha is its color's alpha, and a tween sets the scale it ends on.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }

    /// <summary>The widget or panel on the parent transform.</summary>
    public UIRect parent => transform.parent == null ? null : transform.parent.GetComponent<UIRect>();
}

public class UIWidget : UIRect
{
    public Color color = new Color(1, 1, 1, 1);
    public override float alpha { get => color.a; set => color.a = value; }
}

public class UILabel : UIWidget
{
    public string text;
}

public class UISprite : UIWidget { }

public class UIPanel : UIRect
{
    public override float alpha { get; set; } = 1;
}

public class UIButton : MonoBehaviour
{
    public string normalSprite;
}

public class UIInput : MonoBehaviour
{
    public UILabel label;
}

public class UIToggle : MonoBehaviour
{
    public bool value;
}

public class TweenScale : MonoBehaviour
{
    public Vector3 from, to = new Vector3(1, 1, 1);
    public void PlayForward() => transform.localScale = to;
    public void PlayReverse() => transform.localScale = from;
}
