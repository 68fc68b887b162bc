/*
 * Casts three short rays from 0.3 above the vehicle, straight ahead and 20 degrees to each side,
 * and asks to reverse along its facing if any ray hits something within AvoidanceRange; otherwise
 * it contributes no force.
 */
using UnityEngine;

namespace SimpleSteer
{
	public class SteerContact : SteeringBehaviors
	{
		public float AvoidanceRange = 1f;

		protected override Vector3 CalculateForce()
		{
			Vector3 desiredVelocity = Vector3.zero;

			Ray ray = new Ray(this.Vehicle.Pos() + Vector3.up * 0.3f, this.Vehicle.Transform.forward);
			Ray ray2 = new Ray(this.Vehicle.Pos() + Vector3.up * 0.3f, Quaternion.Euler(0, 20, 0) * this.Vehicle.Transform.forward);
			Ray ray3 = new Ray(this.Vehicle.Pos() + Vector3.up * 0.3f, Quaternion.Euler(0, -20, 0) * this.Vehicle.Transform.forward);

			// These casts use the default layer mask rather than the radar's checked layers.
			if (Physics.Raycast(ray, AvoidanceRange) || Physics.Raycast(ray2, AvoidanceRange) || Physics.Raycast(ray3, AvoidanceRange))
			{
				desiredVelocity = -this.Vehicle.Transform.forward;
			}

			return desiredVelocity;
		}
	}
}
