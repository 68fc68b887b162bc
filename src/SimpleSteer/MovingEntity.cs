/*
 * Holds the motion state that steering entities share: velocity, maximum speed, mass, maximum
 * force, turn rate, turn time and the planar flag, with properties around them. It does no
 * movement itself. Vehicle subclasses read and write these fields each step.
 */
using UnityEngine;

namespace SimpleSteer
{
	/// <summary>
	/// This is a really basic moving class. This is the ancestor of all Moving Entities.
	/// </summary>
	public class MovingEntity : BaseGameEntity
	{
		#region Variable Declarations

		protected Vector3 m_vVelocity;
		//m_dMaxSpeed, Max speed in m/s
		[SerializeField]
		protected float m_dMaxSpeed = 4.5f;
		/// <summary>
		/// Mass is not serialized, so it stays 1 unless code changes it, and acceleration then
		/// equals the steering force.
		/// </summary>
		protected float m_dMass = 1f;
		/*!
		The maximum force this entity can produce to power itself
		(think rockets and thrust)
		*/
	[SerializeField]
		protected float m_dMaxForce = 1f;
		/*!
		The maximum rate at which this entity can rotate
		*/
		protected float m_dMaxTurnRate = 1f;
		//value of el angle with who is going this entity
		public float _turnTime = 0f;
		/// <summary>
		/// _isPlanar defaults to true, so subclasses flatten velocity and facing to the horizontal.
		/// _turnTime at 0 makes turns instant.
		/// </summary>
		public bool _isPlanar = true;
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the Maximum speed of the vehicle.
		/// </summary>
		/// <value>The Max speed.</value>
		public float MaxSpeed
		{
			// TankAttackController sets this to 0 to stop a tank and to 3 to start it moving
			// again.
			get{ return m_dMaxSpeed;}
			set{ m_dMaxSpeed = value;}
		}
		/// <summary>
		/// Gets or sets the Maximum force of the vehicle.
		/// </summary>
		/// <value>The Max force.</value>
		public float MaxForce
		{
			get{ return m_dMaxForce;}
			set{ m_dMaxForce = value;}
		}

		public Vector3 Velocity
		{
			get{ return m_vVelocity;}
			set{ m_vVelocity = value;}
		}
		#endregion
		
		public bool IsPlanar
		{
			set { _isPlanar = value; }
			get { return _isPlanar; }
		}
		
		public float TurnTime
		{
			set {_turnTime = value;}
			get {return _turnTime;}
		}	
	}
}
