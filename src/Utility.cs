/*
 * Provides static helpers: a pointer position that reads the first touch on mobile and the mouse
 * elsewhere, and a signed angle between two vectors mapped into 0..360.
 */
using UnityEngine;

public class Utility : MonoBehaviour 
{
	public static Vector3 GetMousePosition()
	{
		switch (Application.platform)
		{
		case RuntimePlatform.IPhonePlayer:
		case RuntimePlatform.Android:
			// On mobile with no touch, the method returns (-1,-1,0) instead of a screen position.
			if (Input.touchCount > 0)
			{
				Vector3 mousePosition = new Vector3();
				mousePosition.x = Input.GetTouch(0).position.x;
				mousePosition.y = Input.GetTouch(0).position.y;
				mousePosition.z = 0;
				return mousePosition;
			}
			else return new Vector3(-1, -1, 0);
		default:
			return Input.mousePosition;
		}
	}
	
	//Xac dinh goc quay tu a sang b tren mat phang co huong phap tuyen n (dau duong la chieu kim dong ho tu goc co chieu no huong toi nguoi xem (tu tren)
    public static float SignedAngleBetween(Vector3 a, Vector3 b, Vector3 n) 
    { 
 		
        float angle = Vector3.Angle(a, b); 
        float sign = Mathf.Sign( Vector3.Dot(n,Vector3.Cross(a,b)) );
        float signed_angle = angle * sign;
       	// For example, a 30 degree angle with a negative sign gives -30, then (330) % 360 = 330. A
       	// positive 30 stays 30. Parallel vectors get sign 1.
       	float final_mod = (signed_angle + 360) % 360;
        return final_mod;
    } 
	
}
