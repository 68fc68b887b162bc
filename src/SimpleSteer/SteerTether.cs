/*
 * Leaves the vehicle free inside a sphere of MaximumDistance around TetherPosition and, once it is
 * outside, pulls it straight back toward that point at MaxSpeed.
 */
using System;
using UnityEngine;

namespace SimpleSteer
{
	public class SteerTether : SteeringBehaviors
	{
		public Vector3 _tetherPosition;

		[SerializeField]
		private float _maximumDistance = 10.0f;

		public float MaximumDistance
		{
			get
			{
				return this._maximumDistance;
			}
			set
			{
				// Negative values clamp to zero; at zero, any non-zero offset from the tether
				// triggers the pull.
				this._maximumDistance = Mathf.Clamp(value, 0, Single.MaxValue);
			}
		}

		public Vector3 TetherPosition
		{
			get
			{
				return this._tetherPosition;
			}
			set
			{
				this._tetherPosition = value;
			}
		}

		protected override Vector3 CalculateForce()
		{
			Vector3 desiredVelocity = Vector3.zero;
			Vector3 center = this.TetherPosition - this.Vehicle.Pos();
			float dist = center.magnitude;
			// Strictly greater, so a vehicle exactly at the limit gets no force.
			if (dist > this._maximumDistance)
			{
				desiredVelocity = (this.TetherPosition - this.Vehicle.Pos()).normalized * this.Vehicle.MaxSpeed;
			}

			return desiredVelocity;
		}
	}
}
