/*
 * Fades a logo sprite in and out, then reports back and removes itself. Initialize must set the
 * receiver before Start runs. Launch does this right after AddComponent. The fade-in tween lasts 1
 * second and the fade-out 0.2 seconds, and the whole sequence takes 2 seconds.
 */
using System.Collections;
using UnityEngine;

public class Logo : MonoBehaviour
{
    private GameObject m_Event;
    private string m_Function;

    private UISprite m_Sprite;

    private void Awake()
    {
        m_Sprite = transform.FindChild("RootCamera/Sprite").GetComponent<UISprite>();
        m_Sprite.MakePixelPerfect();
        // Starts fully transparent so Start can fade it in.
        m_Sprite.alpha = 0.0F;
    }

    public void Initialize(GameObject eventReceiver, string functionName)
    {
        m_Event = eventReceiver;
        m_Function = functionName;
    }

    IEnumerator Start()
    {
        TweenAlpha.Begin(m_Sprite.gameObject, 1.0f, 1.0f);
        yield return new WaitForSeconds(1.5f);
        TweenAlpha.Begin(m_Sprite.gameObject, 0.2f, 0.0f);
        yield return new WaitForSeconds(0.5f);

        // This calls back into Launch.OnLogoOver.
        m_Event.SendMessage(m_Function, SendMessageOptions.DontRequireReceiver);

        Destroy(gameObject);
    }
}
