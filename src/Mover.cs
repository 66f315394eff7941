/*
 * Turns player input into drive and lean forces on a two-wheeled physics body. Update samples the
 * axes and joystick buttons every frame into flags and a ramped motor speed. FixedUpdate applies
 * them to the left wheel's hinge motor and to torque on the body. FixedUpdate also casts a short
 * ray below the left wheel to decide whether the bike is airborne, which selects the grounded or
 * in-air torque strength. Start caches the hinge and the start positions that restartPos later
 * restores.
 */
using UnityEngine;

public class Mover : MonoBehaviour {
	private Event ev;
	public float speed = 500.0f;
	public float groundedWeightFactor = 60;
	public float inAirRotationSpeed = 50.0f;
	public float wheelieStrength = 40.0f;
	private bool accelerate = false;
	private bool brake = false;
	private bool left = false;
	private bool right = false;
	private bool onGround = false;
	public GameObject RightWheel;
	public GameObject LeftWheel;
	private bool inAir = true;

	private RaycastHit2D hitO;

	//Старт необходимых им переменных
	private HingeJoint2D leftHinge;
    private HingeJoint2D rightHinge;
    private JointMotor2D motor;

    private bool hit = false;

    private Vector2[] startPos = new Vector2[3]; 
    private MyTerrain gui;
	private float currSpeed;


	// Use this for initialization
	void Start () {
		leftHinge  = LeftWheel.GetComponent<Rigidbody2D>().GetComponent<HingeJoint2D>();
        rightHinge = LeftWheel.GetComponent<Rigidbody2D>().GetComponent<HingeJoint2D>();
        motor = leftHinge.motor;
        leftHinge.motor = motor;

        // Index 0 is the body, 1 the left wheel, 2 the right wheel; stored as Vector2, so the z of
        // each position is dropped.
        startPos[0] = gameObject.transform.position;
        startPos[1] = LeftWheel.transform.position;
        startPos[2] = RightWheel.transform.position;

        gui = Camera.main.GetComponent<MyTerrain>();
	}
	
	// Update is called once per frame
	void Update () {

		//обработка пользовательского ввода
		if (Input.GetAxisRaw("Horizontal") > 0) {
			right = true;

		}
		else {
			right = false;
		}


		if (Input.GetAxisRaw("Horizontal") < 0) {
			left = true;

		}
		else {
			left = false;
		}

		//основной двигун.
		if (Input.GetAxisRaw("Vertical") > 0 || Input.GetKey(KeyCode.Joystick1Button2)) {
			accelerate = true;
			if (currSpeed < speed) {
				// Adds 1000 × deltaTime per frame: at 60 fps that is about 16.7, so reaching the
				// default 500 takes roughly half a second.
				currSpeed += 10 * Time.deltaTime * 100;
            }
            currSpeed = Mathf.Min(currSpeed, speed);
		}
		else {
			accelerate = false;
			// Releasing throttle drops the speed to zero, so each new press ramps up again from 0.
			currSpeed = 0;
		}
		
		if (Input.GetAxisRaw("Vertical") < 0 || Input.GetKey(KeyCode.Joystick1Button1)) {
			brake = true;
			
		}
		else {
			brake = false;
		}


		Debug.Log("onGround: "+onGround+" inAir: "+inAir);
		if(hitO) Debug.Log(" hitO: "+hitO.collider.name);


	}

