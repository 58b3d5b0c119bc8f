/*
 * A behaviour that finds its slider and label under RootCamera on Awake. Subclasses drive the
 * slider, show or clear an error hint, and call Finished, which fills the slider, runs OnComplete,
 * then fires the event set by SetEvent.
 */
using UnityEngine;

public abstract class Receiver : MonoBehaviour
{
    private GameObject m_Event;
    private string m_Function;

    private UISlider m_Slider;
    private UILabel m_Label;

    private void Awake()
    {
        // Both children must already exist when the component is added; a missing one ends in a
        // null dereference.
        m_Slider = transform.FindChild("RootCamera/Slider").GetComponent<UISlider>();
        m_Label = transform.FindChild("RootCamera/Label").GetComponent<UILabel>();
    }

    private void Update()
    {
        Update_impl();
    }

    public void SetEvent(GameObject eventReceiver, string functionName)
    {
        m_Event = eventReceiver;
        m_Function = functionName;
    }

    protected float SliderValue
    {
        get { return m_Slider.value; }
        set { m_Slider.value = value; }
    }

    protected abstract void Execute();

    protected virtual void OnComplete()
    {
    }

    protected virtual void Update_impl()
    {
    }

    protected void ShowNormal()
    {
        m_Label.text = string.Empty;
    }

    protected void ShowError(string format, params object[] args)
    {
        RuntimeUtil.LogError(format, args);
        m_Label.text = Languages.Hint;
    }

    protected void TriggerEvent()
    {
        RuntimeUtil.TriggerEvent(m_Event, m_Function);
    }

    protected void Finished()
    {
        SliderValue = 1.0f;
        OnComplete();
        TriggerEvent();
    }
}
