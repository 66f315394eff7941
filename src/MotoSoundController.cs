/*
 * Plays the bike's engine sounds from the Controller2D input and the Rigidbody2D speed. It moves
 * through start, idle, accelerating and steady-acceleration clips by turning AudioSources on and
 * off. Every frame, the volumes follow the "Sound" preference. The stop flag, the start flag and
 * the state of the start clip decide whether the engine logic runs. A "SoundOff" trigger or
 * StopAllSound sets stop and shuts the clips down.
 */
using UnityEngine;

public class MotoSoundController : MonoBehaviour
{

    public AudioSource MotoSoundStart;
    public AudioSource MotoSoundStop;
    public AudioSource MotoSoundAcel;
    public AudioSource MotoSoundDownAcel;
    public AudioSource MotoSoundNonAcel;
    public AudioSource MotoSoundStableAcel;


    public Controller2D control;

    /// <summary>
    /// Written each frame while the engine logic runs, but never read here.
    /// </summary>
    float _lastVertical;
    bool stable;
    bool start;
    bool neitral;
    public bool stop;

    /// <summary>
    /// The single volume applied to every clip when sound is on. Steady acceleration fades from it.
    /// </summary>
    float volume = 0.56f;

	void Start () {
        // The engine logic stays off until the bike first moves faster than 0.5.
        stop = true;
        control = GetComponent<Controller2D>();

        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            MotoSoundStart.volume = 0;
            MotoSoundStop.volume = 0;
            MotoSoundAcel.volume = 0;
            MotoSoundDownAcel.volume = 0;
            MotoSoundNonAcel.volume = 0;
            MotoSoundStableAcel.volume = 0;
        }
        else
        {
            MotoSoundStart.volume = volume;
            MotoSoundStop.volume = volume;
            MotoSoundAcel.volume = volume;
            MotoSoundDownAcel.volume = volume;
            MotoSoundNonAcel.volume = volume;
            MotoSoundStableAcel.volume = volume;
        }
	}

	void Update()
	{
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            MotoSoundStart.volume = 0;
            MotoSoundStop.volume = 0;
            MotoSoundAcel.volume = 0;
            MotoSoundDownAcel.volume = 0;
            MotoSoundNonAcel.volume = 0;
            MotoSoundStableAcel.volume = 0;
        }
        else if (MotoSoundStart.volume == 0)
        {
            // Only when sound comes back on: the engine logic below fades and restores the volumes.
            MotoSoundStart.volume = volume;
            MotoSoundStop.volume = volume;
            MotoSoundAcel.volume = volume;
            MotoSoundDownAcel.volume = volume;
            MotoSoundNonAcel.volume = volume;
            MotoSoundStableAcel.volume = volume;
        }

        // With the controller disabled, only the idle, steady and acceleration clips are silenced
        // and Update ends early; the start and stop clips are left alone.
        if (control.enabled == false)
        {

            MotoSoundNonAcel.Stop();
            MotoSoundNonAcel.volume = 0f;
            MotoSoundNonAcel.enabled = false;
            MotoSoundStableAcel.enabled = false;
            MotoSoundAcel.Stop();
            MotoSoundAcel.volume = 0f;
            MotoSoundAcel.enabled = false;
            return;
        }
        //Else
        if (PlayerPrefs.GetInt("Sound") != 0)
        {
            // start is never reset in this class, so the start clip plays once per component. Once
            // stop is set later, nothing here sets it back to false.
            if (gameObject.GetComponent<Rigidbody2D>().velocity.magnitude > 0.5f && start == false)
            {
                MotoSoundStart.enabled = true; neitral = true;
                start = true;
                stop=false;
            }
            // The idle loop takes over one second before the start clip ends.
            if (neitral == true && MotoSoundStart.time >= MotoSoundStart.clip.length - 1)
            {
                MotoSoundNonAcel.enabled = true;
                MotoSoundStart.enabled = false;
                neitral = false;
            }

            if(!stop){

                if (control.vertical > 0)
                {
                    // Below 80% volume the acceleration clip restarts from the beginning.
                    // Otherwise, near its end it is held at length - 0.6 so it does not run out
                    // while the throttle is held.
                    if (MotoSoundAcel.volume < volume * 0.8f)
                    {
                        MotoSoundAcel.time = 0;
                        MotoSoundAcel.Play();
                    }
                    else if (MotoSoundAcel.time >= MotoSoundAcel.clip.length - 0.5f)
                    {
                        MotoSoundAcel.time = MotoSoundAcel.clip.length - 0.6f;
                    }

                    if (stable == false)
                    {
                        MotoSoundAcel.volume = volume;
                    }

                    MotoSoundNonAcel.enabled = false;
                    MotoSoundStart.enabled = false;
                    MotoSoundAcel.enabled = true;

                }
                else {
                    stable = false;
                    if (MotoSoundNonAcel.isPlaying == false)
                    {
                        MotoSoundNonAcel.Play();
                    }
                    MotoSoundNonAcel.volume = volume;
                    MotoSoundNonAcel.enabled = true;
                    MotoSoundStableAcel.enabled = false; ;
                    MotoSoundAcel.enabled = false;
                }

                // Reaching within one second of the clip's end means the bike has accelerated for
                // long enough, so it switches to the steady clip and rewinds the acceleration
                // clip.
                if (MotoSoundAcel.time >= MotoSoundAcel.clip.length - 1)
                {
                    stable = true;
                    MotoSoundAcel.time = 0;
                }

                if (stable == true)
                {
                    if (MotoSoundAcel.volume > 0)
                    {
                        MotoSoundAcel.volume -= 0.01f;
                    }
                    MotoSoundNonAcel.volume = 0;
                    MotoSoundNonAcel.enabled = false;
                    MotoSoundAcel.enabled = false;
                    MotoSoundStableAcel.enabled = true;
                    MotoSoundStableAcel.volume = volume;
                }

                _lastVertical = control.vertical;
            }
        }
	}



    /// <summary>
    /// A "SoundOff" trigger plays only the stop clip and freezes the engine logic by setting stop.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "SoundOff")
        {
			
            stop = true;
            MotoSoundStop.enabled = true;
            MotoSoundStart.enabled = false;
            MotoSoundAcel.enabled = false;
            MotoSoundDownAcel.enabled = false;
            MotoSoundNonAcel.enabled = false;
            MotoSoundStableAcel.enabled = false;
        }
    }

    public void OutAllSound()
    {
        StopAllSound();
    }

    /// <summary>
    /// Unlike the trigger, this also disables the stop clip, so the result is full silence.
    /// </summary>
    public void StopAllSound()
    {
        stop = true;
        MotoSoundStop.enabled = false;
        MotoSoundStart.enabled = false;
        MotoSoundAcel.enabled = false;
        MotoSoundDownAcel.enabled = false;
        MotoSoundNonAcel.enabled = false;
        MotoSoundStableAcel.enabled = false;
    }
}
