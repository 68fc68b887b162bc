using UnityEngine;

namespace SimpleSteer
{
	public class SteerObstacleAvoidance : SteeringBehaviors
	{
		public float AvoidanceRange = 0.5f;
		public float AvoidanceOffset = 0.5f;

		protected override Vector3 CalculateForce()
		{
			Vector3 desiredVelocity = Vector3.zero;
			if (this.Vehicle.Radar == null
				|| this.Vehicle.Radar.Obstacles == null
				|| this.Vehicle.Radar.Obstacles.Count == 0)
			{
				return desiredVelocity;
			}

			// NOTE: But there will still be a problem when the vehicle is heading towards a corner. But it's just tweaking.
			float boxLength = this.Vehicle.Radar.DetectionRadius + (this.Vehicle.Speed / this.Vehicle.MaxSpeed) * this.Vehicle.Radar.DetectionRadius;

			BaseGameEntity closestObject = null;

			float distanceToClosestObject = float.MaxValue;

			Vector3 obstacleLocal = Vector3.zero;

			foreach (var obstacle in this.Vehicle.Radar.Obstacles)
			{
				if (obstacle == null)
				{
					continue;
				}

				// Vector shortcut
				// IMPORTANT: This essentially transform `obstacle.Pos()` from world space to local space of `this.Vehicle.Transform`
				Vector3 obstacleVector = this.Vehicle.Transform.InverseTransformPoint(obstacle.Pos());

				// Just the maximum distance, in which two bouding sphere touch each other
				float boundingSphereRadiusSum = obstacle.BRadius + this.Vehicle.BRadius;
				// NIGH TOUCH distance check
				// This IF statement is to ensure we check only the obstacle in front of us
				// And this step is to AVOID problems caused by the overlapping bounding sphere
				if (obstacleVector.magnitude - boundingSphereRadiusSum <= AvoidanceRange
					&& obstacleVector.z >= 0f
					&& Mathf.Abs(obstacleVector.x) < boundingSphereRadiusSum)
				{
					float localPosX = obstacleVector.x;
					float localPosZ = obstacleVector.z;

					// Implicit function circle
					// Or... the equation of any circle on a 2D xy-plane
					float sqrtPart = Mathf.Sqrt(boundingSphereRadiusSum * boundingSphereRadiusSum - localPosX * localPosX);
					float dist = localPosZ - sqrtPart;

					if (dist <= 0f)
					{
						dist = localPosZ + sqrtPart;
					}

					// Simply because the closer one we can't realize now, is where we should aim for
					// in the next correction phase
					if (dist < distanceToClosestObject)
					{
						distanceToClosestObject = dist;
						closestObject = obstacle;
						obstacleLocal = obstacleVector;
					}
				}
			}

			if (closestObject)
			{
				// Bigger avoid when we are in front of it rather than side way of it
				float multiplier = 1.0f + (boxLength - obstacleLocal.z) / boxLength;

				// Amount of steering when relatively on the left or right of the agent
				if (obstacleLocal.x > 0)
				{
					desiredVelocity.x = -(closestObject.BRadius - Mathf.Abs(obstacleLocal.x)) * multiplier;
				}
				else
				{
					desiredVelocity.x = (closestObject.BRadius - Mathf.Abs(obstacleLocal.x)) * multiplier;
				}

				// Braking when relatively in front -> braking amount = bounding sphere - distance to obstacle
				desiredVelocity.z = (closestObject.BRadius - obstacleLocal.z) * 0.2f;

				Debug.DrawLine(this.Vehicle.Pos() + Vector3.up * 0.1f, this.Vehicle.Transform.TransformPoint(desiredVelocity) + Vector3.up * 0.1f, Color.yellow);

				// Convert back to world space
				desiredVelocity = (this.Vehicle.Transform.TransformPoint(desiredVelocity) - this.Vehicle.Pos());

				Debug.DrawLine(this.Vehicle.Pos() + Vector3.up * 0.9f, this.Vehicle.Pos() + Vector3.up * 0.9f + desiredVelocity, Color.green);

				return desiredVelocity;
			}

			return desiredVelocity;
		}
	}
}
