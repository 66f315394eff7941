/*
 * Turns a hard hit on a bike wheel into a crash and undoes it on Repair. When the object named
 * FrontWheel or BackWheel meets something faster than detected, it disables the rider controller,
 * the wheel and hinge joints, adds a polygon collider to MainPivot, reports the death to MyTerrain
 * on the main camera and silences the engine. The setuse flag blocks further crash handling until
 * Repair re-enables those parts.
 */
using UnityEngine;

public class DeatractMoto : MonoBehaviour {
    public AudioSource crash;
    public GUIController control;
    /// <summary>
    /// Minimum relative collision speed that counts as a crash; the comparison is strict, so a hit
    /// at exactly this speed is ignored.
    /// </summary>
    public float detected;

    public GameObject Main;
    public GameObject MainPivot, BackMainPivot;
    private bool setuse;


    void Start()
    {
        if (GameObject.Find("Manager") == null) return;
        control = GameObject.Find("Manager").GetComponent<GUIController>();
        // A Sound preference of 0, which is also what a missing key reads as, mutes the crash
        // clip; any other value gives volume 0.3.
        if (PlayerPrefs.GetInt("Sound") == 0) crash.volume = 0f;
        else
            crash.volume = 0.3f;
    }

    public void Repair()
    {
        Main.GetComponent<Controller2D>().enabled = true;
        gameObject.GetComponent<Wheel2D>().enabled = true;

        // Repair turns the MainPivot hinge back on, matching what the BackWheel crash path
        // disables.
        if (MainPivot.GetComponent<HingeJoint2D>() != null)
        {
            MainPivot.GetComponent<HingeJoint2D>().enabled = true;
        }

        if (gameObject.GetComponent<HingeJoint2D>() != null)
        {
            gameObject.GetComponent<HingeJoint2D>().enabled = true;
        }

        MainPivot.AddComponent<PolygonCollider2D>();
        setuse = false;

        PlaySound();
    }

    void PlaySound()
    {
        if (PlayerPrefs.GetInt("Sound") != 0)
        {
            crash.enabled = true;
            transform.root.GetComponent<MotoSoundController>().stop = true;
            transform.root.GetComponent<MotoSoundController>().StopAllSound();
        }
    }


    void OnCollisionEnter2D(Collision2D collision)
    {

        try
        {

            if (!setuse)
            {
                // A wheel with fewer than four ancestors makes this parent chain throw; the empty
                // catch swallows that, so the collision is ignored.
                if (gameObject.transform.parent.parent.parent.parent.tag == "Moto" || gameObject.transform.parent.parent.parent.parent.parent.tag == "Moto")
                {

                    switch (gameObject.name)
                    {
                        case "FrontWheel":
                            // Example: with detected at 5, a hit at relative speed 6 crashes the
                            // bike while one at 5 does not.
                            if (collision.relativeVelocity.magnitude > detected)
                            {
                                Main.GetComponent<Controller2D>().enabled = false;
                                gameObject.GetComponent<Wheel2D>().enabled = false;

                                // The front wheel disables only its own hinge and leaves the
                                // MainPivot hinge enabled.
                                if (gameObject.GetComponent<HingeJoint2D>() != null)
                                {
                                    gameObject.GetComponent<HingeJoint2D>().enabled = false;
                                }
                                MainPivot.AddComponent<PolygonCollider2D>();
                                GameObject.Find("Main Camera").GetComponent<MyTerrain>().Dead();

                                PlaySound();
                                setuse = true;
                            }
                            break;
                        case "BackWheel":
                            if (collision.relativeVelocity.magnitude > detected)
                            {
                                Main.GetComponent<Controller2D>().enabled = false;
                                gameObject.GetComponent<Wheel2D>().enabled = false;
                                if (MainPivot.GetComponent<HingeJoint2D>() != null)
                                {
                                    MainPivot.GetComponent<HingeJoint2D>().enabled = false;
                                }

                                if (gameObject.GetComponent<HingeJoint2D>() != null)
                                {
                                    gameObject.GetComponent<HingeJoint2D>().enabled = false;
                                }
                                MainPivot.AddComponent<PolygonCollider2D>();
                                GameObject.Find("Main Camera").GetComponent<MyTerrain>().Dead();
                                PlaySound();
                                setuse = true;
                            }
                            break;
                    }
                }
                // Because this check sits inside the !setuse branch, DeadCount grows by one only
                // in the call that handled the crash.
                if (setuse)
                {
                    PlayerPrefs.SetInt("DeadCount", PlayerPrefs.GetInt("DeadCount") + 1);
                }
            }
        }
        catch { }
    }
}
