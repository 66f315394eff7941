/*
 * Drives a two-wheeled physics bike once per physics step from three inputs: vertical (throttle),
 * horizontal (lean) and space (brake). This class reads these fields but never writes them. Each
 * FixedUpdate copies grounding flags from GroundingTest on the hull and wheels, picks a biker
 * clip, powers the driven wheels and applies wheelie boosts. It then brakes, rotates the hull and
 * softens any hull speed above the limit, reading all tuning from the MotoBuilder that
 * RequireComponent keeps on this object.
 */
using UnityEngine;

[RequireComponent(typeof(MotoBuilder))]
public class Controller2D : MonoBehaviour {

	private MotoBuilder par;
	
	public Animation BikerAnim;

    public Rigidbody2D Hull;
    public Rigidbody2D Cheap;
    public Rigidbody2D Demper;
    public Rigidbody2D BackWheel;
    public Rigidbody2D FrontWheel;

    /// <summary>
    /// Latches for the clip last started, so AnimateBiker calls Play only when the wanted clip
    /// changes.
    /// </summary>
    private bool stand;
    private bool BckAnim;
	private bool ForwAnim;

    public float vertical;
    public float horizontal;
	public float space;

	// The switch of the controls: the same switch as enabled, under the name some callers use.
	public bool Enabled {
		get { return enabled; }
		set { enabled = value; }
	}

    public bool HullGrounded = false;
    public bool BackWheelGrounded = false;
    public bool FrontWheelGrounded = false;

    /// <summary>
    /// Signed throttle force for this step, par.Acceleration times vertical. For example, 2000 ×
    /// 0.5 = 1000, which AddWheelTorque turns into a torque of -150. It is set before the wheels
    /// are powered in FixedUpdate.
    /// </summary>
    private float CurrentAcceleration = 0.0f;
    private bool ButtonsActive = false;

	void Start () {
		par = GetComponent<MotoBuilder> ();
	}

    void StatisticsTests()
    {

    }

    void Buffs()
    {
        // Boosts act only in a wheelie, with the back wheel down and the front wheel up. Both axes
        // above 0.5 push the back wheel against the bike's up direction with par.Nitro, and both
        // below -0.5 push the front wheel along it. Mixed signs do nothing.
        if (BackWheelGrounded && !FrontWheelGrounded)
        {
            if (horizontal > 0.5f && vertical > 0.5f)
            {
                BackWheel.AddForce(transform.up * (-par.Nitro));
            }

            if (horizontal < -0.5f && vertical < -0.5f)
            {
                FrontWheel.AddForce(transform.up * (par.Nitro));
            }
        }
    }

	void setAF(bool forward, bool back, bool standing){
		ForwAnim = forward;
		BckAnim = back;
		stand = standing;
	}

	/// <summary>
	/// Branches are tried in order and the first match wins. Any positive lean plays AnimForw, any
	/// negative lean plays AnimBack, and only both axes at zero plays Stand. With horizontal at 0
	/// and vertical non-zero no branch matches, so the latches and the current clip stay as they
	/// were.
	/// </summary>
	void AnimateBiker()
	{
		if (BikerAnim == null)
			return;

		if (horizontal > 0f && vertical > 0f)
		{
			if (!ForwAnim)
			{
				setAF (true, false, false);
				BikerAnim.GetComponent<Animation> ().Play ("AnimForw", PlayMode.StopAll);
			}
		}
		else
		if (horizontal < 0f && vertical > 0f)
		{
			if (!BckAnim)
			{
				setAF (false, true, false);
				BikerAnim.GetComponent<Animation> ().Play ("AnimBack", PlayMode.StopAll);
			}
		}
		else

		if (horizontal < 0f && vertical < 0f)
		{
			if (!BckAnim)
			{
				setAF (false, true, false);
				BikerAnim.GetComponent<Animation> ().Play ("AnimBack", PlayMode.StopAll);
			}
		}
		else
		if (((horizontal < 0f) || ((horizontal < 0f) && (vertical > 0f))))
		{
			if (!BckAnim)
			{
				setAF (false, true, false);
				BikerAnim.GetComponent<Animation> ().Play ("AnimBack", PlayMode.StopAll);
			}
		}
		else
		if (((horizontal > 0f) || ((horizontal > 0f) && (vertical < 0f))))
		{
			if (!ForwAnim)
			{
				setAF (true, false, false);
				BikerAnim.GetComponent<Animation> ().Play ("AnimForw", PlayMode.StopAll);
			}
		}
		else

		if (horizontal == 0f && vertical == 0f)
		{
			// Clears the lean latches but keeps stand, so Stand starts once per idle spell, and
			// the next lean replays its clip.
			setAF (false, false, stand);

			if(!stand){
				stand = true;
				BikerAnim.GetComponent<Animation>().Play("Stand", PlayMode.StopAll);
			}
		}
	}

