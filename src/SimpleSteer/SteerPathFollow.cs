using UnityEngine;

namespace SimpleSteer
{
	public class SteerPathFollow : SteeringBehaviors
	{
		private Vector3[] path;

		/// <summary>
		/// Gets or sets the path, which has to be a sequence of well-defined path points.
		/// </summary>
		/// <value>An array of Vector3, which represents the path.</value>
		public Vector3[] Path
		{
			get { return this.path; }
			set
			{
				this.path = value;

				if (this.path.Length > 0)
				{
					this.currentPoint = 0;
				}
				else
				{
					this.currentPoint = -1;
				}
			}
		}

		private int currentPoint = -1;

		private const float WaypointSeekDist = 2f;

		protected override Vector3 CalculateForce()
		{
			if (this.currentPoint == -1)
			{
				return Vector3.zero;
			}

			Vector3 targetWaypoint = path[currentPoint];

			targetWaypoint.y = 0;

			Vector3 posWithoutY = this.Vehicle.Pos();

			posWithoutY.y = 0;

			if ((targetWaypoint - posWithoutY).magnitude < WaypointSeekDist)
			{
				this.currentPoint++;
			}

			if (currentPoint >= path.Length)
			{
				this.currentPoint = -1;
			}

			if (this.currentPoint > -1)
			{
				Vector3 desiredVelocity = (path[currentPoint] - this.Vehicle.Pos()).normalized * this.Vehicle.MaxSpeed;
				return desiredVelocity;
			}
			else
			{
				return Vector3.zero;
			}
		}
	}
}
