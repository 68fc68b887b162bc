/*
 * Moves a helicopter the same way as the boat. Force over mass is added to velocity, which is
 * capped at MaxSpeed and has its y set to zero when planar, then applied to the transform or
 * through Rigidbody.MovePosition. Facing follows the velocity and holds when the velocity is zero.
 */
using UnityEngine;
using TickedPriorityQueue;

namespace SimpleSteer
{
	/// <summary>
	/// Class for controlling an Helicopter Vehicle
	/// </summary>
	public class HelicopterVehicle: Vehicle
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
			// Clamping after the velocity update keeps the speed at or below MaxSpeed, however
			// large the force is.
			m_vVelocity = Vector3.ClampMagnitude(m_vVelocity, MaxSpeed);
			
			// With IsPlanar true, the default, steering cannot change the helicopter's altitude.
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
			if (m_vVelocity != Vector3.zero)
			{
				Vector3 direction = m_vVelocity.normalized;
				if (IsPlanar) direction.y = 0;
				
				// Slerp clamps time_elapsed/TurnTime above 1, so a long frame completes the turn.
				if (TurnTime > 0)
					direction = Vector3.Slerp(transform.forward, direction, time_elapsed/TurnTime);
				
				if (direction.magnitude > 0)
					transform.forward = direction;
			}
		}
	}
}
