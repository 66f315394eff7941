/*
 * Picks the wheel sprite and scale for this wheel object from the wheels table, also in the
 * editor. The index comes from the Wheel preference, or from ClientScript.enemyWheelNum when the
 * topmost parent is tagged Enemy. The sprite and scale are updated only when the index differs
 * from last_wheel.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetWheelMoto : MonoBehaviour {

	[System.Serializable]
	public class Wheels{
		public string name;
		public Sprite FrontWheel;
		public Sprite BackWheel;
		public float FrontFactor = 0.9f;
		public float BackFactor = 0.9f;
	}

	public Wheels[] wheels;
	public int last_wheel = -1;
	public bool _switch_;
	[Range(0, 17)]
	public int index;
	public string name;

	// Use this for initialization
	void Awake () {
		Update ();
	}

	// Update is called once per frame
	void Update () {
		int wheel = PlayerPrefs.GetInt ("Wheel");
		Transform root;
		root = gameObject.transform;
		while ((root.parent != null)) {
			root = root.parent;
		}
		if (root.gameObject.tag == "Enemy") {
			wheel = ClientScript.enemyWheelNum;	
		}
		// last_wheel is stored before the range check, so an out-of-range index is skipped until
		// the value changes. Its start value of -1 makes the first call apply.
		if (last_wheel != wheel) {
			last_wheel = wheel;
			int MotoNum = PlayerPrefs.GetInt ("MotoNum");
			if (wheel < 0 || wheel >= wheels.Length) {
				return;
			}
			Debug.Log ("wheel = " + wheel);
			if (transform.parent.tag == "Fin") {
				if (MotoNum >= 100){
					transform.localScale = Vector3.one * wheels [wheel].BackFactor;
				}
				GetComponent<SpriteRenderer> ().sprite = wheels [wheel].BackWheel;
			} else {
				if (MotoNum >= 100){
					transform.localScale = Vector3.one * wheels [wheel].FrontFactor;
				}
				GetComponent<SpriteRenderer> ().sprite = wheels [wheel].FrontWheel;
			}
			name = wheels [wheel].name;
		}
	}
}
