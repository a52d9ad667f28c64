// Stand-in for NGUI, Tasharen's UI package: the widgets the game sets and the tweens it plays,
// run on the frame clock. There is no renderer: widgets only hold their values.
using System;
using UnityEngine;

public class UIBasicSprite : MonoBehaviour
{
    public enum Flip { Nothing, Horizontally, Vertically, Both }

    public Flip flip;
    public Color color = Color.white;
}

public class UISprite : UIBasicSprite
{
    public string spriteName;
    public Material material;
}

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISlider : MonoBehaviour
{
    public float value = 1;
}

public class UIButtonColor : MonoBehaviour { }

/// <summary>
/// Runs while enabled over its duration; at the end it disables itself and sends callWhenFinished
/// to eventReceiver.
/// </summary>
public class UITweener : MonoBehaviour
{
    public float duration = 0.5f;
    public GameObject eventReceiver;
    public string callWhenFinished;
    float factor;

    public void ResetToBeginning()
    {
        factor = 0;
        OnUpdate(0);
    }

    public void Play() => enabled = true;

    void Update()
    {
        factor = Math.Min(1, factor + Time.deltaTime / duration);
        OnUpdate(factor);
        if (factor < 1) return;
        enabled = false;
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished);
    }

    protected virtual void OnUpdate(float factor) { }
}

public class TweenScale : UITweener { }

public class TweenRotation : UITweener { }

/// <summary>Fades the alpha of the sprite on its object from one value to another.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1, to = 1;

    protected override void OnUpdate(float factor)
    {
        UISprite sprite = GetComponent<UISprite>();
        sprite.color.a = from + (to - from) * factor;
    }
}
