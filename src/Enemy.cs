/*
 * Base class for enemies: subclasses supply Attack, Die and Defense, while this class checks hits
 * against the enemy's own hp and def, lowers the shared GameController.EnemyHP bar, and kills any
 * enemy that drops below y = -20. A status of -1 makes both hit paths ignore further calls.
 */
using UnityEngine;

public abstract class Enemy : MonoBehaviour {

    protected int status;

    [SerializeField]
    protected Transform weapon;

    public Transform DestroyEffect;
    public float TimeDestroyEffect;
    public float TimeDelayDestroy;
    public Transform DefEffect;

    [SerializeField]
    protected int hp = 1;
    [SerializeField]
    protected int atk = 1;
    [SerializeField]
    protected int def = 1;
    public float timeToCheckPos;

    public abstract void Attack();
    public abstract void Die();
    public abstract void Defense(Vector3 pos);
    // Use this for initialization
    void Awake()
    {
        status = 0;
        timeToCheckPos = 0;
    }

    public void CalculateHP(int hp)
    {
        // A status of -1 stops any further change to the shared bar.
        if (status == -1) return;
        // Subtracting only when enough remains keeps the bar at zero or above: with EnemyHP 3 and
        // hp 5, the bar becomes 0, not -2.
        if(GameController.EnemyHP >= hp) {
            GameController.EnemyHP -= hp;
        }
        else {
            GameController.EnemyHP = 0;
        }
        InputController.SetHPEnemyValue(GameController.EnemyHP);
    }

    public int HP
    {
        get { return hp; }
        set { hp = value; }
    }

    public void Damage(Transform other, int dam)
    {
        if (status == -1) return;
        // A hit equal to def still hurts, so def 1 and dam 1 takes 1 hp. Smaller hits call Defense
        // with the attacker's position instead.
        if (dam >= def) {
           hp -= dam;
           if (hp <= 0) Die();
        }
        else Defense(other.position);
    }

    void Update() {
        timeToCheckPos -= Time.deltaTime;
        // The fall check runs only every 3 seconds. The timer starts at 0, so the first check
        // happens on the first frame.
        if (timeToCheckPos < 0) {
            timeToCheckPos = 3f;
            if (this.transform.position.y < -20) {
                Die();
            }
        }
    }

    
}
