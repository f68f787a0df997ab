/*
 * Plays and stops the game's sound effects through one AudioSource per enum value. Play does
 * nothing while sound is turned off in preferences; otherwise it starts the matching source. An
 * exception from either method, such as one from an unassigned source, is logged instead of being
 * thrown.
 */
using UnityEngine;
using System.Collections;
using System;

public class Tank3DSoundManager : MonoBehaviour {

    /// <summary>
    /// Each value matches the AudioSource field of the same name.
    /// </summary>
    public enum Sound
    {
        TurretFire,
        TankFire,
        HitExplosion,
        Garage,
        TankMove,
        Purchase,
        GunFire       
    }

    public AudioSource TurretFire;
    public AudioSource TankFire;
    public AudioSource HitExplosion;
    public AudioSource Garage;
    public AudioSource TankMove;
    public AudioSource Purchase;

    public AudioSource GunFire;
    private float MoveVolume = 0.6f;
    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Play(Sound sound)
    {
        // When sound is off, Play returns before touching any source.
        if(!PreferenceManager.getSoundStatus()){
            return;
        }
        try
        {
            if (sound == Sound.TurretFire)
            {
                // PlayOneShot lets repeated shots overlap instead of cutting each other off.
                TurretFire.PlayOneShot(TurretFire.clip);
                                    
            }

            if (sound == Sound.TankFire)
            {
                TankFire.PlayOneShot(TankFire.clip);
            }

            if (sound == Sound.GunFire)
            {
                GunFire.PlayOneShot(GunFire.clip);
            }

            if (sound == Sound.HitExplosion)
            {
                HitExplosion.PlayOneShot(HitExplosion.clip);
            }

            if (sound == Sound.Garage)
            {
                // Garage plays twice: once after 0.5 seconds and again 3 seconds after that.
                StartCoroutine(DelayedPlay(Garage, 0.5f, 3));
            }

            if (sound == Sound.TankMove)
            {

                // Checking isPlaying lets Play be called over and over without restarting the
                // sound each time.
                if(!TankMove.isPlaying)
                TankMove.Play();
            }

            if (sound == Sound.Purchase)
            {
                Purchase.PlayOneShot(Purchase.clip); 
            }
        }
        catch (Exception excpt)
        {
            Debug.Log(excpt.Message);
        }
    }


    /// <summary>
    /// Runs on this component, so the later plays happen only while this object stays active.
    /// </summary>
    IEnumerator DelayedPlay(AudioSource source, float time, float time2=-1)
    {
        yield return new WaitForSeconds(time);
        source.PlayOneShot(source.clip);

        yield return new WaitForSeconds(time2);
        source.PlayOneShot(source.clip);


    }

    /// <summary>
    /// Purchase has no branch here, so Stop(Sound.Purchase) does nothing; stopping Garage does not
    /// end a pending DelayedPlay, whose later shots still play.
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

            if (sound == Sound.GunFire)
            {
                GunFire.Stop();
            }
        }
        catch (Exception excpt)
        {
            Debug.Log(excpt.Message);
        }

    }
}
