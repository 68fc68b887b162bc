/*
 * Flies a jet by rotating its velocity toward the steering force about world up, at half the
 * biped's rate, rather than adding force to velocity. The turn keeps the current speed unless it
 * would rotate past the force direction, in which case the velocity snaps onto that direction at
 * Speed. Position then steps directly or through Rigidbody.MovePosition, and AdjustOrientation
 * faces the velocity.
 */
using UnityEngine;
using TickedPriorityQueue;

namespace SimpleSteer
{
	/// <summary>
	/// Class for controlling a Jet
	/// </summary>
	public class Jet: Vehicle
	{
		/// <summary>
		/// Apply Steering Force using Rigidbody component
		/// </summary>
		/// <param name="time_elapsed">time since the last frame</param>
		protected override void ApplySteeringForce(float time_elapsed)
		{
			//Nếu lực đẩy <0 là đi lui lại
			Vector3 acceleration = SteeringForce;			//No tinh gia toc = F / m
			
			// The rotation is only about world up, so a turn never tilts the velocity up or down.
			float angle = SignedAngleBetween(m_vVelocity, acceleration, Vector3.up);
			if (SteeringForce.magnitude > 0)
			{
				Vector3 IdealVelocity = acceleration;
				Vector3 CurVelocity = Vector3.zero;
				if (angle < 180)
				{
					// The turn step is |force| * angle * dt degrees. For example, force 2, 30
					// degrees and dt 0.02 give 1.2 degrees.
					CurVelocity = Quaternion.Euler(0,1 * acceleration.magnitude * Vector3.Angle(m_vVelocity, acceleration) * time_elapsed,0) * m_vVelocity;
				}
				else 
				{
					CurVelocity =Quaternion.Euler(0,-1 * acceleration.magnitude * Vector3.Angle(m_vVelocity, acceleration) * time_elapsed,0) * m_vVelocity;
				}
		
				// Once one step would rotate past the force, the velocity is replaced by the force
				// direction scaled to Speed.
				if (Vector3.Angle(m_vVelocity, IdealVelocity) < Vector3.Angle(m_vVelocity, CurVelocity))
				{
					CurVelocity = IdealVelocity.normalized * Speed;
				}
				
				m_vVelocity = CurVelocity;
			}
			
			// Planar jets also lose any vertical velocity here, including vertical velocity set
			// from outside.
			if (IsPlanar) m_vVelocity.y = 0;
			
			Debug.DrawLine(Pos() + Vector3.up*0.5f, Pos() + Vector3.up*0.5f + m_vVelocity, Color.green);
			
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
			Vector3 direction = m_vVelocity;
			if (IsPlanar) direction.y = 0;
			if (TurnTime > 0)
				direction = Vector3.Slerp(transform.forward, direction, time_elapsed/TurnTime);
			
			if (direction.magnitude > 0)
				transform.forward = direction;
		}
	}
}
