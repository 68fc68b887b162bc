/*
 * Pushes the vehicle away from radar-detected walls found by three feeler rays: forward and 45
 * degrees to either side, each AvoidanceRange long. Without a Radar or walls it returns no force.
 * When more than one ray-wall hit occurs, it picks the wall with the smallest angle between
 * velocity and hit normal, and returns that wall's normal scaled by twice the feeler's
 * penetration, using the first feeler that hits it. Otherwise the first feeler with a hit returns
 * its nearest hit normal scaled by the penetration alone.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SimpleSteer
{
	public class SteerWallAvoidance : SteeringBehaviors
	{
		public float AvoidanceRange = 1.5f;

		protected override Vector3 CalculateForce()
		{
			Vector3 desiredVelocity = Vector3.zero;

			if (this.Vehicle.Radar == null
				|| this.Vehicle.Radar.Walls == null
				|| this.Vehicle.Radar.Walls.Count == 0)
			{
				return desiredVelocity;
			}
			
			// Feeler lengths equal AvoidanceRange, and each cast below uses its feeler's magnitude
			// as the maximum distance.
			List<Vector3> rayDirections = new List<Vector3>(3);
			rayDirections.Add(this.Vehicle.Transform.forward * AvoidanceRange);
			rayDirections.Add(Quaternion.Euler(0, +45, 0) * this.Vehicle.Transform.forward * AvoidanceRange);
			rayDirections.Add(Quaternion.Euler(0, -45, 0) * this.Vehicle.Transform.forward * AvoidanceRange);

			Debug.DrawLine(this.Vehicle.Pos(), this.Vehicle.Pos() + rayDirections[0], Color.blue);
			Debug.DrawLine(this.Vehicle.Pos(), this.Vehicle.Pos() + rayDirections[1], Color.cyan);
			Debug.DrawLine(this.Vehicle.Pos(), this.Vehicle.Pos() + rayDirections[2], Color.white);

			float distAlongRay = 0f;
			float closestDistance = float.MaxValue;
			int wallIndexCollided = -1;

			// closestPoint INITIAL
			Vector3 closestPoint = Vector3.zero;
			Vector3 closestNormal = Vector3.zero;

			/* RAYTRACE & IDENTIFY SURFACE */
			int count = 0;
			float minimumAngle = float.MaxValue;
			float angle;
			List<int> indexWallCloserToDirection = new List<int>();

			for (int i = 0; i < rayDirections.Count; i++)
			{
				RaycastHit hit;
				Ray ray = new Ray(this.Vehicle.Pos(), rayDirections[i]);

				for (int j = 0; j < this.Vehicle.Radar.Walls.Count; j++)
				{
					if (this.Vehicle.Radar.Walls[j].BCollider.Raycast(ray, out hit, rayDirections[i].magnitude))
					{
						indexWallCloserToDirection.Add(j);

						// Counts every ray-wall hit pair, so a single wall struck by two feelers
						// also reaches the multi-hit branch.
						count++;

						// The smallest angle between velocity and hit normal over all feelers and
						// walls selects wallIndexCollided.
						angle = Vector3.Angle(this.Vehicle.Velocity,hit.normal);

						if (angle < minimumAngle)
						{
							minimumAngle = angle;
							wallIndexCollided = j;
						}
					}
				}
			}

			// More than 1 RayCast Hit --> Reflect off the surface
			if (count > 1)
			{
				// with corner detection
				for (int i = 0; i < rayDirections.Count; i++)
				{
					RaycastHit hit;
					Ray ray = new Ray(this.Vehicle.Pos(), rayDirections[i]);

					// Feelers are tried in order forward, +45, -45, and the first that hits the
					// chosen wall decides the force.
					if (this.Vehicle.Radar.Walls[wallIndexCollided].BCollider.Raycast(ray, out hit, rayDirections[i].magnitude))
					{
						distAlongRay = hit.distance;
						closestDistance = distAlongRay;
						closestPoint = hit.point;
						closestNormal = hit.normal;

						// Penetration is the distance from the hit point to the feeler tip: a 1.5
						// feeler hitting at 0.5 gives 1, so the force is 2 along the normal.
						desiredVelocity = closestNormal * (this.Vehicle.Pos() + rayDirections[i] - closestPoint).magnitude * 2f;

						Debug.DrawLine(this.Vehicle.Pos() + Vector3.up * 0.4f, this.Vehicle.Pos() + Vector3.up * 0.4f + desiredVelocity * this.Weight, Color.red);

						// break on the first detection found
						return desiredVelocity;
					}
				}
			}

			// closestPoint INITIAL
			closestPoint = Vector3.zero;
			// Reset before the pass that uses only the nearest hit.
			closestNormal = Vector3.zero;

			distAlongRay = 0.0f;
			closestDistance = float.MaxValue;
			wallIndexCollided = -1;

			for (int i = 0; i < rayDirections.Count; i++)
			{
				RaycastHit hit;
				Ray ray = new Ray(this.Vehicle.Pos(), rayDirections[i]);

				for (int j = 0; j < this.Vehicle.Radar.Walls.Count; j++)
				{
					if (this.Vehicle.Radar.Walls[j].BCollider.Raycast(ray, out hit, rayDirections[i].magnitude))
					{
						Debug.DrawLine(ray.origin, hit.point, Color.black);
						distAlongRay = hit.distance;
						// Within one feeler, keeps the nearest hit across all walls.
						if (distAlongRay < closestDistance)
						{
							closestDistance = distAlongRay;
							wallIndexCollided = j;
							closestPoint = hit.point;
							closestNormal = hit.normal;
						}
					}
				}

				// Checked after each feeler, so the first feeler with any hit returns and the
				// remaining feelers are not cast.
				if (wallIndexCollided >= 0)
				{
					// The penetration is not doubled here: a hit at 0.5 on a 1.5 feeler yields a
					// force of 1.
					desiredVelocity = closestNormal * (this.Vehicle.Pos() + rayDirections[i] - closestPoint).magnitude;

					Debug.DrawLine(this.Vehicle.Pos() + Vector3.up * 0.4f, this.Vehicle.Pos() + Vector3.up * 0.4f + desiredVelocity * this.Weight, Color.yellow);
					return desiredVelocity;
				}
			}

			return desiredVelocity;
		}

		private float SignedeBetween(Vector3 a, Vector3 b, Vector3 n)
		{
			// Returns only the sign of the turn from a to b about axis n; Mathf.Sign gives 1 for
			// zero as well as for positive values.
			return Mathf.Sign(Vector3.Dot(n, Vector3.Cross(a, b)));
		}
	}
}
