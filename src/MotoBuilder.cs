/*
 * Holds a bike's tuning and part layout and, in the editor only, keeps the parts wired up. Each
 * editor frame, Update may load tuning from a GameData entry and may build missing parts on
 * request. It then finds the parts among its direct children by name and writes the wheightGroup
 * weights onto their Rigidbody2D masses. Controller2D reads the tuning at runtime, and
 * OnDrawGizmos outlines each part's sprite.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MotoBuilder : MonoBehaviour
{


    [Header("Механика")]

    [Header("Загрузка данных из GameData")]
    [Space(10)]
    public GameData gameData;
    public int motoIndex;
    public bool loadData;

    public bool FrontDrive;

    [Space(30)]
    [Header("Геометрия")]
    public bool Rebuild;
    public Rigidbody2D Hull;
    public Rigidbody2D Chep;
    public Rigidbody2D Damper;
    public Rigidbody2D FWheel;
    public Rigidbody2D BWheel;

    [System.Serializable]
    public struct WheightGroup
    {
        public float HullWeight;
        public float ChepWeight;
        public float DamperWeight;
        public float FWheelWeight;
        public float BWheelWeight;
    }
    [Header("Вес мотоцикла и его частей")]
    public float FullWeight;
    /// <summary>
    /// Update writes these onto the rigidbodies every editor frame, so a mass typed on a
    /// Rigidbody2D is overwritten unless captured with Rebuild. Controller2D restores the wheel
    /// masses from here after braking.
    /// </summary>
    public WheightGroup wheightGroup;

    [Header("Спрайт корпуса")]
    public Vector2 HullSpritePoint;
    public float HullSpriteAngle;


    [Header("Передний рессор")]
    [Space(5)]
    public Vector2 DamperAnchor;
    
    [Header("Спрайт переднего рессора")]
    public Vector2 DamperSpritePoint;
    public float DamperSpriteAngle;

    [Header("Задний подвес")]
    [Space(5)]
    public Vector2 ChepAnchor;
    public float ChepMinAngle;
    public float ChepMaxAngle;

    [Header("Спрайт заднего подвес")]
    public Vector2 ChepSpritePoint;
    public float ChepSpriteAngle;

    [Header("Спрайт переднего колеса")]
    public Vector2 FrontWheelSpritePoint;
    public float FrontWheelSpriteAngle;

    [Header("Спрайт заднего колеса")]
    public Vector2 BackWheelSpritePoint;
    public float BackWheelSpriteAngle;

    [Header("Графика")]
    public Sprite HullSprite;
    public Sprite ChepSprite;
    public Sprite DamperSprite;
    public Sprite FWheelSprite;
    public Sprite BWheelSprite;

    [Header("Задний/передний приводы")]
	public bool BackDrive = true;

    [Header("Мотор мотоцикла")]
    public float Acceleration = 2000.0f;
    public float MaxSpeed = 30.0f;
    public float MaxSpeedBack = 30.0f;
    public float BrakingForce = 20.0f;
    public float Nitro = 400f;

    [Header("Вращение мотоцикла вперёд/назад")]
    public float AngularForceForward = 80.0f;
    public float AngularForceBackward = 80.0f;

    [Header("Ограничение скорости")]
    public float VelocityLimit = 100.0f;

    [Header("Усилие отламывания колёс")]
    public float DetractForceFrontWheel = 20f;
    public float DetractForceBackWheel = 20f;




    [Header("Цвет геометрии и цвет спрайтов")]
    public Color GeomColor = Color.green;
    public Color SpriteColor = Color.grey;

    [Header("Масштаб спрайтов")]
    public float scale = 0.2971586f;

    public float DamperAngle = -65.0f;
    public float DamperLimit = 0.2f;
    public float DamperSpring = 5;

    public float ChepSpring = 5.0f;

    void Update()
    {
        if (!Application.isEditor)
            return;
        DataWork();

        if (!BackDrive && !FrontDrive)
            BackDrive = true;
        
        // Runs before the mass writes below, so on a rebuild the current masses are copied into
        // wheightGroup first and then written back unchanged.
        RebuildStructure();
        
        if (Hull == null)
            Hull = GetComponent<Rigidbody2D>();

        // Looks only at direct children, by the same names GetOrCreatePart uses; a missing child
        // leaves the field null and its mass is skipped below.
        if (Chep == null)
            Chep = transform.FindChild("Chep") == null ? null : transform.FindChild("Chep").GetComponent<Rigidbody2D>();

        if (Damper == null)
            Damper = transform.FindChild("FrontWhellPivot") == null ? null : transform.FindChild("FrontWhellPivot").GetComponent<Rigidbody2D>();

        if (BWheel == null)
            BWheel = transform.FindChild("BackWheel") == null ? null : transform.FindChild("BackWheel").GetComponent<Rigidbody2D>();

        if (FWheel == null)
            FWheel = transform.FindChild("FrontWheel") == null ? null : transform.FindChild("FrontWheel").GetComponent<Rigidbody2D>();

        if (Hull != null)
            Hull.mass = wheightGroup.HullWeight;
        if (Chep != null)
            Chep.mass = wheightGroup.ChepWeight;
        if (Damper != null)
            Damper.mass = wheightGroup.DamperWeight;
        if (FWheel != null)
            FWheel.mass = wheightGroup.FWheelWeight;
        if (BWheel != null)
            BWheel.mass = wheightGroup.BWheelWeight;

    }

    void OnDrawGizmos()
    {
        Gizmos.color = SpriteColor;
        GizmoSpriteBox(_getSR(Hull));
        GizmoSpriteBox(_getSR(Chep));
        GizmoSpriteBox(_getSR(Damper));
        GizmoSpriteBox(_getSR(FWheel));
        GizmoSpriteBox(_getSR(BWheel));

        Gizmos.color = GeomColor;

        // Draw geometry stuff
        GizmoBox(Hull.transform, 0.2f);
        GizmoBox(Chep.transform, 0.2f);
        GizmoBox(Damper.transform, 0.2f);
        GizmoBox(FWheel.transform, 0.2f);
        GizmoBox(BWheel.transform, 0.2f);
    }

    void GizmoBox(Transform T, float s)
    {
        Vector3 v1 = T.TransformPoint(new Vector3(s, s));
        Vector3 v2 = T.TransformPoint(new Vector3(s, -s));
        Vector3 v3 = T.TransformPoint(new Vector3(-s, -s));
        Vector3 v4 = T.TransformPoint(new Vector3(-s, s));
    }

    /// <summary>
    /// GetComponentInChildren also checks the part's own object, so a renderer on the part itself
    /// is found first.
    /// </summary>
    SpriteRenderer _getSR(Rigidbody2D T)
    {
        return T == null ? null : T.transform.GetComponentInChildren<SpriteRenderer>();
    }

    Sprite _getS(Rigidbody2D T)
    {
        SpriteRenderer s = _getSR(T);
        return s == null ? null : s.sprite;
    }

    void GizmoSpriteBox(SpriteRenderer S)
    {

        if (S == null)
            return;

        // Sprite bounds are in the sprite's local units, so each corner goes through the
        // renderer's transform to show position, rotation and scale.
        Vector3 minBounds = S.sprite.bounds.min;
        Vector3 maxBounds = S.sprite.bounds.max;

        Vector3 v1 = S.transform.TransformPoint(new Vector3(minBounds.x, minBounds.y));
        Vector3 v2 = S.transform.TransformPoint(new Vector3(minBounds.x, maxBounds.y));
        Vector3 v3 = S.transform.TransformPoint(new Vector3(maxBounds.x, maxBounds.y));
        Vector3 v4 = S.transform.TransformPoint(new Vector3(maxBounds.x, minBounds.y));
        Gizmos.DrawLine(v1, v2);
        Gizmos.DrawLine(v2, v3);
        Gizmos.DrawLine(v3, v4);
        Gizmos.DrawLine(v4, v1);
    }

    void RebuildStructure()
    {
        if (!Rebuild)
            return;

        Rebuild = false;

        // The hull prefers a Rigidbody2D on this object itself and only falls back to a child
        // named Hull.
        if (Hull == null)
            Hull = GetComponent<Rigidbody2D>() == null ? GetOrCreatePart("Hull") : GetComponent<Rigidbody2D>();

        if (Chep == null)
            Chep = GetOrCreatePart("Chep");

        if (Damper == null)
            Damper = GetOrCreatePart("FrontWhellPivot");


        if (FWheel == null)
            FWheel = GetOrCreatePart("FrontWheel");

        if (BWheel == null)
            BWheel = GetOrCreatePart("BackWheel");


        // Captures the masses now on the rigidbodies, including Rigidbody2D's default mass for any
        // part just created.
        wheightGroup.HullWeight = Hull.mass;
        wheightGroup.ChepWeight = Chep.mass;
        wheightGroup.DamperWeight = Damper.mass; 
        wheightGroup.FWheelWeight = FWheel.mass;
        wheightGroup.BWheelWeight = BWheel.mass;

        FullWeight = Weight();


        HullSprite = _getS(Hull);
        ChepSprite = _getS(Chep);
    DamperSprite = _getS(Damper);
        FWheelSprite = _getS(FWheel);
        BWheelSprite = _getS(BWheel);
    }

    /// <summary>
    /// Sum of the five part weights, e.g. 100 + 10 + 5 + 8 + 8 = 131.
    /// </summary>
    float Weight()
    {
        try
        {
            float _fullWeight = 0f;
            _fullWeight += wheightGroup.HullWeight;
            _fullWeight += wheightGroup.ChepWeight;
            _fullWeight += wheightGroup.DamperWeight;
            _fullWeight += wheightGroup.FWheelWeight;
            _fullWeight += wheightGroup.BWheelWeight;
            return _fullWeight;
        }
        catch (System.Exception)
        {

            return 0f;
        }
    }

    /// <summary>
    /// Reuses a direct child with this name or creates an empty one, then adds a Rigidbody2D if it
    /// lacks one, so repeated rebuilds create nothing twice. SetParent keeps the world position, so
    /// a new part stays at the world origin rather than at the bike.
    /// </summary>
    Rigidbody2D GetOrCreatePart(string name)
    {
        GameObject go = transform.FindChild(name) == null ? null : transform.FindChild(name).gameObject;
        if (go == null)
        {
            go = new GameObject();
            go.name = name;
            go.transform.SetParent(transform);
        }
        Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
        if (rb == null)
            rb = go.AddComponent<Rigidbody2D>();
        return rb;
    }

    private void DataWork()
    {
        // Clears the flag before reading, so one tick of loadData loads at most once, even when
        // motoIndex is out of range and nothing is copied. Nitro is always set to 400 whatever the
        // entry holds.
        if (!loadData) return;
        loadData = false;
        GameData.BikeData[] bikes;
        bikes = gameData._BikeData.ToArray();

        if (motoIndex < 0 || motoIndex >= bikes.Length)
            return;
       
        Acceleration = bikes[motoIndex].Acceleration;
        MaxSpeed = bikes[motoIndex].MaxSpeed;
        MaxSpeedBack = bikes[motoIndex].BackwardMaxSpeedFactor;
        BrakingForce = bikes[motoIndex].BrakingForce;
        Nitro = 400.0f;
        AngularForceForward = bikes[motoIndex].AngularVelocityForceForward;
        AngularForceBackward = bikes[motoIndex].AngularVelocityForceBackward;
        VelocityLimit = bikes[motoIndex].VelocityLimit;
        DetractForceFrontWheel = bikes[motoIndex].DestFrontWheel;
        DetractForceBackWheel = bikes[motoIndex].DestBackWheel;
    }
}