    void FixedUpdate()
    {
        StatisticsTests();

        GroundingTest grounding = Hull.GetComponent<GroundingTest>();

        if (grounding != null)
            HullGrounded = grounding.isGrounded;

        grounding = BackWheel.GetComponent<GroundingTest>();

        if (grounding != null)
            BackWheelGrounded = grounding.isGrounded;

        grounding = FrontWheel.GetComponent<GroundingTest>();

        if (grounding != null)
            FrontWheelGrounded = grounding.isGrounded;

		// A scene object named Up carrying SButtonCS must exist. Otherwise GameObject.Find returns
		// null, the GetComponent call throws, and the rest of this step is skipped.
		GameObject buttonUp = GameObject.Find("Up");
       
        if (buttonUp.GetComponent<SButtonCS>().ButtonPressed)
            ButtonsActive = true;
        else
            ButtonsActive = false;

        AnimateBiker ();
        CurrentAcceleration = par.Acceleration * vertical;
        Buffs();

        // Check that we have something to drive wiv...
        if ((!par.BackDrive) && (!par.FrontDrive))
            par.BackDrive = true;

        // If wheels are powered, power 'em!
        if (par.BackDrive)
            AddWheelTorque(vertical, BackWheel);

        if (par.FrontDrive)
            AddWheelTorque(vertical, FrontWheel);


        // Test for natural braking, and brake a bit if needed
        BrakingTest(vertical);
        // The space brake acts on both wheels whatever the drive settings. When space is 0, the
        // else branch undoes any mass that automatic braking raised earlier in this same step.
        if (space != 0.0f)
        {
            BrakingWheel(BackWheel, BackWheelGrounded);
            BrakingWheel(FrontWheel, FrontWheelGrounded);
            
        }
        else
        {
            // When the brake is let go the wheel masses go back to the builder's weights, undoing
            // the mass that BrakingWheel raised.
            BackWheel.mass = par.wheightGroup.BWheelWeight;
            FrontWheel.mass = par.wheightGroup.FWheelWeight;
        }
        
        // Add a spot o angular force... wheeeeeeee!
        AddAngularForce(horizontal);

        // Finally, make sure no one's doing the warp thing...
        LimitVelocity();
    }

    /// <summary>
    /// Runs BrakingTest first, so with both wheels driven the direction test can fire three times
    /// per step. Below MaxSpeed × 2 (60 by default) the wheel gets -CurrentAcceleration × 0.15.
    /// Above it no torque is added and the spin eases toward zero, losing 4% per step with a 0.02 s
    /// step.
    /// </summary>
    void AddWheelTorque(float input, Rigidbody2D Wheel)
    {
        // Test if there's need for rapid braking
        BrakingTest(input);

        float tq = Torque(Wheel);

         if (Mathf.Abs(tq) <= par.MaxSpeed * 2)
        {
             Wheel.AddTorque(-CurrentAcceleration * 0.15f);
        }
        else
        {
             Wheel.angularVelocity = Mathf.Lerp(Wheel.angularVelocity, 0, Time.deltaTime * 2);
        }
       
        
    }

    // Calculate torque against max possible velocity
    float Torque(Rigidbody2D Wheel)
    {
        // Needs a CircleCollider2D on the wheel. For radius 0.5 this is -angularVelocity × 0.027,
        // so the cap of 60 is reached near 2222 degrees per second. The caller compares its
        // absolute value.
        return (-(Wheel.angularVelocity * (Wheel.transform.GetComponent<CircleCollider2D>().radius * 0.054f)));
    }

