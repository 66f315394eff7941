/*
 * Virtual thumbstick drawn as a GUITexture. Start scales its inset from the design resolution to
 * the screen and records its resting corner and centre. Update follows touches inside a
 * screen-fraction area and moves the texture toward the touch, within radius pixels of centre.
 * GetAxis turns the texture's offset from rest into a vector. Callers such as PlayerController
 * therefore read the position set by the latest Update.
 */
using UnityEngine;

[System.Serializable]
public class SJoystick : MonoBehaviour
{
    public bool isDragging;
    public int radius = 50;
    [HideInInspector]
    public Vector2 startingScreenCenter;
    [HideInInspector]
    public Vector2 startingPosition;
    [HideInInspector]
    public float deadZoneRadius;
    /// <summary>
    /// The touch area is given as fractions of the screen. Update multiplies it by the screen size
    /// each frame, so the defaults cover the left half. Touch positions use a bottom-left origin.
    /// </summary>
    public Vector2 touchAreaXandY = new Vector2(0, 0);
    public Vector2 touchAreaWandH = new Vector2(0.5f, 1);
    [HideInInspector]
    public Rect rect;
    [HideInInspector]
    public Vector2 tTouch;
    private GUITexture g;
    public Vector2 GameWindowResolition;
    private Vector2 rres;
    private float x;
    private float y;

    public virtual void Start()
    {
        g = (GUITexture)GetComponent(typeof(GUITexture));
        rres = new Vector2(Screen.width, Screen.height);
        x = rres.x / GameWindowResolition.x;
        y = rres.y / GameWindowResolition.y;
        {
            Rect inset = g.pixelInset;
            inset.width = g.pixelInset.width * x;
            g.pixelInset = inset;
        }
        {
            Rect inset = g.pixelInset;
            inset.height = g.pixelInset.height * x;
            g.pixelInset = inset;
        }
        {
            Rect inset = g.pixelInset;
            inset.x = g.pixelInset.x * x;
            g.pixelInset = inset;
        }
        {
            Rect inset = g.pixelInset;
            inset.y = g.pixelInset.y * y;
            g.pixelInset = inset;
        }
        // These values are captured after scaling. They give the resting corner and the centre
        // that drags are measured from.
        startingPosition = new Vector2(GetComponent<GUITexture>().pixelInset.x, GetComponent<GUITexture>().pixelInset.y);
        startingScreenCenter = new Vector2(GetComponent<GUITexture>().pixelInset.x + GetComponent<GUITexture>().pixelInset.width * 0.5f, GetComponent<GUITexture>().pixelInset.y + GetComponent<GUITexture>().pixelInset.height * 0.5f);
    }

    public virtual void Update()
    {
        rect.x = touchAreaXandY.x * Screen.width;
        rect.y = touchAreaXandY.y * Screen.height;
        rect.width = touchAreaWandH.x * Screen.width;
        rect.height = touchAreaWandH.y * Screen.height;
        // Any touch that begins or moves inside the area takes over tTouch. Any touch ending
        // anywhere, even outside the area, stops the drag. When several touches qualify, the last
        // one in the array wins.
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved)
            {
                if (rect.Contains(touch.position))
                {
                    tTouch = touch.position;
                    isDragging = true;
                }
            }
            else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                tTouch = Vector2.zero;
                isDragging = false;
            }
        }
        if (isDragging)
        {
            var newLocation = tTouch - startingScreenCenter;
            // Offsets beyond radius are clamped to the circle's edge in the same direction. With
            // radius 50, an offset of (60, 80) has length 100 and becomes (30, 40).
            if (!(newLocation.magnitude <= radius))
            {
                float angle = Mathf.Atan2(newLocation.y, newLocation.x);
                newLocation.x = Mathf.Cos(angle) * radius;
                newLocation.y = Mathf.Sin(angle) * radius;
            }
            {
                Rect inset = GetComponent<GUITexture>().pixelInset;
                inset.x = newLocation.x + startingPosition.x;
                GetComponent<GUITexture>().pixelInset = inset;
            }
            {
                Rect inset = GetComponent<GUITexture>().pixelInset;
                inset.y = newLocation.y + startingPosition.y;
                GetComponent<GUITexture>().pixelInset = inset;
            }
        }
        else
        {
            {
                Rect inset = GetComponent<GUITexture>().pixelInset;
                inset.x = startingPosition.x;
                GetComponent<GUITexture>().pixelInset = inset;
            }
            {
                Rect inset = GetComponent<GUITexture>().pixelInset;
                inset.y = startingPosition.y;
                GetComponent<GUITexture>().pixelInset = inset;
            }
        }
    }

    public virtual Vector2 GetAxis()
    {
        var v = new Vector2(GetComponent<GUITexture>().pixelInset.x, GetComponent<GUITexture>().pixelInset.y) - startingPosition;
        // The offset is divided by radius, so each component lies within -1..1. Offsets shorter
        // than deadZoneRadius read as zero. For example, (25, 0) with radius 50 gives (0.5, 0).
        return v.magnitude >= deadZoneRadius ? v / radius : Vector2.zero;
    }

    public virtual void Main() { }
}
