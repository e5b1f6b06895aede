/// <summary>
/// Auto-play state as AutoSpinControler.spin holds it, an int counting the rounds left: NONE
/// while no run is going.
/// </summary>
public static class eAutoSpin
{
    public const int NONE = 0;
}
