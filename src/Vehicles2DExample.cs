using UnityEngine;

public class Vehicles2DExample : MonoBehaviour 
{

	//Available vehicles
	public GameObject[] Vehicles;

	//current vehicle in focus
	private GameObject _currentVehicle;
	
	private bool _showInfo = true;
	private bool _restart;

	// Use this for initialization
	void Start ()
	{
			//set the first selected vehicle as active and disable controls on others
			SetControls(0);
	}

	// A key press is seen in Update, which runs every frame, and acted on at the next physics step.
	void Update ()
	{
			if(Input.GetKeyDown(KeyCode.R))
					_restart = true;
	}

	/// <summary>
	/// In FixedUpdate deltaTime is the fixed step. For example, 0.02 × 15 closes 0.3 of the gap
	/// each step. z = -10 keeps the camera in front of the scene.
	/// </summary>
	void FixedUpdate ()
	{
			//restart current scene ... BRUTAL!
			if(_restart)
					Application.LoadLevel(Application.loadedLevelName);
			
			//simple camera movement
			if(_currentVehicle != null)
					Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, new Vector3(_currentVehicle.transform.position.x, _currentVehicle.transform.position.y, -10), (Time.deltaTime * 15));
	}


	/// <summary>
	/// Every vehicle needs a Controller2D. If the id is out of range, no vehicle is enabled and the
	/// camera target stays unchanged.
	/// </summary>
	void SetControls(int id)
	{
			for (int i = 0; i < Vehicles.Length; i++) 
			{
					if(i == id)
					{
							Vehicles[i].GetComponent<Controller2D>().Enabled = true;
							_currentVehicle = Vehicles[i];
					}
					else
					{
							Vehicles[i].GetComponent<Controller2D>().Enabled = false;
					}
			}
	}
	}
