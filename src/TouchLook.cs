/*
 * Rotates this object's local orientation from touches moving in the right half of the screen.
 * Horizontal drag drives yaw and vertical drag drives pitch, each scaled by its sensitivity and
 * the frame time.
 */
using UnityEngine;

[System.Serializable]
public class TouchLook : MonoBehaviour
{
    public float sensitivityX = 20;
    public float sensitivityY = 20;
    public bool invertX;
    public bool invertY;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        Rect lookArea = new Rect(Screen.width / 2, 0, Screen.width / 2, Screen.height);

        if (Input.touches.Length > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Moved && lookArea.Contains(touch.position))
                {
                    var delta = touch.deltaPosition;
                    float x = delta.x * sensitivityX * Time.deltaTime;
                    // Unless the matching invert flag is set, each delta is negated before it is
                    // added to the angles.
                    x = invertX ? x : x * -1;
                    float y = delta.y * sensitivityY * Time.deltaTime;
                    y = invertY ? y : y * -1;
                    // Vertical drag feeds the X angle (pitch) and horizontal drag the Y angle
                    // (yaw). Every qualifying touch adds its own rotation.
                    transform.localEulerAngles = transform.localEulerAngles + new Vector3(y, x, 0);
                }
            }
        }
    }

    public virtual void Main() { }
}
