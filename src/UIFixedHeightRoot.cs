/// <summary>
/// The UI height is fixedValue itself, whatever the screen's shape.
/// </summary>
public class UIFixedHeightRoot : UIFixedRoot
{
    protected override float FixedHeight
    {
        get { return fixedValue; }
    }
}
