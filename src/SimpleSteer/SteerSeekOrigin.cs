/*
 * Seeks the Target point and subtracts current velocity, so the force is the change needed to
 * reach a MaxSpeed velocity toward it.
 */
using UnityEngine;

namespace SimpleSteer
{
	public class SteerSeekOrigin : SteeringBehaviors
	{
		public Vector3 Target;

		protected override Vector3 CalculateForce()
		{
			Vector3 desiredVelocity = (Target - this.Vehicle.Pos()).normalized * this.Vehicle.MaxSpeed;

			return desiredVelocity - this.Vehicle.Velocity;
		}
	}
}
