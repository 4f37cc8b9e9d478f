/*
 * Keeps game-wide integer state in static fields, so one copy exists however many Globals
 * components are present.
 */
using System;
using UnityEngine;

[Serializable]
public class Globals : MonoBehaviour
{
    public static int GameStarted, AmountLeft, BarStopped, Direction, inZone, inPlay, AdCounter;

    /// <summary>
    /// Runs once before Globals is first used, setting GameStarted and AmountLeft to 1, while the
    /// other fields stay at 0.
    /// </summary>
    static Globals() {
        Globals.GameStarted = 1;
        Globals.AmountLeft = 1;
    }

    public virtual void Main() {
    }
}
