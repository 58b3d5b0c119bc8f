// Stand-in for NGUI's widgets, called members only.
using System;
using UnityEngine;

public class UISprite : MonoBehaviour
{
    public float alpha { get; set; } = 1;

    // There is no atlas here to take a size from.
    public void MakePixelPerfect() { }
}

public class UILabel : MonoBehaviour
{
    public string text { get; set; }
}

public class UISlider : MonoBehaviour
{
    public float value { get; set; }
}

// Moves the alpha of its object's UISprite to a value over a duration.
public class TweenAlpha : MonoBehaviour
{
    UISprite m_Sprite;
    float m_From, m_To, m_Duration, m_Elapsed;

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        var tween = go.GetComponent<TweenAlpha>() ?? go.AddComponent<TweenAlpha>();
        var sprite = go.GetComponent<UISprite>();
        (tween.m_Sprite, tween.m_From, tween.m_To, tween.m_Duration, tween.m_Elapsed, tween.enabled) = (sprite, sprite.alpha, alpha, duration, 0, true);
        return tween;
    }

    void Update()
    {
        m_Elapsed += Time.deltaTime;
        float done = Math.Min(1, m_Elapsed / m_Duration);
        m_Sprite.alpha = m_From + (m_To - m_From) * done;
        enabled = done < 1;
    }
}
