/*
 * Moves a boat by adding the steering force to velocity (a = F/m), capping the velocity at
 * MaxSpeed and flattening it when planar. It then steps the transform or Rigidbody by velocity *
 * dt and turns toward the velocity, smoothed over TurnTime.
 */
using UnityEngine;
using TickedPriorityQueue;

namespace SimpleSteer
{
	/// <summary>
	/// Class for controlling an Boat Vehicle
	/// </summary>
	public class BoatVehicle: Vehicle
	{
		/// <summary>
		/// Apply Steering Force using Rigidbody component
		/// </summary>
		/// <param name="time_elapsed">time since the last frame</param>
		protected override void ApplySteeringForce(float time_elapsed)
		{
			//Nếu lực đẩy <0 là đi lui lại
			Vector3 acceleration = SteeringForce;			//No tinh gia toc = F / m
			Vector3 calcul = acceleration / m_dMass;
			m_vVelocity += calcul * time_elapsed;
			// For example, force 2, mass 1 and dt 0.5 add 1 to the velocity. With MaxSpeed 4.5, a
			// speed of 5 is cut to 4.5.
			m_vVelocity = Vector3.ClampMagnitude(m_vVelocity, MaxSpeed);
			
			if (IsPlanar) m_vVelocity.y = 0;
			
			if (Rigidbody == null || Rigidbody.isKinematic)
			{
				Transform.position += m_vVelocity * time_elapsed;
			}
			else
			{
				Rigidbody.MovePosition(Rigidbody.position + m_vVelocity * time_elapsed);
			}
		}
		
		/// <summary>
		/// Adjust orientation of Vehicle
		/// </summary>
		/// <param name="time_elapsed">time since the last frame</param>
		protected override void AdjustOrientation(float time_elapsed)
		{
			// When stopped, the boat keeps its last heading.
			if (m_vVelocity != Vector3.zero)
			{
				Vector3 direction = m_vVelocity.normalized;
				if (IsPlanar) direction.y = 0;
				
				// The turn Slerps by dt/TurnTime, and a TurnTime of 0 snaps straight to the
				// direction.
				if (TurnTime > 0)
					direction = Vector3.Slerp(transform.forward, direction, time_elapsed/TurnTime);
				
				if (direction.magnitude > 0)
					transform.forward = direction;
			}
		}
	}
}
