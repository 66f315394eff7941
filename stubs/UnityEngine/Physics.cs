// Stand-in for the Unity engine (UnityEngine): 2D physics components that keep their values (nothing is simulated), character controller.
namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		const float FixedStep = 0.02f;

		public Vector2 velocity { get; set; }
		public float angularVelocity { get; set; }
		public float mass { get; set; } = 1;
		public bool isKinematic { get; set; }

		// A force acts for one fixed step.
		public void AddForce(Vector2 force) { velocity += force / mass * FixedStep; }
		public void AddTorque(float torque) { angularVelocity += torque / mass * FixedStep; }

		// The push, plus the turn it gives about the body's position.
		public void AddForceAtPosition(Vector2 force, Vector2 position)
		{
			Vector2 arm = position - (Vector2)transform.position;
			AddForce(force);
			AddTorque(arm.x * force.y - arm.y * force.x);
		}

		/// <summary>
		/// Sleep and WakeUp do nothing in this stub; in Unity they put the body to sleep and wake
		/// it.
		/// </summary>
		public void Sleep() { }
		public void WakeUp() { }
	}

	public class Joint2D : Behaviour
	{
		public Rigidbody2D connectedBody { get; set; }
	}

	public class AnchoredJoint2D : Joint2D
	{
		public Vector2 anchor { get; set; }
		public Vector2 connectedAnchor { get; set; }
	}

	public class HingeJoint2D : AnchoredJoint2D
	{
		public bool useMotor { get; set; }
		public JointMotor2D motor { get; set; }
	}

	public class SliderJoint2D : AnchoredJoint2D
	{
		public float angle { get; set; }
		public JointTranslationLimits2D limits { get; set; }
	}

	public class SpringJoint2D : AnchoredJoint2D
	{
		public float distance { get; set; }
		public float dampingRatio { get; set; }
		public float frequency { get; set; }
	}

	public struct JointMotor2D
	{
		public float motorSpeed { get; set; }
	}

	public struct JointTranslationLimits2D
	{
		public float min { get; set; }
		public float max { get; set; }
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D { }

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;
	}

	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points { get; set; } = new Vector2[0];
	}

	public struct ContactPoint2D
	{
		public Vector2 point { get; internal set; }
		public Vector2 normal { get; internal set; }
	}

	public class Collision2D
	{
		public GameObject gameObject { get; internal set; }
		public Collider2D collider { get; internal set; }
		public Rigidbody2D rigidbody { get; internal set; }
		public Vector2 relativeVelocity { get; internal set; }
		public ContactPoint2D[] contacts { get; internal set; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; private set; }

		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	// Nothing is there to hit.
	public static class Physics2D
	{
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) { return new RaycastHit2D(); }
	}

	public enum CollisionFlags { None = 0, CollidedBelow = 4 }

	public class CharacterController : Component
	{
		// Moves by motion; the ground is the plane y = 0.
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 p = transform.position + motion;
			CollisionFlags flags = CollisionFlags.None;
			if (p.y <= 0)
			{
				p.y = 0;
				flags = CollisionFlags.CollidedBelow;
			}
			transform.position = p;
			return flags;
		}
	}
}
