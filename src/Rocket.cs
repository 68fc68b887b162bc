/*
 * Fires one ammo along the camera's aim. A 300-unit ray from the camera sets the direction toward
 * the hit point, and a Soldier or Vehicle hit is passed to the ammo through "addTarget", which the
 * ammo may ignore. FireContinuous does nothing, so this weapon fires only single shots.
 */
using UnityEngine;


public class Rocket : Weapon {
        
    public override void Fire() {
        RaycastHit rcHit;
        Transform newAmmo = Instantiate(prefabAmmo, transform.position, Quaternion.identity) as Transform;
        newAmmo.tag = "Ammo";
        
        // Ban theo huong tam ngam
        if(Physics.Raycast(myCamera.position, myCamera.forward, out rcHit, 300f)) {
            // The direction is measured from the camera rather than from the spawn point, so the
            // ammo travels parallel to that line.
            newAmmo.forward = (rcHit.point - myCamera.position).normalized;
            
            if(rcHit.transform.gameObject.tag == "Soldier"|| rcHit.transform.gameObject.tag == "Vehicle") {
                newAmmo.SendMessage("addTarget", rcHit.transform, SendMessageOptions.DontRequireReceiver);
            }
        }
        else {
            newAmmo.forward = myCamera.forward;
        }
    }
    
    public override void FireContinuous () {
        return;
    }
}
