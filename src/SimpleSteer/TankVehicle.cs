/*
 * Drives a wheeled tank from the steering force. It ramps motor torque on every wheel toward 100
 * and nudges the first wheel on each side toward the desired direction, within plus or minus 30
 * degrees. Orientation comes from the wheel physics, so AdjustOrientation does nothing, and speed
 * is capped by rescaling the Rigidbody velocity.
 */
using UnityEngine;

namespace SimpleSteer
{
	public class TankVehicle : Vehicle
	{
		public float Torque = 200f;

		public WheelCollider[] WheelL;
		public WheelCollider[] WheelR;


		protected override void ApplySteeringForce(float time_elapsed)
		{
			// Copies the raw force before normalising, so the angles use the unscaled direction
			// while SteeringForce itself is reset to length 4.
			Vector3 desiredVelocity = this.SteeringForce;

			SteeringForce = SteeringForce.normalized * 4f;

			float angle = Vector3.Angle(desiredVelocity, Transform.forward);
			// Result lies in 0 to 360: a direction 10 degrees off forward reads as 10 or 350,
			// depending on the side.
			float SignedAngle = SignedAngleBetween(desiredVelocity, Transform.forward, Vector3.up);

			for (int i = 0; i < WheelL.Length; i++)
			{
				// Torque grows by 50 per second, reaching the cap of 100 two seconds after
				// starting from zero.
				WheelL[i].motorTorque += 50f * Time.deltaTime;

				if (WheelL[i].motorTorque > 100)
				{
					WheelL[i].motorTorque = 100;
				}
			}

			for (int i = 0; i < WheelR.Length; i++)
			{
				WheelR[i].motorTorque += 50f * Time.deltaTime;

				if (WheelR[i].motorTorque > 100)
				{
					WheelR[i].motorTorque = 100;
				}
			}

			// Needs at least one wheel in each array. Below 90 the desired direction is ahead, so
			// the signed angle lies near 0 or near 360 and a value above 90 marks the side;
			// behind, 180 splits the sides instead.
			if (angle < 90)
			{
				if (SignedAngle > 90.0f)
				{
					// Steer angle moves 7 degrees per second, so a full sweep from -30 to 30 takes
					// about 8.6 seconds.
					WheelL[0].steerAngle += 7 * Time.deltaTime;

					if (WheelL[0].steerAngle > 30)
					{
						WheelL[0].steerAngle = 30;
					}

					WheelR[0].steerAngle += 7 * Time.deltaTime;

					if (WheelR[0].steerAngle > 30)
					{
						WheelR[0].steerAngle = 30;
					}
				}
				else
				{
					WheelL[0].steerAngle -= 7 * Time.deltaTime;

					if (WheelL[0].steerAngle < -30)
					{
						WheelL[0].steerAngle = -30;
					}

					WheelR[0].steerAngle -= 7 * Time.deltaTime;

					if (WheelR[0].steerAngle < -30)
					{
						WheelR[0].steerAngle = -30;
					}
				}
			}
			else
			{
				if (SignedAngle > 180)
				{
					WheelL[0].steerAngle += 7 * Time.deltaTime;

					if (WheelL[0].steerAngle > 30)
					{
						WheelL[0].steerAngle = 30;
					}

					WheelR[0].steerAngle += 7 * Time.deltaTime;

					if (WheelR[0].steerAngle > 30)
					{
						WheelR[0].steerAngle = 30;
					}
				}
				else
				{
					WheelL[0].steerAngle -= 7 * Time.deltaTime;

					if (WheelL[0].steerAngle < -30)
					{
						WheelL[0].steerAngle = -30;
					}

					WheelR[0].steerAngle -= 7 * Time.deltaTime;

					if (WheelR[0].steerAngle < -30)
					{
						WheelR[0].steerAngle = -30;
					}
				}

			}

			// Runs each frame; with MaxSpeed 5, a velocity of length 6 is scaled back to 5 in the
			// same direction.
			if (Rigidbody.velocity.magnitude > MaxSpeed)
			{
				Rigidbody.velocity = Rigidbody.velocity.normalized * MaxSpeed;
			}
		}

		protected override void AdjustOrientation(float time_elapsed)
		{
		}
	}
}
