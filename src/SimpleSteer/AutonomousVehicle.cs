/*
 * Steers a vehicle that turns by torque. The steering force updates the stored velocity, but with
 * a non-kinematic Rigidbody the body is only twisted about world up toward the force, and physics
 * moves it. Without a Rigidbody, or when it is kinematic, the code moves the transform directly
 * and faces the steering force.
 */
using UnityEngine;
using TickedPriorityQueue;

namespace SimpleSteer
{
	/// <summary>
	/// Class for controlling a Autonomous Vehicle
	/// </summary>
	public class AutonomousVehicle: Vehicle
	{
		/// <summary>
		/// Apply Steering Force using Rigidbody component
		/// </summary>
		/// <param name="time_elapsed">time since the last frame</param>
		protected override void ApplySteeringForce(float time_elapsed)
		{
			//Nếu lực đẩy <0 là đi lui lại
			Vector3 acceleration = SteeringForce;			//No tinh gia toc = F / m
			// m_dMass starts at 1, so the acceleration normally equals the steering force.
			Vector3 calcul = acceleration / m_dMass;
			m_vVelocity += calcul * time_elapsed;

			
			// angle picks the torque direction and angle2 sets its size.
			float angle = SignedAngleBetween(Transform.forward, acceleration, Vector3.up);
			float angle2 = Vector3.Angle(Transform.forward, acceleration);
			
			
			if (Rigidbody == null || Rigidbody.isKinematic)
			{
				m_vVelocity = Vector3.ClampMagnitude(m_vVelocity, MaxSpeed);
				Transform.position += m_vVelocity * time_elapsed;
			}
			else
			{
				//Rotation
				if (angle2 > 1)
				{
					// Torque scales with the unsigned angle, so 90 degrees off gives 100000*90/180
					// = 50000. Under 1 degree, no torque is applied.
					if (angle < 180)
						Rigidbody.AddTorque(Vector3.up * 100000 * angle2/180);  
					else Rigidbody.AddTorque(-Vector3.up * 100000 * angle2/180); 
				}
			}
		}
		
		/// <summary>
		/// Adjust orientation of Vehicle
		/// </summary>
		/// <param name="time_elapsed">time since the last frame</param>
		protected override void AdjustOrientation(float time_elapsed)
		{
			if (Rigidbody == null || Rigidbody.isKinematic)
			{
				Vector3 direction = SteeringForce;
				if (IsPlanar) direction.y = 0;
				if (TurnTime > 0)
					direction = Vector3.Slerp(transform.forward, direction, time_elapsed/TurnTime);
				
				if (direction.magnitude > 0)
					transform.forward = direction;
			}
		}
	}
}
