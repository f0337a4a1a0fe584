using System.Collections;
using UnityEngine;

/// <summary>
/// The scratch card of the scratch game, whose screen this version does not hold.
/// </summary>
public class Scratch : MonoBehaviour
{
    public static Scratch obj;

    void Awake()
    {
        obj = this;
    }

    /// <summary>
    /// Uncovers the card just bought without the player scratching it.
    /// </summary>
    public IEnumerator DoAutoScratch()
    {
        yield return null;
        ScratchMainScript.mainScript.ResultBar();
    }
}