    // Add angular velocity
    void AddAngularForce(float input)
    {
        // Positive input lowers the hull's angular velocity (clockwise) and negative input raises
        // it, each only while avel is inside its cap on that side.
        if (input == 0.0f)
            return;

        // Read once, so all blocks below test the same value and their steps add up. With both
        // wheels down and throttle on, avel -50 and input 1 give -50 - 30 - 10 = -90, past a -80
        // cap, and the next step adds nothing.
        float avel = Hull.angularVelocity;

       
        // With the back wheel down and the hull slower than 2 with no throttle, the hull gets a
        // sideways push of 20 × input plus a 5 × input turn.
        if (BackWheelGrounded)
        {
            // If we're stopped in midair, apply an initial angular velocity bit to correct landing in next time
            if (Hull.velocity.magnitude < 2.0f && vertical == 0.0f)
            {
                if (avel > -par.AngularForceForward && input > 0.0f)
                {
                    Hull.AddForce(input * Vector2.right * 20.0f);// 20 нету нигде
                    Hull.angularVelocity -= input * 5;
                }

                if (avel < par.AngularForceBackward && input < 0.0f)
                {
                    Hull.AddForce(input * Vector2.right * 20.0f);//тоже 20
                    Hull.angularVelocity -= input * 5;
                }
            }
            // Otherwise if we're driving normally, apply extra angular velocity when in midair.
            else
                if ((vertical != 0.0f) || (!FrontWheelGrounded))
            {
                if (avel > -par.AngularForceForward && input > 0.0f)
                {
                    Hull.angularVelocity -= input * 30;
                }

                if (avel < par.AngularForceBackward && input < 0.0f)
                {
                    Hull.angularVelocity -= input * 30;
                }
            }
        }

        
        // The front wheel adds 10 × input only with throttle or with the back wheel up. With both
        // wheels down, no throttle and speed 2 or more, neither block turns the hull.
        if (FrontWheelGrounded)
        {
            if ((vertical != 0.0f) || (!BackWheelGrounded))
            {
                if (avel > -par.AngularForceForward && input > 0.0f)
                {
                    Hull.angularVelocity -= input * 10;
                }

                if (avel < par.AngularForceBackward && input < 0.0f)
                {
                    Hull.angularVelocity -= input * 10;
                }
            }
        }
        

        // Inside this branch the second condition always holds, so every case except
        // slow-with-no-throttle takes the 30 × input turn.
        if (!BackWheelGrounded && !FrontWheelGrounded)
        {
            // If we're stopped in midair, apply an initial angular velocity bit to correct landing in next time
            if (Hull.velocity.magnitude < 2.0f && vertical == 0.0f)
            {
                if (avel > -par.AngularForceForward && input > 0.0f)
                {
                    Hull.AddForce(input * Vector2.right * 20.0f);// 20 нету нигде
                    Hull.angularVelocity -= input * 5;
                }

                if (avel < par.AngularForceBackward && input < 0.0f)
                {
                    Hull.AddForce(input * Vector2.right * 20.0f);//тоже 20
                    Hull.angularVelocity -= input * 5;
                }
            }
            // Otherwise if we're driving normally, apply extra angular velocity when in midair.
            else
                if ((vertical != 0.0f) || (!FrontWheelGrounded || !BackWheelGrounded))
            {
                if (avel > -par.AngularForceForward && input > 0.0f)
                {
                    Hull.angularVelocity -= input * 30;
                }

                if (avel < par.AngularForceBackward && input < 0.0f)
                {
                    Hull.angularVelocity -= input * 30;
                }
            }
        }
    }

    // Force a velocity limit
    void LimitVelocity()
    {
        // Softens each axis separately, with a Lerp factor that grows with the excess. With limit
        // 100 and a 0.02 s step, V.x 110 gives factor 0.2 and becomes 108, while 150 gives factor
        // 1 and snaps to 100.
        Vector2 V = Hull.velocity;

        if (Mathf.Abs(V.x) > par.VelocityLimit)
        {
            V.x = Mathf.Lerp(V.x, Mathf.Sign(V.x) * par.VelocityLimit, Time.deltaTime * (Mathf.Abs(V.x) - par.VelocityLimit));
        }

        if (Mathf.Abs(V.y) > par.VelocityLimit)
        {
            V.y = Mathf.Lerp(V.y, Mathf.Sign(V.y) * par.VelocityLimit, Time.deltaTime * (Mathf.Abs(V.y) - par.VelocityLimit));
        }

        Hull.velocity = V;
    }

    // Test if direction chaning occured, if so, apply extra braking
    void BrakingTest(float input)
    {
        // Velocity of this object's Rigidbody2D along the hull's local x axis. Mathf.Sign returns
        // 1 for 0, so with no throttle a speed of -6 triggers braking while +6 does not.
        float cVel = Hull.transform.InverseTransformDirection(transform.GetComponent<Rigidbody2D>().velocity).x;

        if ((Mathf.Abs(cVel) > 5.0f) && (Mathf.Sign(input) != Mathf.Sign(cVel)))
        {
            Braking();
        }
    }

    // Brack based on currently driven wheels
    void Braking()
    {
        if (par.BackDrive)
            BrakingWheel(BackWheel, BackWheelGrounded);

        if (par.FrontDrive)
            BrakingWheel(FrontWheel, FrontWheelGrounded);
    }

    void BrakingWheel(Rigidbody2D Wheel, bool grounded)
    {
        // A grounded wheel gets a drag of -velocity × BrakingForce. Its mass eases toward half the
        // hull's mass, with factor 0.4 for BrakingForce 20 and a 0.02 s step.
        if (grounded)
        {
            Wheel.AddForce(-Wheel.velocity * par.BrakingForce);
            Wheel.mass = Mathf.Lerp(Wheel.mass, Hull.mass * 0.5f, Time.deltaTime * par.BrakingForce);
        }

        // Spin decays grounded or not, by 10% per step with the values above.
        Wheel.angularVelocity = Mathf.Lerp(Wheel.angularVelocity, 0, Time.deltaTime * (par.BrakingForce * 0.25f));
    }



}
