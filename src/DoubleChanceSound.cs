/*
 * Holds a set of audio clips and plays each one as a one-shot on the object's AudioSource, with
 * one public method per clip. Start fetches the AudioSource and publishes this instance through
 * the static field, so callers reaching it through that field must wait until Start has run.
 */
using UnityEngine;

public class DoubleChanceSound : MonoBehaviour
{

    public static DoubleChanceSound objDoubleChanceSound;
    public AudioClip btnSound, WheelSound, BetSound, ChipdSound, TimerSound, NomorebetSound, wininng, YouWin, placeyoubetsound;
    public AudioSource Audio;

    void Start()
    {
        Audio = GetComponent<AudioSource>();
        objDoubleChanceSound = this;
    }

    public void BtnClick()
    {

        Audio.PlayOneShot(btnSound);


    }
    public void BetClick()
    {
        Audio.PlayOneShot(BetSound);
    }
    public void Timer()
    {

        Audio.PlayOneShot(TimerSound);
    }
    public void NoMoreBetSound()
    {

        Audio.PlayOneShot(NomorebetSound);
    }
    public void wininngSound()
    {

        Audio.PlayOneShot(wininng);
    }
    public void YouWinSound()
    {

        Audio.PlayOneShot(YouWin);

    }
    public void Placeyourbet()
    {

        Audio.PlayOneShot(placeyoubetsound);

    }
    public void ChipSound()
    {

        Audio.PlayOneShot(ChipdSound);

    }

}