    void FixedUpdate()
    {
    	//Луч следующий
    	Debug.DrawLine(gameObject.GetComponent<Rigidbody2D>().transform.position, 
    		new Vector3(gameObject.GetComponent<Rigidbody2D>().velocity.x,gameObject.GetComponent<Rigidbody2D>().velocity.y,0), Color.cyan);


		
		// JointMotor2D is a struct, so this is a copy; every change must be written back through
		// leftHinge.motor to take effect.
		motor = leftHinge.motor;

		//Определяет скорость вращения
		if (brake == true) {
			//Если кнопка вниз была нажата, устанавливает скорость вращения в 0
			motor.motorSpeed = 0;
			leftHinge.motor = motor;
			leftHinge.useMotor = true;
		}
		else {
			// Braking engages the motor at speed 0 to hold the wheel, otherwise the motor is
			// released so the wheel rolls freely; the accelerate block runs after this one, so
			// when both are held, throttle wins.
			leftHinge.useMotor = false;
		}
		
		if (accelerate == true) {
			//Если кнопка вверх была нажата, устанавливает текущую скорость вращения
			motor.motorSpeed = currSpeed;
			leftHinge.motor = motor;
			leftHinge.useMotor = true;
		}

		if (left == true) {
			//rotates bike counter-clockwise
			if (inAir == false) {
				gameObject.GetComponent<Rigidbody2D>().AddTorque(groundedWeightFactor * 100 * Time.deltaTime);
				// Upward force scales with vertical input and squared speed over 100: at 10
				// units/s the factor is 1, giving a force of wheelieStrength along the body's up.
				// It is applied 0.5 below the right wheel.
				Vector3 bikeUpWheelieVector = gameObject.GetComponent<Rigidbody2D>().transform.up * Mathf.Abs(Input.GetAxisRaw("Vertical")) * wheelieStrength * gameObject.GetComponent<Rigidbody2D>().velocity.sqrMagnitude/100;
				Debug.DrawLine(new Vector3(bikeUpWheelieVector.x, bikeUpWheelieVector.y, 0), new Vector3(RightWheel.transform.position.x,RightWheel.transform.position.y - 0.5f,0), Color.magenta);
				gameObject.GetComponent<Rigidbody2D>().AddForceAtPosition(new Vector2(bikeUpWheelieVector.x, bikeUpWheelieVector.y) , new Vector2(RightWheel.transform.position.x,RightWheel.transform.position.y - 0.5f));
			
			}
			else  gameObject.GetComponent<Rigidbody2D>().AddTorque(inAirRotationSpeed * 100 * Time.deltaTime);
		}
		else {
			// Right lean is only checked when left is not held, so left takes priority.
			if (right == true) {
				//rotates bike clockwise
				if (inAir == false) {
					gameObject.GetComponent<Rigidbody2D>().AddTorque(-groundedWeightFactor * 100 * Time.deltaTime);
				}
				else {
					
					gameObject.GetComponent<Rigidbody2D>().AddTorque(-inAirRotationSpeed * 100 * Time.deltaTime);
				}
			}
		}


		//проверка наличия земли под ногами
		hitO =  Physics2D.Raycast(new Vector2(LeftWheel.transform.position.x, LeftWheel.transform.position.y - 1.5f), 
		new Vector2(0, -1), 1);
		
		
		Debug.DrawLine(new Vector2(LeftWheel.transform.position.x, LeftWheel.transform.position.y-3f), new Vector3(LeftWheel.transform.position.x,LeftWheel.transform.position.y - 1,0), Color.red);


		// The ray starts 1.5 below the left wheel and runs 1 unit down, so it finds colliders
		// 1.5–2.5 below. Any hit clears inAir, but only a collider tagged "Ground" sets onGround.
		if (hitO)	{
			//We're on the ground.
			if(hitO.collider.tag == "Ground") onGround = true;
			else onGround = false;

			inAir = false;
		}
		else {
			//We're in the air.
			onGround = false;
			inAir = true;
		}
    }

    //Событие включается когда происходит любое столкновение с объектом который имеет 2D Cоллайдер
    //Переменная hit взводится тру если произошло столкновение
	void OnCollisionEnter2D(Collision2D collision) {
           hit = true;
    }


    private void restartPos(){
        // Resets every velocity, then moves the body and both wheels back to the positions cached
        // in Start.
        GetComponent<Rigidbody2D>().transform.Rotate(new Vector3(0,0,0));

    	GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
    	LeftWheel.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
    	RightWheel.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);

    	LeftWheel.GetComponent<Rigidbody2D>().angularVelocity = 0;
      	RightWheel.GetComponent<Rigidbody2D>().angularVelocity = 0;

      	// The wheels are also looked up by the object names "wheel" and "wheelr", so those names
      	// must exist in the scene or Find returns null.
      	GameObject.Find("wheel").GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
      	GameObject.Find("wheelr").GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);

      	GameObject.Find("wheel").GetComponent<Rigidbody2D>().transform.position = startPos[1];
      	GameObject.Find("wheelr").GetComponent<Rigidbody2D>().transform.position = startPos[2];


		gameObject.transform.position = startPos[0];

		LeftWheel.GetComponent<Rigidbody2D>().transform.position = startPos[1];
		RightWheel.GetComponent<Rigidbody2D>().transform.position = startPos[2];



    }
}
