[global::System.Serializable]
public partial class Globals : global::UnityEngine.MonoBehaviour
{
    public static int GameStarted, AmountLeft, BarStopped, Direction, inZone, inPlay, AdCounter;

    public Globals() {
    }

    /// <summary>
    /// Static constructor runs once per domain, before first use of Globals.
    /// </summary>
    static Globals() {
        Globals.GameStarted = 1;
        Globals.AmountLeft = 1;
    }

    public virtual void Main() {
    }
}
