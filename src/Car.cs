/*
 * Drives a six-wheeled vehicle from the standard input axes each frame. The Vertical axis applies
 * motor torque, up to 200, to all six wheel colliders. The Horizontal axis steers only the front
 * pair, up to 1 × 20 = 20 degrees. Holding Space brakes the back pair with torque 20; brakes are
 * cleared every frame first, so they release as soon as Space is let go. All six wheel models spin
 * by the front-right wheel's rpm, and the front models also turn to match the steering.
 */
using UnityEngine;

public class Car : MonoBehaviour
{
	public WheelCollider WheelFR; 
	public WheelCollider WheelFL;
	public WheelCollider WheelBR;
	public WheelCollider WheelBL;
	public WheelCollider WheelCR; 
	public WheelCollider WheelCL;
    /// <summary>
    /// Shared spin angle in degrees, kept between 0 and 360.
    /// </summary>
    float frontWheelRotation;

    public Transform WheelModelFR;
	public Transform WheelModelFL;
	public Transform WheelModelBR;
	public Transform WheelModelBL;
	public Transform WheelModelCR;
	public Transform WheelModelCL;
	
	private float Speed = 200;
	private float Breaking = 20;
	private float Turning = 20;
	private float maxTorque = 1;
	private float maxSteerAngle = 10;
	
	// Use this for initialization
	void Start ()
	{
		
	}

	// Update is called once per frame
	void Update ()
    {
        float deltaTime = Time.deltaTime;
        WheelBR.motorTorque = Input.GetAxis("Vertical") * Speed;
		WheelBL.motorTorque = Input.GetAxis("Vertical") * Speed;
    
        WheelCR.motorTorque = Input.GetAxis("Vertical") * Speed;
        WheelCL.motorTorque = Input.GetAxis("Vertical") * Speed;

        WheelFR.motorTorque = Input.GetAxis("Vertical") * Speed;
        WheelFL.motorTorque = Input.GetAxis("Vertical") * Speed;

        WheelBL.brakeTorque = 0;
		WheelBR.brakeTorque = 0;
		
		// Steering angle is the Horizontal axis times 20, so full left or right gives ±20 degrees.
		WheelFL.steerAngle = maxTorque * Input.GetAxis("Horizontal") * Turning;
		WheelFR.steerAngle = maxTorque * Input.GetAxis("Horizontal") * Turning;
		
		if ( Input.GetKey (KeyCode.Space ))
		{
			Debug.Log("Breaking");
			WheelBR.brakeTorque = Breaking;
			WheelBL.brakeTorque = Breaking;
		}
		// rpm × 360 / 60 gives degrees per second; for example, 60 rpm over a 0.02 s frame adds
		// 7.2 degrees. Repeat wraps the result back into 0 to 360.
		frontWheelRotation = Mathf.Repeat(frontWheelRotation + deltaTime * WheelFR.rpm * 360.0f / 60.0f, 360f);
        WheelModelFR.localRotation = Quaternion.Euler(frontWheelRotation, maxTorque * Input.GetAxis("Horizontal") * Turning, 0f);
        WheelModelFL.localRotation = Quaternion.Euler(frontWheelRotation, maxTorque * Input.GetAxis("Horizontal") * Turning, 0f);
        // The back and middle models only spin and never turn with the steering.
        WheelModelBR.localRotation = Quaternion.Euler(frontWheelRotation, 0f, 0f);
        WheelModelBL.localRotation = Quaternion.Euler(frontWheelRotation, 0f, 0f);
        WheelModelCR.localRotation = Quaternion.Euler(frontWheelRotation, 0f, 0f);
        WheelModelCL.localRotation = Quaternion.Euler(frontWheelRotation, 0f, 0f);


    }
}
