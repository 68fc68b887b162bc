/*
 * Returns a velocity of MaxSpeed magnitude pointing from the vehicle toward the Target transform's
 * current position.
 */
using UnityEngine;

namespace SimpleSteer
{
	public class SteerSeek : SteeringBehaviors
	{
		public Transform Target;

		protected override Vector3 CalculateForce()
		{
			Vector3 desiredVelocity = (Target.position - this.Vehicle.Pos()).normalized * this.Vehicle.MaxSpeed;
			return desiredVelocity;
		}
	}
}
