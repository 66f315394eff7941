/*
 * Sets up a SliderJoint2D and a SpringJoint2D on the same object from one set of Inspector values,
 * so together they act as a sliding suspension. The slider holds the connected body to one axis
 * within the shift limits, and the spring pulls toward a rest length. Apply copies the body and
 * anchors to both joints, realigns the slider's connected anchor, and can derive the angle and
 * distance from where the anchors are now.
 */
using UnityEngine;

[RequireComponent(typeof(SliderJoint2D))]
[RequireComponent(typeof(SpringJoint2D))]
[ExecuteInEditMode]
public class DamperJoint2D : MonoBehaviour
{
    public Rigidbody2D ConnectedRigidBody;

    [Header("Параметры плеча")]
    public bool AutoAngle;
    public Vector2 Ancor = Vector2.zero;
    public Vector2 ConnectedAncor = Vector2.zero;
    public float Angle = 90.0f;
    public float LowerShiftLimit = -0.05f;
    public float UpperShiftLimit = 0.05f;

    [Header("Параметры пружины")]
    public bool AutoDistance;
    public float Distance = 1.0f;
    public float DampingRation;
    public float Frequency = 1.0f;
    public float AdditionalDistance = 0.1f;

    [Header("Работает при игре?")]
    public bool ApplyInPlay;


    private SliderJoint2D Slider;
    private SpringJoint2D Spring;


    private void Start()
    {
        Vector3 localHangPointB = transform.TransformPoint(new Vector3(Ancor.x, Ancor.y));

        if (ConnectedRigidBody)
        {
        }
    }

    private void Update()
    {
        // In the editor this runs every frame in edit mode, and in play mode only with ApplyInPlay,
        // so Inspector edits show up at once; built players apply only in FixedUpdate.
        if (Application.isEditor && (!Application.isPlaying || ApplyInPlay))
            Apply();
    }

    private void FixedUpdate()
    {
        if ((!Application.isEditor) && ApplyInPlay)
            Apply();
    }

    private void Apply()
    {
        if (Slider == null)
            Slider = GetComponent<SliderJoint2D>();
        
        if (Spring == null)
            Spring = GetComponent<SpringJoint2D>();

        // Both joints share the connected body and anchors; only the slider's connected anchor is
        // replaced just below.
        Slider.connectedBody = Spring.connectedBody = ConnectedRigidBody;

        Slider.anchor = Spring.anchor = Ancor;
        Slider.connectedAnchor = Spring.connectedAnchor = ConnectedAncor;
        

        // Moves this object's anchor into the connected body's local space, so the slider's two
        // anchors coincide in the current pose and the shift limits are measured from there. With
        // no connected body the slider keeps ConnectedAncor, treated as a world point as in the
        // block below.
        if (ConnectedRigidBody)
        {
            Vector3 localHangPointB = new Vector3(Ancor.x, Ancor.y);
            localHangPointB = transform.TransformPoint(localHangPointB);
            localHangPointB = ConnectedRigidBody.transform.InverseTransformPoint(localHangPointB);
            Slider.connectedAnchor = new Vector2(localHangPointB.x, localHangPointB.y);
        }

        if (AutoAngle || AutoDistance)
        {
            Vector3 globalHangPointA = new Vector3(ConnectedAncor.x, ConnectedAncor.y);

            if (ConnectedRigidBody)
            {
                globalHangPointA = ConnectedRigidBody.transform.TransformPoint(globalHangPointA);
            }

            Vector3 globalHangPointB = transform.TransformPoint(new Vector3(Ancor.x, Ancor.y));

            Vector3 globalDirection = globalHangPointB - globalHangPointA;

            if (AutoAngle)
            {
                // Angle of the line from the connected anchor to this anchor, e.g. direction (1,
                // 1) gives 45 and (0, 1) gives 90.
                Angle = Mathf.Atan2(globalDirection.y, globalDirection.x) * Mathf.Rad2Deg;
            }

            if (AutoDistance)
            {
                Distance = globalDirection.magnitude;
            }
        }
        Slider.angle = Angle;

        // JointTranslationLimits2D is a struct, so a copy is edited and assigned back; setting
        // Slider.limits.min directly would not compile.
        JointTranslationLimits2D limits = Slider.limits;
        limits.min = LowerShiftLimit;
        limits.max = UpperShiftLimit;
        Slider.limits = limits;

        // With AutoDistance, a measured gap of 1 gives a rest length of 1.1, so in that pose the
        // spring pushes the anchors apart.
        Spring.distance = Distance + AdditionalDistance;
        Spring.dampingRatio = DampingRation;
        Spring.frequency = Frequency;
    }

    private void DrawGizmos(Color color)
    {
        Gizmos.color = color;

        Vector3 globalAncor = transform.TransformPoint(new Vector3(Ancor.x, Ancor.y));
        Vector3 globalToughAncor = ConnectedRigidBody.transform.TransformPoint(new Vector3(ConnectedAncor.x, ConnectedAncor.y));

        Vector3 vect = (globalToughAncor - globalAncor).normalized;

        Vector3 tangent = new Vector3(vect.y, -vect.x).normalized;

        Gizmos.DrawLine(globalToughAncor, globalAncor);

        Gizmos.DrawLine(globalAncor + vect * LowerShiftLimit - tangent * 0.2f, globalAncor + vect * LowerShiftLimit + tangent * 0.2f);
        Gizmos.DrawLine(globalAncor + vect * UpperShiftLimit - tangent * 0.2f, globalAncor + vect * UpperShiftLimit + tangent * 0.2f);
        Gizmos.DrawLine(globalAncor + vect * AdditionalDistance - tangent * 0.1f, globalAncor + vect * AdditionalDistance + tangent * 0.1f);
    }
}
