/*
 * Steers toward Target while slowing as it nears. The desired speed is the distance divided by the
 * deceleration value times 0.3, capped by MaxForce, and the force returned is desired velocity
 * minus current velocity.
 */
using UnityEngine;

namespace SimpleSteer
{
	public class SteerArrive : SteeringBehaviors
	{
		private enum Deceleration
		{
			slow = 3,
			normal = 2,
			fast = 1
		}

		private const float DecelerationTweaker = 0.3f;

		public Vector3 Target;
		private Deceleration deceleration = Deceleration.normal;

		protected override Vector3 CalculateForce()
		{
			Vector3 toTarget = this.Target - this.Vehicle.Pos();

			float dist = toTarget.magnitude;

			if (dist > 0f)
			{
				// With normal deceleration and a target 3 units away, speed = 3 / (2 * 0.3) = 5.
				float speed = dist / ((int)deceleration * DecelerationTweaker);

				speed = Mathf.Min(speed, this.Vehicle.MaxForce);

				Vector3 desireVelocity = toTarget * speed / (dist); // normalize the distance

				return desireVelocity - this.Vehicle.Velocity;
			}

			return Vector3.zero;
		}
	}
}
