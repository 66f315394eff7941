/*
 * Keeps isGrounded true while this body touches a collider whose object carries terrainTag. It
 * records the first contact's point, normal and relative velocity, and Controller2D reads
 * isGrounded each physics step.
 */
using UnityEngine;

public class GroundingTest : MonoBehaviour {

	public bool isGrounded = false;
	public string terrainTag = "Terrain";

    //debugging
    public Vector2 LastContactVector = Vector2.zero;
    public Vector2 LastContactNormal = Vector2.zero;
    public Vector2 LastRelativeVelocity = Vector2.zero;

	void OnCollisionStay2D (Collision2D col) {
		if(col.gameObject.tag == terrainTag)
        {
			isGrounded = true;
            LastContactVector = col.contacts[0].point;
            LastContactNormal = col.contacts[0].normal;
            LastRelativeVelocity = col.relativeVelocity;
        }
    }
	
    void OnCollisionExit2D(Collision2D col)
    {
        // Leaving any one terrain object clears the flag, even if another terrain collider still
        // touches.
        if (col.gameObject.tag == terrainTag)
        {
            isGrounded = false;
            LastContactVector = Vector2.zero;
            LastContactNormal = Vector2.zero;
            LastRelativeVelocity = Vector2.zero;
        }
    }
}
