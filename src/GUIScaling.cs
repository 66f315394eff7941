/*
 * Rescales the attached GUITexture's pixel inset once at start, from the design resolution in
 * GameWindowResolition to the actual screen size.
 */
using UnityEngine;

[System.Serializable]
public class GUIScaling : MonoBehaviour
{
    private GUITexture g;
    private Rect zone;
    public Vector2 GameWindowResolition;
    private Vector2 rres;
    private float x;
    private float y;

    public virtual void Start()
    {
        g = (GUITexture)GetComponent(typeof(GUITexture));
        rres = new Vector2(Screen.width, Screen.height);
        // With a 960x640 design running on a 1920x1280 screen, x and y are both 2, so every inset
        // value doubles.
        x = rres.x / GameWindowResolition.x;
        y = rres.y / GameWindowResolition.y;
        {
            Rect inset = g.pixelInset;
            inset.width = g.pixelInset.width * x;
            g.pixelInset = inset;
        }
        {
            Rect inset = g.pixelInset;
            // Height is scaled by the horizontal factor x, like width, so the texture keeps its
            // aspect ratio when the screen shape differs from the design.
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
        zone.x = zone.x * x;
        zone.y = zone.y * y;
        zone.width = zone.width * x;
        zone.height = zone.height * x;
    }

    public virtual void Update()
    {
    }

    public virtual void Main() { }
}
