using UnityEngine;
using System.Collections;

/// <summary>
/// The race's logic on "Main Camera": the track outline that MRGReader reads into pointsCoord, the
/// ground collider built from it, the start and finish gates, the bike on the start, the crash, and
/// in an online race the hand-over of both bikes to ClientScript.
/// </summary>
public class MyTerrain : MonoBehaviour {

	// The track's surface, one Vector2 a point from the start to the finish; MRGReader clears and
	// fills it, ClientScript.UpdateTransform follows it.
	public ArrayList pointsCoord = new ArrayList();

	// The player's bike, "Moto".
	public GameObject bike;

	// Set by Dead; the buttons and the rider's joints stop while it is set.
	public bool DeadTime = false;
	// Set by GameInfo.TimerStop.
	public bool Finish = false;

	private PolygonCollider2D ground;

	void Awake () {
		// The ground is an object of its own, not a child of the camera, so it stays in place while
		// the camera follows the bike; "Ground" is the tag BikerCollision and Mover test for.
		GameObject _ground = new GameObject ("Ground");
		_ground.tag = "Ground";
		ground = _ground.AddComponent<PolygonCollider2D> ();
	}

	void Start () {
		if (ClientScript.isPvP) {
			ClientScript.setEnemyBike (GameObject.FindGameObjectWithTag ("Enemy"));
		}
	}

	void FixedUpdate () {
		// Each physics step the own bike's state goes to the server and the opponent's bike is moved
		// along the track.
		if (ClientScript.isPvP) {
			ClientScript.SendSinc (bike);
			ClientScript.UpdateTransform (pointsCoord);
		}
	}

	/// <summary>
	/// The collider runs along the points and is closed 10 units below the lowest one.
	/// </summary>
	public void rebuildPolyCollider () {
		int count = pointsCoord.Count;
		Vector2[] path = new Vector2[count + 2];
		float bottom = ((Vector2)pointsCoord [0]).y;
		for (int i = 0; i < count; i++) {
			path [i] = (Vector2)pointsCoord [i];
			bottom = Mathf.Min (bottom, path [i].y);
		}
		bottom -= 10f;
		path [count] = new Vector2 (path [count - 1].x, bottom);
		path [count + 1] = new Vector2 (path [0].x, bottom);
		ground.points = path;
	}

	/// <summary>
	/// The start gate goes on the first point and the finish gate on the last.
	/// </summary>
	public void setStartFinPointAuto () {
		GameInfo info = GameObject.Find ("Manager").GetComponent<GameInfo> ();
		Vector2 first = (Vector2)pointsCoord [0];
		Vector2 last = (Vector2)pointsCoord [pointsCoord.Count - 1];
		info.StartPosition (new Vector3 (first.x, first.y, 0));
		info.FinishPosition (new Vector3 (last.x, last.y, 0));
	}

	/// <summary>
	/// The bike stands upright and still on the first point, lifted by the 1.2 units its wheels
	/// reach below it (as ClientScript.UpdateTransform counts them), with the fitted bike's tuning
	/// (the keys GameData.SetMineBike writes, mapped as MotoBuilder.DataWork maps the bike's data,
	/// plus the fitted wheel's bonuses that GameData.SetMineWheel writes), and the race music starts.
	/// </summary>
	public void setBikerOnStart () {
		bike = GameObject.Find ("Moto");
		Vector2 first = (Vector2)pointsCoord [0];
		bike.transform.position = new Vector3 (first.x, first.y + 1.2f, 0);
		bike.transform.rotation = Quaternion.identity;
		bike.GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
		bike.GetComponent<Rigidbody2D> ().angularVelocity = 0;
		MotoBuilder par = bike.GetComponent<MotoBuilder> ();
		par.Acceleration = PlayerPrefs.GetFloat ("Acceleration") + PlayerPrefs.GetFloat ("WAcceleration");
		par.MaxSpeed = PlayerPrefs.GetFloat ("MaxSpeed");
		par.MaxSpeedBack = PlayerPrefs.GetFloat ("BackwardMaxSpeedFactor");
		par.BrakingForce = PlayerPrefs.GetFloat ("BrakingForce");
		par.AngularForceForward = PlayerPrefs.GetFloat ("AngularVelocityForceForward");
		par.AngularForceBackward = PlayerPrefs.GetFloat ("AngularVelocityForceBackward");
		par.VelocityLimit = PlayerPrefs.GetFloat ("VelocityLimit");
		par.FWheel.GetComponent<DeatractMoto> ().detected = par.DetractForceFrontWheel = PlayerPrefs.GetFloat ("DestFrontWheel") + PlayerPrefs.GetFloat ("WDest");
		par.BWheel.GetComponent<DeatractMoto> ().detected = par.DetractForceBackWheel = PlayerPrefs.GetFloat ("DestBackWheel") + PlayerPrefs.GetFloat ("WDest");
		par.DamperLimit = PlayerPrefs.GetFloat ("DamperSize");
		par.DamperSpring = PlayerPrefs.GetFloat ("DamperStiffness");

		GameObject.Find ("SoundControlle").GetComponent<SoundController> ().SetIsPlay (true);
	}

	/// <summary>
	/// The crash: counted once, under the track's key that the track card shows, for example
	/// "DeadCount_0_2" for the third track of the first tournament.
	/// </summary>
	public void Dead () {
		if (DeadTime)
			return;
		DeadTime = true;
		string _Dead = "DeadCount_" + PlayerPrefs.GetInt ("Tournament") + "_" + PlayerPrefs.GetInt ("LevelInTournament");
		PlayerPrefs.SetInt (_Dead, PlayerPrefs.GetInt (_Dead) + 1);
		// Online a crash loses the race, as the finish wins it.
		ClientScript.SendLoose ();
	}
}
