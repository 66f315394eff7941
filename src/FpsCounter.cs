/*
 * Measures frame rate by counting Update calls over windows of at least updateInterval real
 * seconds, and draws the latest average as a two-decimal label.
 */
using UnityEngine;

[System.Serializable]
public class FpsCounter : MonoBehaviour
{
    public float updateInterval = 0.5f;
    private double lastInterval;
    private int frames;
    private float fps;

    public virtual void Start()
    {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }

    public virtual void OnGUI()
    {
        GUILayout.Label(string.Empty + fps.ToString("f2"));
    }

    public virtual void Update()
    {
        ++frames;
        float timeNow = Time.realtimeSinceStartup;
        if (timeNow > lastInterval + updateInterval)
        {
            // For example, 30 frames over 0.5 seconds gives 60.00. The label shows zero until the
            // first window closes.
            fps = (float)(frames / (timeNow - lastInterval));
            frames = 0;
            lastInterval = timeNow;
        }
    }

    public virtual void Main() { }
}
