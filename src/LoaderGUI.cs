/*
 * Draws a loading screen with a moving background, the logo and a localized "loading" label, and
 * advances a progress value each physics step. When _xPos reaches 1600, it loads the scene whose
 * index RunTrack stored under "LevelLoad", only once. OnGUI uses GameGUI.AutoResize, so the
 * coordinates are on the 1920-wide virtual canvas.
 */
using UnityEngine;

public class LoaderGUI : MonoBehaviour
{

    public GUIStyle _Text;
    public Texture _LOGO;
    public Texture _Loader;
	public Texture _LoaderBg;
    public Texture _LoaderTopBg;

    private bool loaderstr = false;
    public float _load;
    public float _xPos;

    float oldxPos;
    float distance;

    public GUIStyle Helper;
    int helper;
    public _helper[] helpers;

    float last_time;

    public Color BoxColor;

    public Texture Black;

    void Start()
    {
        // Progress is measured from the starting _xPos to 1600. Starting at 400 gives a distance
        // of 1200, so after 50 steps of 12 the bar is at 50%.
        distance = (1600f - _xPos);
        oldxPos = _xPos;
        // The whole-number random index plus 0.5 is truncated back to itself, so helper stays in
        // 0..Length-1.
        helper = (int)Mathf.Clamp((Random.Range(0, helpers.Length) + 0.5f), 0f, helpers.Length);
    }
    void FixedUpdate()
    {

        if (_xPos < 1600)
        {
            _xPos += 12;
        }
        else if (loaderstr == false)
        {
            // loaderstr blocks a second load call during the physics steps left before the scene
            // changes.
            Application.LoadLevel(PlayerPrefs.GetInt("LevelLoad"));//emergency level
            loaderstr = true;
        }
        _load = 100 - (((distance) - (_xPos - oldxPos)) / (distance / 100));
        if (_load > 100)
            _load = 100;
    }


    void OnGUI()
    {
		GameGUI.AutoResize();
		
        // The background rises as the load progresses: y = 750 - 0.22 * _xPos.
        GUI.DrawTexture(new Rect(900, 750 - _xPos * 0.22f, 390, 350), _LoaderTopBg);

        GUI.DrawTexture(new Rect(0, -180, 1920, 1440), _Loader);
        if (Application.systemLanguage.ToString() == "Russian")
        {
            GUI.Box(new Rect(1550, 960+GameGUI.offsetGUI, 320, 80), "ЗАГРУЗКА", _Text);

        }
        else
        {
            GUI.Box(new Rect(1550, 960+GameGUI.offsetGUI, 320, 80), "LOADING", _Text);
        }

        float x = _LOGO.width;
        float y = _LOGO.height;

        GUI.DrawTexture(new Rect((1920 - x) / 2, y / 2, x, y), _LOGO);
		
		
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 0.65f);
		
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1f);

        if (Time.time > last_time + 2)
        {
            last_time = Time.time;
            helper = (int)Mathf.Clamp((Random.Range(0, helpers.Length) + 0.5f), 0f, helpers.Length);
            
        }
        
        // A one-pixel black texture is built and destroyed on every OnGUI call, covering
        // everything above y = 0 and below y = 1080 in virtual units.
        Texture2D blackPixel = new Texture2D(1, 1);
        blackPixel.SetPixel(0, 0, new Color(0, 0, 0));
        blackPixel.Apply();
        GUI.DrawTexture(new Rect(-1000, -1000, 5000, 1000), blackPixel);
        GUI.DrawTexture(new Rect(-1000, 1080, 5000, 1000), blackPixel);
        Destroy(blackPixel);
    }


    [System.Serializable]
    public class _helper{
        [TextArea]
        public string text;
    }
}
