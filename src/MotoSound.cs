/*
 * Picks which engine clip plays by switching AudioSource components on and off, and sets their
 * volumes once at startup. Each physics step it reads the Moto body's speed and the vertical
 * field, which this class only reads. The first move past 0.5 speed plays the start clip, then the
 * idle loop. While running, a positive vertical plays acceleration, then a steady loop. The flags
 * start, neitral, stable and stop carry this state between steps; a SoundOff trigger or
 * StopAllSound ends it with the stop clip.
 */
using UnityEngine;

public class MotoSound : MonoBehaviour {

    public AudioSource MotoSoundStart;
    public AudioSource MotoSoundStop;
    public AudioSource MotoSoundAcel;
    public AudioSource MotoSoundDownAcel;

    public AudioSource MotoSoundNonAcel;
    public AudioSource MotoSoundStableAcel;

    public GameObject Moto;

    private float _lastVertical;

    public bool Sound = true;

    private bool stable = false;

    private bool start = false;
    private bool neitral;

    public bool stop = false;

    public float vertical = 0;
    public float horizontal = 0;
    public float space = 0;

    private bool ButtonsActive = false;

   

    
	/// <summary>
	/// Setting stop here keeps the throttle logic idle until the bike first moves.
	/// </summary>
	void Start ()
	{
        stop = true;

	    if (!Sound)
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
            MotoSoundStart.volume = 0.3f;
	        MotoSoundStop.volume = 0.3f;
            MotoSoundAcel.volume = 0.3f;
            MotoSoundDownAcel.volume = 0.3f;

            MotoSoundNonAcel.volume = 0.3f;
            MotoSoundStableAcel.volume = 0.2f;
        }
    }

    void FixedUpdate()
    {
        var buttonUp = GameObject.Find("Up");

        if (buttonUp.GetComponent<SButtonCS>().ButtonPressed)
        {
            ButtonsActive = true;
        }
        else
        {
            ButtonsActive = false;
        }

        if (Sound)
        {
            // start is only ever set to true, so this start sequence runs at most once for the
            // life of the component.
            if (Moto.GetComponent<Rigidbody2D>().velocity.magnitude > 0.5f && !start)
            {
                MotoSoundStart.enabled = true;
                neitral = true;
                start = true;
                stop = false;
            }

            // When the start clip nears its end, play passes to the idle loop.
            if (neitral && MotoSoundStart.time >= MotoSoundStart.clip.length - 1)
            {
                MotoSoundNonAcel.enabled = true;
                MotoSoundStart.enabled = false;
                neitral = false;
            }


            // stop is cleared only at the first move, so after a SoundOff trigger or StopAllSound
            // no throttle clip is switched on again.
            if (!stop)
            {
              // Any vertical of zero or below falls back to the idle loop and clears stable, which
              // sends the next throttle press back through the acceleration clip.
              if (vertical > 0)
                {
                    MotoSoundNonAcel.enabled = false;
                    MotoSoundStart.enabled = false;
                    MotoSoundAcel.enabled = true;
                }
              else
                {
                    stable = false;
                    MotoSoundNonAcel.volume = 0.3f;
                    MotoSoundNonAcel.enabled = true;
                    MotoSoundStableAcel.enabled = false;
                    MotoSoundAcel.enabled = false;
                }

                // Once the acceleration clip nears its end, stable latches and holds until the
                // throttle drops.
                if (MotoSoundAcel.time >= MotoSoundAcel.clip.length - 1)
                {
                    stable = true;
                }
                
                // This runs after the throttle branch, so in the same step it overrides the
                // acceleration clip that branch enabled.
                if (stable)
                {
                    MotoSoundNonAcel.volume = 0;
                    MotoSoundNonAcel.enabled = false;
                    MotoSoundAcel.enabled = false;
                    MotoSoundStableAcel.enabled = true;
                }

                _lastVertical = vertical;
            }
        }
    }

    /// <summary>
    /// Does the same shutdown as StopAllSound when the body enters a trigger tagged SoundOff.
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
        
    }

    public void StopAllSound()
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
