/*
 * Base for moving agents that compute steering on a timed queue and apply it every frame. Enabling
 * registers OnUpdateSteering on a named shared ticked queue. Each tick sums the weighted force of
 * every enabled SteeringBehaviors on the GameObject, flattens it when planar, clamps it to
 * m_dMaxForce and stores it in SteeringForce. Update hands that stored force to the subclass's
 * ApplySteeringForce and AdjustOrientation, so a frame may reuse a force computed several frames
 * earlier.
 */
using System.Collections.Generic;
using TickedPriorityQueue;
using UnityEngine;

namespace SimpleSteer
{
	/// <summary>
	/// For the 2.5D video game
	/// </summary>
	public abstract class Vehicle : MovingEntity
	{
		private TickedObject _tickedObject;

		[SerializeField]
		private string _queueName = "Steering";
		[SerializeField]
		private float _tickLength = 0.1f;
		[SerializeField]
		private int _maxQueueProcessedPerUpdate = 20;
		private UnityTickedQueue _steeringQueue;

		private float _speed;

		/// <summary>
		/// Captured once in Awake, so behaviours added later are not summed.
		/// </summary>
		private SteeringBehaviors[] Steerings;
		protected abstract void ApplySteeringForce(float time_elapsed);
		protected abstract void AdjustOrientation(float time_elapsed);

		private Vector3 _steeringForce = Vector3.zero;

		public Vector3 SteeringForce
		{
			get { return _steeringForce; }
			set { _steeringForce = value; }
		}

		public GameObject GameObject { get; private set; }

		public Rigidbody Rigidbody { get; private set; }

		public string QueueName
		{
			get { return _queueName; }
			set { _queueName = value; }
		}

		public UnityTickedQueue SteeringQueue
		{
			get { return _steeringQueue; }
		}

		public TickedObject TickedObject { get; private set; }

		public float Speed
		{
			// Setting keeps the direction and changes the length; a zero velocity normalises to
			// zero and stays zero.
			get { return m_vVelocity.magnitude; }
			set
			{
				m_vVelocity = m_vVelocity.normalized * value;
				_speed = value;
			}
		}

		public Radar Radar { get; private set; }

		protected override void Awake()
		{
			base.Awake();
			GameObject = gameObject;
			Rigidbody = GetComponent<Rigidbody>();
			// GetComponents returns derived types too, so every SteeringBehaviors subclass on the
			// GameObject is included.
			Steerings = GetComponents<SteeringBehaviors>();
			Radar = GetComponent<Radar>();
		}

		private void Start()
		{
			// Starts moving along the current facing at full speed.
			m_vVelocity = Transform.forward * m_dMaxSpeed;
		}

		protected virtual void OnEnable()
		{
			// A new TickedObject on each enable; OnDisable removes the one created here.
			this.TickedObject = new TickedObject(OnUpdateSteering) { TickLength = _tickLength };
			_steeringQueue = UnityTickedQueue.GetInstance(this.QueueName);
			_steeringQueue.Add(TickedObject);
			_steeringQueue.MaxProcessedPerUpdate = _maxQueueProcessedPerUpdate;
		}

		protected virtual void OnDisable()
		{
			if (this._steeringQueue != null)
			{
				this._steeringQueue.Remove(TickedObject);
			}
		}

		protected void OnUpdateSteering(object obj)
		{
			CalculateForces();
		}

		private void Update()
		{
			ApplySteeringForce(Time.deltaTime);
			AdjustOrientation(Time.deltaTime);
		}

		/// <summary>
		/// Calculates the forces.
		/// </summary>
		private void CalculateForces()
		{
			Vector3 desiredDirection = Vector3.zero;

			for (int i = 0; i < Steerings.Length; i++)
			{
				SteeringBehaviors behavior = Steerings[i];

				if (behavior.enabled)
				{
					// WeighedForce reruns CalculateForce, so each enabled behaviour is computed
					// once per tick here.
					desiredDirection += behavior.WeighedForce;
				}
			}

			if (IsPlanar)
			{
				desiredDirection.y = 0;
			}

			// A summed force of (6,0,8) with a max force of 5 becomes (3,0,4).
			desiredDirection = Vector3.ClampMagnitude(desiredDirection, m_dMaxForce);

			Debug.DrawLine(Pos() + Vector3.up * 0.6f, Pos() + Vector3.up * 0.6f + desiredDirection, Color.red);

			this.SteeringForce = desiredDirection;
		}

		protected float SignedAngleBetween(Vector3 a, Vector3 b, Vector3 n)
		{
			// angle in [0,180]
			float angle = Vector3.Angle(a, b);
			// A zero cross product, for parallel vectors, counts as positive here; the modulo then
			// maps -30 to 330 and leaves 45 as 45.
			float sign = Mathf.Sign(Vector3.Dot(n, Vector3.Cross(a, b)));

			// angle in [-179,180]
			float signed_angle = angle * sign;

			// angle in [0,360]
			float angle360 = (signed_angle + 360) % 360;

			return angle360;
		}
	}
}
