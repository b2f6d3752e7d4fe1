/*
 * A single switch maps message numbers to fixed English strings. Only the numbers 16–19, 26–31 and
 * 37 have a case, and any other number, 0 or negative included, returns an empty string rather
 * than throwing.
 */
using UnityEngine;

/// <summary>
/// The game's texts, and the place of room 4's touch zone.
/// </summary>
public static class LocScr {
    /// <summary>
    /// Static and writable, so a change made by any script holds for the rest of the run.
    /// </summary>
    public static Vector3 touchPos = new Vector3(24f, 1f, 0f);

    public static string getText(int n){
        switch (n) {
            case 16: return "It was dark here. Make it light.";
            case 17: return "It was bright here. Make it dark.";
            case 18: return "Solved!";
            case 19: return "The key falls.";
            case 26: return "Click! The floor is gone.";
            case 27: return "A new room is open.";
            case 28: return "Hold your finger by the boy.";
            case 29: return "Fire!";
            case 30: return "Now step out of the game for a while.";
            case 31: return "A house is standing here.";
            case 37: return "The house's cellar.";
        }
        return "";
    }
}
