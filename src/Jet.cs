/*
 * Gives Vehicle a death sequence: it spawns the destroy effect at the jet's position, then removes
 * the effect and the jet after their delays.
 */
using UnityEngine;

public class Jet : Vehicle
{
    #region implemented abstract members of Vehicle
    public override void Attack()
    {
    }

    public override void Die ()
    {
        Transform t = Instantiate (DestroyEffect, this.transform.position, Quaternion.identity) as Transform;
        Destroy (t.gameObject, TimeDestroyEffect);
        Destroy (this.gameObject, TimeDelayDestroy);
    }

    public override void Defense (Vector3 pos)
    {

    }
    #endregion
}
