using UnityEngine;

//Simple script to start the paused moto
//Press R to put it back at the spawn point

public class OldMotoStarter : MonoBehaviour
{
   
	public GameObject Moto;
    public TraceController Trace;

	void Start () 
	{
        //set kinematic to false
		if(Moto.GetComponent<Rigidbody2D>() != null)
		{
			// Must be non-kinematic so that physics moves the bike.
			Moto.GetComponent <Rigidbody2D>().isKinematic = false;
		}
			Controller2D moto = Moto.GetComponent <Controller2D>();
		if(moto != null)
		{
			moto.Enabled = true;
		}
        if (Trace == null)
        {
            // Update reads spawnPoint from this, so a TraceController must exist in the scene.
            Trace = FindObjectOfType<TraceController>();
        }
	}
	
	void  Update () 
	{
        if (Input.GetKeyDown(KeyCode.R))
        {
            Moto.transform.position = Trace.spawnPoint.position;
            Moto.transform.rotation = Quaternion.identity;
            // Clearing both velocities keeps the bike from carrying old momentum after it is
            // reset.
            Moto.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
            Moto.GetComponent<Rigidbody2D>().angularVelocity = 0;
        }
	}
}
