/*
 * Turns the main camera in place from drag input. Yaw xDeg and pitch yDeg build up from touch
 * movement on Android and iPhone, or from mouse movement while the left button is held elsewhere.
 * Pitch is clamped, and each LateUpdate the camera rotation lerps toward Euler(yDeg, xDeg, 0). The
 * lerp factor is a fixed fraction per frame, not scaled by time, so how fast the camera catches up
 * depends on frame rate.
 */
using UnityEngine;
public class CameraController : MonoBehaviour
{
    public Transform MainCamera;
    /// <summary>
    /// Degrees per unit of input; touch also scales by deltaTime, mouse by a fixed 0.02.
    /// </summary>
    public float xSpeed = 60.0f;
    public float ySpeed = 60.0f;
    /// <summary>
    /// Pitch limits in degrees; ClampAngle keeps yDeg within them.
    /// </summary>
    public int yMinLimit = -80;
    public int yMaxLimit = 80;
    /// <summary>
    /// Sets the per-frame lerp fraction: 0.02 × 5 = 0.1 while dragging, doubled to 0.2 when
    /// released.
    /// </summary>
    public float zoomDampening = 5f;
    private float xDeg;
    private float yDeg;

    private Quaternion rotation;
    private Quaternion currentRotation;
    private Quaternion desiredRotation;

    // Use this for initialization
    public void Init()
    {
        rotation = MainCamera.transform.rotation;
        currentRotation = MainCamera.transform.rotation;
        desiredRotation = MainCamera.transform.rotation;

        // Vector3.Angle is unsigned, so these starting angles fall in 0 to 180 and do not record
        // which way the camera was turned.
        xDeg = Vector3.Angle(Vector3.right, MainCamera.transform.right);
        yDeg = Vector3.Angle(Vector3.up, MainCamera.transform.up);

    }
    
    void Start()
    {
        Init();
    }
    
    /*
     * Camera logic on LateUpdate to only update after all character movement logic has been handled. 
     */
    void LateUpdate()
    {
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
            case RuntimePlatform.IPhonePlayer:
                //	ตรวจสอบนิ้ว Get finger touch
                if (Input.touchCount > 0
                    && InputController.FingerForCamera > -1)
                {
                    // Reads only the finger InputController assigned to the camera, so other
                    // touches can work other controls.
                    Touch touch = System.Array.Find(Input.touches, f => f.fingerId == InputController.FingerForCamera);
                    if( touch.phase == TouchPhase.Moved ){
					    // Example: a 10-pixel move at 0.016 s per frame with speed 60 turns about
					    // 9.6 degrees.
					    xDeg += touch.deltaPosition.x * Time.deltaTime * xSpeed;
					    yDeg -= touch.deltaPosition.y * Time.deltaTime * ySpeed;
					    ////////OrbitAngle
					
					    //Clamp the vertical axis for the orbit
					    yDeg = ClampAngle(yDeg, yMinLimit, yMaxLimit);
					    // set camera rotation 
					    desiredRotation = Quaternion.Euler(yDeg, xDeg, 0);
					    currentRotation = MainCamera.transform.rotation;
					
					    rotation = Quaternion.Lerp(currentRotation, desiredRotation, 0.02f * zoomDampening);
					    MainCamera.transform.rotation = rotation;
				    }
                }else{
                    // set camera rotation 

                    yDeg = ClampAngle(yDeg, yMinLimit, yMaxLimit);
                    // With no drag, the camera keeps settling toward the last desired angle at
                    // twice the rate.
                    desiredRotation = Quaternion.Euler(yDeg, xDeg, 0);
                    currentRotation = MainCamera.transform.rotation;

                    rotation = Quaternion.Lerp(currentRotation, desiredRotation, 0.02f * zoomDampening * 2);
                    MainCamera.transform.rotation = rotation;
                }
                break;
            default:
			    //	ตรวจสอบ ปุ่มเมาส์ Get mouse click
			    if (Input.GetMouseButton(0))
			    {
				    // Example: a mouse axis value of 1 turns 60 × 0.02 = 1.2 degrees.
				    xDeg += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
				    yDeg -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
				    ////////OrbitAngle
				
				    //Clamp the vertical axis for the orbit
				    yDeg = ClampAngle(yDeg, yMinLimit, yMaxLimit);
				    // set camera rotation 
				    desiredRotation = Quaternion.Euler(yDeg, xDeg, 0);
				    currentRotation = MainCamera.transform.rotation;
				
				    rotation = Quaternion.Lerp(currentRotation, desiredRotation, 0.02f * zoomDampening);
				    MainCamera.transform.rotation = rotation;
			    }else{
				    // set camera rotation 
				
				    yDeg = ClampAngle(yDeg, yMinLimit, yMaxLimit);
				    desiredRotation = Quaternion.Euler(yDeg, xDeg, 0);
				    currentRotation = MainCamera.transform.rotation;
				
				    rotation = Quaternion.Lerp(currentRotation, desiredRotation, 0.02f * zoomDampening * 2);
				    MainCamera.transform.rotation = rotation;
			    }
                break;
        }
		
    }

    private static float ClampAngle(float angle, float min, float max)
    {
        // Wraps at most one full turn before clamping; for example, 85 clamps to 80 with the
        // default limits.
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }
}
