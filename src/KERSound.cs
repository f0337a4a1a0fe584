using UnityEngine;

/// <summary>
/// The Khiladi table's sound cues, played on the AudioSource of the same object ("SOUND MANAGER").
/// </summary>
public class KERSound : MonoBehaviour
{
    public AudioClip betButtonSound, buttonSound, noMoreBetSound, tenSecondLeftSound, tuneSound, roulleteStartSound, winSound;
    /// <summary>
    /// One call-out per result number, indexed by the number.
    /// </summary>
    public AudioClip[] resultSounds;
    private AudioSource audioSource;

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void Betbuttonsoundmethod()
    {
        audioSource.PlayOneShot(betButtonSound);
    }

    public void buttonSoundmethod()
    {
        audioSource.PlayOneShot(buttonSound);
    }

    public void Nomorebetmethod()
    {
        audioSource.PlayOneShot(noMoreBetSound);
    }

    public void tensecondleftmethod()
    {
        audioSource.PlayOneShot(tenSecondLeftSound);
    }

    public void tunemethod()
    {
        audioSource.PlayOneShot(tuneSound);
    }

    public void RoulleteStartmethod()
    {
        audioSource.PlayOneShot(roulleteStartSound);
    }

    public void Resultmethod(int result)
    {
        audioSource.PlayOneShot(resultSounds[result]);
    }

    public void Winmethod()
    {
        audioSource.PlayOneShot(winSound);
    }
}
