/*
 * Plays the game's sound effects on this GameObject's AudioSource in answer to Globals actions,
 * subscribing while enabled and unsubscribing when disabled. Timer in the table controller drives
 * the countdown: the 15-second action starts a clip repeating every second, the 5-second action
 * plays one clip, and the zero action stops the repeat.
 */
using UnityEngine;

public class SOUND_CONTROLLER : MonoBehaviour
{
    AudioSource audioSource;
    [SerializeField] AudioClip AnimationClip;
    [SerializeField] AudioClip ButtonsClips;
    [SerializeField] AudioClip BetButtonClips;
    [SerializeField] AudioClip Last5Sec;
    [SerializeField] AudioClip Last15Sec;
    [SerializeField] AudioClip NoMorebetplease;
    [SerializeField] AudioClip YouWinBGM;
    [SerializeField] AudioClip YouWin;

    /// <summary>
    /// Needs an AudioSource on the same GameObject; sounds play only when an action fires.
    /// </summary>
    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        audioSource.playOnAwake = false;
    }

    /// <summary>
    /// Each subscription has a matching removal in OnDisable, so a disabled controller plays
    /// nothing.
    /// </summary>
    private void OnEnable()
    {
        Globals.ACTION_ANIMATION_SOUNDON += AnimationSoundOn;
        Globals.ACTION_ANIMATION_SOUNDOFF += AnimationSoundOff;
        Globals.ACTION_BET_BUTTON_SOUNDON += BetButtonsSoundOn;
        Globals.ACTION_BUTTON_SOUNDON += ButtonsSoundOn;
        Globals.ACTION_TIMER_SOUNDLAST15 += Last15Sound;
        Globals.ACTION_TIMER_SOUNDLAST5 += Last5Sound;
        Globals.ACTION_TIMER_SOUNDLAST0OFF += Last0SoundOff;
        Globals.ACTION_TIMER_NoMorebets += NomorebetsSound;
        Globals.ACTION_TIMER_YouWin += YouwinSound;
    }
    private void OnDisable()
    {
        Globals.ACTION_ANIMATION_SOUNDON -= AnimationSoundOn;
        Globals.ACTION_ANIMATION_SOUNDOFF -= AnimationSoundOff;
        Globals.ACTION_BET_BUTTON_SOUNDON -= BetButtonsSoundOn;
        Globals.ACTION_BUTTON_SOUNDON -= ButtonsSoundOn;
        Globals.ACTION_TIMER_SOUNDLAST15 -= Last15Sound;
        Globals.ACTION_TIMER_SOUNDLAST5 -= Last5Sound;
        Globals.ACTION_TIMER_SOUNDLAST0OFF -= Last0SoundOff;
        Globals.ACTION_TIMER_NoMorebets -= NomorebetsSound;
        Globals.ACTION_TIMER_YouWin -= YouwinSound;
    }

    void AnimationSoundOn()
    {
        audioSource.loop = true;
        audioSource.PlayOneShot(AnimationClip);
    }

    void AnimationSoundOff()
    {
        audioSource.loop = false;
        audioSource.Stop();
    }

    void ButtonsSoundOn()
    {
        audioSource.PlayOneShot(ButtonsClips);
    }

    void BetButtonsSoundOn()
    {
        audioSource.PlayOneShot(BetButtonClips);
    }

    /// <summary>
    /// Ticks once a second, starting one second later, until Last0SoundOff cancels it; with no clip
    /// assigned, nothing starts.
    /// </summary>
    void Last15Sound()
    {
        if (Last15Sec == null) return;
        InvokeRepeating("Repedted10SecSound",1f,1f);
    }
    /// <summary>
    /// InvokeRepeating and CancelInvoke find this method by its name string, so renaming it
    /// silently stops the ticking.
    /// </summary>
    public void Repedted10SecSound()
    {
        audioSource.PlayOneShot(Last15Sec);
    }

    void Last0SoundOff()
    {
        // Only Last15Sound starts the repeat, and only when Last15Sec is set.
        if (Last15Sec == null) return;
        CancelInvoke("Repedted10SecSound");
    }

    void Last5Sound()
    {
        if (Last5Sec == null)   return;
        audioSource.PlayOneShot(Last5Sec);
    }

    void NomorebetsSound()
    {
        audioSource.PlayOneShot(NoMorebetplease);
    }

    /// <summary>
    /// Both clips start at once and overlap.
    /// </summary>
    void YouwinSound()
    {
        audioSource.PlayOneShot(YouWinBGM);
        audioSource.PlayOneShot(YouWin);
    }

}
