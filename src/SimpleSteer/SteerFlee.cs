/*
 * Pushes the vehicle directly away from Target with a magnitude of MaxForce while it is within
 * Distance; with the default infinite Distance it always flees. Current velocity is not
 * subtracted.
 */
using UnityEngine;

namespace SimpleSteer
{
	public class SteerFlee : SteeringBehaviors
	{
		public Vector3 Target;
		public float _distance = float.PositiveInfinity;

		public float Distance
		{
			get { return this._distance; }
			set { this._distance = value; }
		}

		protected override Vector3 CalculateForce()
		{
			if ((Target - this.Vehicle.Pos()).magnitude > _distance)
			{
				return Vector3.zero;
			}

			Vector3 desiredVelocity = (this.Vehicle.Pos() - Target).normalized * this.Vehicle.MaxForce;

			return desiredVelocity;
		}
	}
}
