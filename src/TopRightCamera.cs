using UnityEngine;

/// <summary>
/// Result list camera of the roulette tables; boolShowList asks it to show the list.
/// </summary>
public class TopRightCamera : MonoBehaviour
{
    public static bool boolShowList;
}
