/*
 * Plays and stops sound effects by enum value, each mapped to its own AudioSource field. Play
 * returns early when PreferenceManager reports sound off, while Stop runs regardless. Both methods
 * log exceptions, such as one from an unassigned source, instead of passing them on.
 */
using System;
using UnityEngine;
using System.Collections;

public class Tank3DSoundManager : MonoBehaviour
{

    public AudioSource TurretFire;
    public AudioSource TankFire;
    public AudioSource HitExplosion;
    public AudioSource Garage;
    public AudioSource TankMove;
    public AudioSource Purchase;
    private float MoveVolume = 0.6f;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    public enum Sound { TurretFire, TankFire, HitExplosion, Garage, TankMove, Purchase };
    public void Play(Sound sound)
    {
        if (!PreferenceManager.getSoundStatus()) return;
        try
        {
            if (sound == Sound.TurretFire)
            {
                TurretFire.PlayOneShot(TurretFire.clip);
            }
            if (sound == Sound.TankFire)
            {
                TankFire.PlayOneShot(TankFire.clip);
            }
            if (sound == Sound.HitExplosion)
            {
                HitExplosion.PlayOneShot(HitExplosion.clip);
            }
            if (sound == Sound.Garage)
            {
                // Garage plays twice: once 0.5 seconds after the call and again 3 seconds after
                // that, 3.5 seconds in all.
                StartCoroutine(DelayedPlay(Garage, 0.5f, 3.0f));
            }
            if (sound == Sound.TankMove)
            {
                // The move sound starts only when it is not already playing, so calls made every
                // frame keep a single playback going.
                if (!TankMove.isPlaying)
                    TankMove.Play();
            }
            if (sound == Sound.Purchase)
            {
                Purchase.PlayOneShot(Purchase.clip);
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }

    IEnumerator DelayedPlay(AudioSource source, float time, float time2)
    {
        yield return new WaitForSeconds(time);
        source.PlayOneShot(source.clip);
        yield return new WaitForSeconds(time2);
        source.PlayOneShot(source.clip);
    }

    /// <summary>
    /// Purchase has no branch here, so Stop(Sound.Purchase) does nothing. Each other value halts
    /// its own source.
    /// </summary>
    public void Stop(Sound sound)
    {
        try
        {
            if (sound == Sound.TurretFire)
            {
                TurretFire.Stop();
            }
            if (sound == Sound.TankFire)
            {
                TankFire.Stop();
            }
            if (sound == Sound.HitExplosion)
            {
                HitExplosion.Stop();
            }
            if (sound == Sound.Garage)
            {
                Garage.Stop();
            }
            if (sound == Sound.TankMove)
            {
                TankMove.Stop();
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }
}
