// Stand-in for Unity's Rigidbody (integrates forces, gravity and drag into the transform each fixed step; no collision
// detection), Collider and Collision (contacts come from Engine.Contact). Physics runs in world units (gravity 9.81 m/s²,
// forces, drag, velocity); the ancestors' scale (the canvas's, about 0.01) converts a step into the field's pixel units.
namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public class Rigidbody : Component
	{
		static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
		const float angularDrag = 0.05f;
		Vector3 acceleration, impulse, angularAcceleration, angularImpulse, angularVelocity;
		public Vector3 velocity { get; set; }
		public float drag { get; set; }
		public bool useGravity { get; set; } = true;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			// Unity divides Force and Impulse by the body's mass. This stub has no mass, so they
			// act as with mass 1.
			if (mode == ForceMode.Force || mode == ForceMode.Acceleration) acceleration += force; // mass 1
			else impulse += force;
		}
		public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.Force || mode == ForceMode.Acceleration) angularAcceleration += new Vector3(x, y, z); // inertia 1
			else angularImpulse += new Vector3(x, y, z);
		}

		internal void Simulate(float dt)
		{
			velocity = (velocity + acceleration * dt + impulse + (useGravity ? gravity * dt : Vector3.zero)) / (1 + drag * dt);
			angularVelocity = Vector3.ClampMagnitude((angularVelocity + angularAcceleration * dt + angularImpulse) / (1 + angularDrag * dt), 7f);
			float scale = 1;
			for (Transform t = transform.parent; t != null; t = t.parent) scale *= t.localScale.x;
			transform.position += velocity * (dt / scale);
			transform.eulerAngles += angularVelocity * (dt * 57.29578f); // radians to degrees
			acceleration = impulse = angularAcceleration = angularImpulse = Vector3.zero;
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
	}

	public class Collision
	{
		internal Collision(Collider other) { gameObject = other.gameObject; }
		public GameObject gameObject { get; }
	}
}
