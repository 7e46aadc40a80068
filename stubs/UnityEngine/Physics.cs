// Stand-in for Unity's Rigidbody (integrates forces, gravity and drag into the transform each fixed step; no collision
// detection), Collider and Collision (contacts come from Engine.Contact).
namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public class Rigidbody : Component
	{
		public static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
		Vector3 acceleration, impulse, angularAcceleration, angularImpulse;
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.Force) acceleration += force / mass;
			else if (mode == ForceMode.Acceleration) acceleration += force;
			else if (mode == ForceMode.Impulse) impulse += force / mass;
			else impulse += force;
		}
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.Force || mode == ForceMode.Acceleration) angularAcceleration += torque;
			else angularImpulse += torque;
		}
		public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddTorque(new Vector3(x, y, z), mode);

		internal void Simulate(float dt)
		{
			if (!isKinematic)
			{
				velocity = (velocity + acceleration * dt + impulse + (useGravity ? gravity * dt : Vector3.zero)) / (1 + drag * dt);
				angularVelocity = Vector3.ClampMagnitude((angularVelocity + angularAcceleration * dt + angularImpulse) / (1 + angularDrag * dt), 7f);
				transform.position += velocity * dt;
				transform.eulerAngles += angularVelocity * (dt * Mathf.Rad2Deg);
			}
			acceleration = impulse = angularAcceleration = angularImpulse = Vector3.zero;
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();
	}

	public class Collision
	{
		internal Collision(Collider other) { collider = other; }
		public Collider collider { get; }
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
		public Rigidbody rigidbody => collider.attachedRigidbody;
	}
}
