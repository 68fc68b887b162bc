/*
 * Base for steering behaviours that sit on the same GameObject as a Vehicle. Each subclass
 * supplies CalculateForce, and the Vehicle reads WeighedForce, which recomputes the force and
 * scales it by Weight.
 */
using UnityEngine;

namespace SimpleSteer
{
	public abstract class SteeringBehaviors : MonoBehaviour
	{
		private const float DecelerationTweaker = 0.3f;

		public Vehicle m_pVehicle;

		[SerializeField]
		private float _weight = 1f;

		public Vector3 _force = Vector3.zero;

		protected abstract Vector3 CalculateForce();

		protected virtual void Awake()
		{
			m_pVehicle = this.GetComponent<Vehicle>();
		}

		/* PROPERTIES */
		public Vehicle Vehicle
		{
			get { return m_pVehicle; }
		}

		public float Weight
		{
			get { return _weight; }
			set { _weight = value; }
		}

		public Vector3 Force
		{
			get
			{
				// Every read recalculates and stores the result in _force, so reading Force twice
				// runs the behaviour twice.
				_force = this.CalculateForce();
				return _force;
			}
		}

		public Vector3 WeighedForce
		{
			get { return this.Force * _weight; }
		}

		/* UNITY LIFECYCLES */
		protected virtual void OnEnable()
		{
			this.enabled = true;
		}

		protected virtual void OnDisable()
		{
			this.enabled = false;
		}
	}
}
