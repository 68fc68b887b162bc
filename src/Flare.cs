/*
 * Flare that gains drag once it starts falling and is removed when it touches land or water.
 */
using UnityEngine;

public class Flare : MonoBehaviour
{
    bool isSlow;

    void Update()
    {
        // An angle above 90 degrees from up means the velocity has turned downward. isSlow makes
        // the drag change happen only once.
        if (!isSlow && Vector3.Angle(rigidbody.velocity, Vector3.up) > 90)
        {
            isSlow = true;
            rigidbody.drag = 2;
        }
    }

	void OnTriggerEnter(Collider orther)
	{
		if (orther.gameObject.tag == "Land") {
			Destroy (this.gameObject);
		} else if (orther.gameObject.tag == "Water") {
			Destroy (this.gameObject);
		}
	}

}
