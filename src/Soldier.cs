/*
 * Enemy subclass whose Die awards 5 points, spawns a destroy effect, strips the tag, layer,
 * steering, attack and controller, throws the body with an explosion force, removes it from
 * GameController and destroys it after 0.5 s. Update calls Die when the soldier has fallen below y
 * -20. Attack and Defense do nothing.
 */
using UnityEngine;

public class Soldier : Enemy {
    
    public override void Attack () {
           
    }
    
    public override void Die () {
        InputController.Score += 5;
        CalculateHP(1);
        status = - 1;
        // Gan hieu ung No
        Transform newDestroyEffect = Instantiate(DestroyEffect, transform.position, Quaternion.identity) as Transform;
        Destroy(newDestroyEffect.gameObject, TimeDestroyEffect);
        
        // Gan hieu ung Player Die
        
        Transform player = transform.GetComponent<SoldierController>().Player;
        int type = Random.Range(0, 2);
        if(type == 0) {
            player.animation.Play("RunJump");
        }
        else {
            player.animation.Play("RunJump");
        }
        
        // Tat cac he thong khac
        transform.gameObject.tag = "Untagged";
        transform.gameObject.layer = 0;
        transform.GetComponent<SimpleSteer.Biped>().enabled= false;
        transform.GetComponent<SimpleSteer.Radar>().enabled = false;
        transform.GetComponent<EnemyAtackController>().enabled = false;
        // Disabling SoldierController runs its OnDisable, which takes it off the ticked queue, so
        // it stops making decisions.
        transform.GetComponent<SoldierController>().enabled = false;
                
        transform.rigidbody.AddExplosionForce(500f, transform.position, 5);
        // Freeing every constraint lets the explosion force tumble the body.
        transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        
        GameController.RemoveEnemy(this.transform);
        
        TimeDelayDestroy = 0.5f;
        Destroy(this.gameObject, TimeDelayDestroy);
    
    }
    
    public override void Defense (Vector3 pos) {
        
    }
    
    void Update () {
        timeToCheckPos -= Time.deltaTime;
        
        // The check runs once every 3 s. After Die the timer has just been reset and the object is
        // destroyed 0.5 s later, so this path does not call Die a second time.
        if(timeToCheckPos < 0) {
            timeToCheckPos = 3;
            if(transform.position.y < -20) {
                Die();
            }
        }
    
    }
}
