/*
 * Keeps a ragdoll's limbs attached to moving pivot objects. Awake swaps each joint field for a
 * HingeJoint2D on the same object that has no connected body. Then each FixedUpdate copies the
 * pivots' world positions into those joints' anchors. The body's anchor and rotation ease toward
 * the current BodyPivot at rate Fade. Once MyTerrain reports DeadTime, all five joints are
 * disabled and the limbs go loose.
 */
using UnityEngine;

public class BikerController : MonoBehaviour {
	[Space(10)]
	public HingeJoint2D LLeg;
	public HingeJoint2D RLeg;
	public HingeJoint2D LHand;
	public HingeJoint2D RHand;
	public HingeJoint2D Body;

	[Space(10)]
	public GameObject LLegPivot;
	public GameObject RLegPivot;
	public GameObject HandsPivot;
	public GameObject BodyPivot;
	public GameObject BodyPivotA;
	public GameObject BodyPivotB;
	public GameObject BodyPivotC;

	public MyTerrain myTer;

	[Space(10)]
	public float Fade = 0.1f;

	private void Awake () {

		// SetB runs first so that BodyPivot defaults to pivot B before the first FixedUpdate reads
		// it.
		SetB ();
		myTer = GameObject.Find ("Main Camera").GetComponent<MyTerrain> ();

		if (LLeg) {
			// Without a connected body, a joint's connectedAnchor is a world-space point. That is
			// why FixedUpdate can write pivot world positions into it directly.
			foreach (HingeJoint2D joint in LLeg.gameObject.GetComponents<HingeJoint2D>( )) {
				if (joint.connectedBody == null) {
					LLeg = joint;
					break;
				}
			}
		}
		if (RLeg) {
			foreach (HingeJoint2D joint in RLeg.gameObject.GetComponents<HingeJoint2D>( )) {
				if (joint.connectedBody == null) {
					RLeg = joint;
					break;
				}
			}
		}
		if (LHand) {
			foreach (HingeJoint2D joint in LHand.gameObject.GetComponents<HingeJoint2D>( )) {
				if (joint.connectedBody == null) {
					LHand = joint;
					break;
				}
			}
		}
		if (RHand) {
			foreach (HingeJoint2D joint in RHand.gameObject.GetComponents<HingeJoint2D>( )) {
				if (joint.connectedBody == null) {
					RHand = joint;
					break;
				}
			}
		}
		if (Body) {
			foreach (HingeJoint2D joint in Body.gameObject.GetComponents<HingeJoint2D>( )) {
				if (joint.connectedBody == null) {
					Body = joint;
					break;
				}
			}
		}
	}
	/// <summary>
	/// SetA, SetB and SetC only change the target pivot. The body reaches the new target gradually
	/// through the lerp in FixedUpdate.
	/// </summary>
	public void SetA(){
		BodyPivot = BodyPivotA;
	}
	public void SetB () {
		BodyPivot = BodyPivotB;
	}
	public void SetC () {
		BodyPivot = BodyPivotC;
	}

	void FixedUpdate () {
		if (myTer && myTer.DeadTime) {
			LLeg.enabled = false;
			RLeg.enabled = false;
			LHand.enabled = false;
			RHand.enabled = false;
			Body.enabled = false;
			return;
		}
		if (LLeg) {
			LLeg.connectedAnchor = new Vector2 (LLegPivot.transform.position.x, LLegPivot.transform.position.y);
		}

		if (RLeg) {
			RLeg.connectedAnchor = new Vector2 (RLegPivot.transform.position.x, RLegPivot.transform.position.y);
		}

		if (LHand) {
			LHand.connectedAnchor = new Vector2 (HandsPivot.transform.position.x, HandsPivot.transform.position.y);
		}

		if (RHand) {
			RHand.connectedAnchor = new Vector2 (HandsPivot.transform.position.x, HandsPivot.transform.position.y);
		}

		// With Fade 0.1, each physics step closes a tenth of the remaining gap. An anchor 1 unit
		// away is 0.9 away after one step and 0.81 after two.
		if (Body) {
			//Rather than instantly moving the joint to its target, use Lerp to gradually and smoothly move it there.
			Body.connectedAnchor = Vector2.Lerp (Body.connectedAnchor, new Vector2 (BodyPivot.transform.position.x, BodyPivot.transform.position.y), Fade);

			//Lerp the body to align with the target rotation.
			Body.transform.rotation = Quaternion.Lerp (Body.transform.rotation, BodyPivot.transform.rotation, Fade);
		}

	}

}
