/*
 * Sums a push away from each radar-detected vehicle closer than AvoidanceRange, weighting each
 * push by the inverse of its distance so that closer neighbours push harder.
 */
using UnityEngine;

namespace SimpleSteer
{
	public class SteerSeparation : SteeringBehaviors
	{
		public float AvoidanceRange = 3f;

		protected override Vector3 CalculateForce()
		{
			Vector3 desiredVelocity = Vector3.zero;

			if (this.Vehicle.Radar == null
				|| this.Vehicle.Radar.Vehicles == null
				|| this.Vehicle.Radar.Vehicles.Count == 0)
			{
				return desiredVelocity;
			}

			for (int i = 0; i < this.Vehicle.Radar.Vehicles.Count; i++)
			{
				if (this.Vehicle.Radar.Vehicles[i] != null
					&& this.Vehicle.Radar.Vehicles[i] != this.Vehicle)
				{
					Vector3 toOtherVehicle = this.Vehicle.Pos() - this.Vehicle.Radar.Vehicles[i].Pos();
					if (toOtherVehicle.magnitude < AvoidanceRange && toOtherVehicle.magnitude > 0)
					{
						// normalized / magnitude has length 1/d: a neighbour 0.5 away adds 2 and
						// one 2 away adds 0.5. Zero distance is excluded so no division by zero
						// happens.
						desiredVelocity += (toOtherVehicle.normalized / toOtherVehicle.magnitude);
					}
				}
			}

			Debug.DrawLine(this.Vehicle.Pos() + Vector3.up * 0.2f, this.Vehicle.Pos() + Vector3.up * 0.2f + desiredVelocity * this.Weight, Color.blue);

			return desiredVelocity;
		}
	}
}
