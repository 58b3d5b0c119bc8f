using UnityEngine;

/// <summary>
/// Scales a 960x640 UI to the screen.
/// </summary>
public abstract class UIFixedRoot : MonoBehaviour
{
    public bool automatic;
    public int fixedValue;

    /// <summary>
    /// The UI height that the fixed side gives.
    /// </summary>
    protected abstract float FixedHeight { get; }

    private void Update()
    {
        float height = automatic ? Screen.height : FixedHeight;
        transform.localScale = new Vector3(2.0f / height, 2.0f / height, 2.0f / height);
    }
}
