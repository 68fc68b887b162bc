/*
 * Wanders by keeping a target on a circle of radius m_dWanderRadius centred m_dWanderDistance
 * ahead in local space. It nudges that target by plus or minus m_dWanderJitter on x and z about
 * once a second, and returns the offset from the vehicle to the target in world space.
 */
using UnityEngine;

namespace SimpleSteer
{
	public class SteerWander : SteeringBehaviors
	{
		public float m_dWanderRadius = 3.0f;
		public float m_dWanderDistance = 5.0f;
		public float m_dWanderJitter = 3.0f;

		public float LastTickTime { get; private set; }

		public Vector3 m_vWanderTarget = Vector3.zero;
		public Vector3 targetWorld = Vector3.zero;

		private void Start()
		{
			// Starting above 1 makes the first CalculateForce call apply a jitter at once.
			LastTickTime = 10f;
		}

		protected override Vector3 CalculateForce()
		{
			if(LastTickTime < 1f)
			{
				LastTickTime += Time.deltaTime;
			}
			else
			{
				m_vWanderTarget += new Vector3(RandomClamped() * m_dWanderJitter, 0f, RandomClamped() * m_dWanderJitter);
				LastTickTime = 0f;
			}

			// Normalising and then scaling pins the target back onto the circle after each jitter.
			m_vWanderTarget.Normalize();

			m_vWanderTarget *= m_dWanderRadius;

			Vector3 targetLocal = m_vWanderTarget + new Vector3(0, 0, m_dWanderDistance);

			targetWorld = transform.TransformPoint(targetLocal);

			return targetWorld - this.Vehicle.Pos();
		}

		private float RandomClamped()
		{
			// With integer bounds the maximum is excluded, so i is 0 or 1 and the result is
			// exactly -1 or 1.
			int i = UnityEngine.Random.Range(0, 2);

			if (i == 0)
			{
				return -1;
			}

			return 1;
		}

		private void OnDrawGizmos()
		{

		}
	}
}
