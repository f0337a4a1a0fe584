using UnityEngine;

/// <summary>
/// Start trigger of the roulette ball; outtrig is the start position of this draw.
/// </summary>
public class StartTriggerScript : MonoBehaviour
{
    public static int outtrig;
    public static StartTriggerScript starttriggerobj;
    public GameObject innerWheel;
    public GameObject InnerWheelPolysurface;

    void Awake()
    {
        starttriggerobj = this;
    }
}
