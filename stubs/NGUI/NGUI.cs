// Stand-in for NGUI: the widgets, buttons, event listener and tweens that the game's scripts use.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = new Color(1, 1, 1);
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UIRoot : MonoBehaviour
{
}

public class UICamera : MonoBehaviour
{
    public static Camera currentCamera;

    void Awake()
    {
        // This stub sets currentCamera once in Awake. In NGUI it tracks the camera handling the
        // current event.
        currentCamera = GetComponent<Camera>();
    }
}

public class EventDelegate
{
    MonoBehaviour target;
    string methodName;

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray())
        {
            d.target.Call(d.methodName);
        }
    }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        EventDelegate.Execute(onClick);
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;

    void OnClick()
    {
        onClick?.Invoke(gameObject);
    }
}

public class UITweener : MonoBehaviour
{
    /// <summary>
    /// This stub offers only Once and PingPong, while NGUI's UITweener also has Loop.
    /// </summary>
    public enum Style { Once, PingPong }
    public Style style;
    public float duration = 1f;
    float factor;
    int direction = 1;

    public void PlayForward()
    {
        direction = 1;
        enabled = true;
    }

    public void PlayReverse()
    {
        direction = -1;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        factor = direction > 0 ? 0 : 1;
        Sample(factor);
    }

    protected void Update()
    {
        factor += direction * Time.deltaTime / duration;
        if (factor > 1 || factor < 0)
        {
            factor = Mathf.Clamp(factor, 0, 1);
            if (style == Style.PingPong)
                direction = -direction;
            else
                enabled = false;
        }
        Sample(factor);
    }

    protected virtual void Sample(float f)
    {
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1;
    public float to = 1;

    protected override void Sample(float f)
    {
        UIWidget widget = GetComponent<UIWidget>();
        Color c = widget.color;
        c.a = from + (to - from) * f;
        widget.color = c;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = new Vector3(1, 1, 1);
    public Vector3 to = new Vector3(1, 1, 1);

    protected override void Sample(float f)
    {
        transform.localScale = from + (to - from) * f;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float f)
    {
        transform.localPosition = from + (to - from) * f;
    }
}
