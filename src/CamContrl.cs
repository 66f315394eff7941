using UnityEngine;

public class CamContrl : MonoBehaviour {
	public GameObject player;
	private bool restart;
	// Use this for initialization
	void Start () 
	{
	}
	// A key press is seen in Update, which runs every frame, and acted on at the next physics step.
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.R))
			restart = true;
	}
    /// <summary>
    /// Follows player the same way Vehicles2DExample follows its vehicle. player must be assigned.
    /// </summary>
    void FixedUpdate()
    {
        //restart current scene ... BRUTAL!
        if (restart)
            Application.LoadLevel(Application.loadedLevelName);

        //simple camera movement
        Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, new Vector3(player.transform.position.x, player.transform.position.y, -10), (Time.deltaTime * 15));
    }
}
