/*
 * Moves a walking character by turning its current velocity toward the steering force instead of
 * adding to it. It then steps the position directly or with Rigidbody.MovePosition. The turn per
 * frame grows with the force's magnitude and the angle left to close, and AdjustOrientation faces
 * the velocity.
 */
using UnityEngine;
using TickedPriorityQueue;

namespace SimpleSteer
{
	/// <summary>
	/// Class for controlling a Biped
	/// </summary>
	public class Biped: Vehicle
	{
		/// <summary>
		/// Apply Steering Force using Rigidbody component
		/// </summary>
		/// <param name="time_elapsed">time since the last frame</param>
		protected override void ApplySteeringForce(float time_elapsed)
		{
			//Nếu lực đẩy <0 là đi lui lại
			Vector3 acceleration = SteeringForce;			//No tinh gia toc = F / m
			
			// The signed angle from velocity to force picks the turn direction: under 180 rotates
			// one way about world up, and anything else rotates the other way.
			float angle = SignedAngleBetween(m_vVelocity, acceleration, Vector3.up);
			// With zero force the velocity is left unchanged, so the biped keeps walking as
			// before.
			if (SteeringForce.magnitude > 0)
			{
				Vector3 IdealVelocity = acceleration;
				Vector3 CurVelocity = Vector3.zero;
				if (angle < 180)
				{
					// The turn step in degrees is 2 * |force| * angle * dt. For example, force 1,
					// 45 degrees and dt 0.02 give 1.8 degrees.
					CurVelocity = Quaternion.Euler(0,2 * acceleration.magnitude * Vector3.Angle(m_vVelocity, acceleration) * time_elapsed,0) * m_vVelocity;
				}
				else 
				{
					CurVelocity =Quaternion.Euler(0,-2 * acceleration.magnitude * Vector3.Angle(m_vVelocity, acceleration) * time_elapsed,0) * m_vVelocity;
				}
		
				// If the step would rotate past the force direction, the velocity snaps onto that
				// direction at the current Speed.
				if (Vector3.Angle(m_vVelocity, IdealVelocity) < Vector3.Angle(m_vVelocity, CurVelocity))
				{
					CurVelocity = IdealVelocity.normalized * Speed;
				}
				
				m_vVelocity = CurVelocity;
			}
			
			if (IsPlanar) m_vVelocity.y = 0;
			
			Debug.DrawLine(Pos() + Vector3.up*0.5f, Pos() + Vector3.up*0.5f + m_vVelocity, Color.green);
			
			if (Rigidbody == null || Rigidbody.isKinematic)
			{
				Transform.position += m_vVelocity * time_elapsed;
			}
			else
			{
				// With a dynamic Rigidbody the code still sets the position each step rather than
				// applying force.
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
			
			// Zero velocity leaves the facing unchanged.
			if (direction.magnitude > 0)
				transform.forward = direction;
		}
	}
}
