using UnityEngine;

/// <summary>
/// The value of a chip toggle.
/// </summary>
public class ChipAmount : MonoBehaviour
{
    public int Amount;
}
