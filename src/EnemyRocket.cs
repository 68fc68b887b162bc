/*
 * Rocket that flies along its own forward axis at a steadily rising speed and disappears after ten
 * seconds. On reaching a Board-tagged collider with no Rigidbody (not another enemy round) it takes
 * two score points and five HP from the player.
 */
using UnityEngine;

public class EnemyRocket : MonoBehaviour {
    public Vector3 startPos;
    public Transform attackEffect;
    public float a = 5.01f;
    public float moveSpeed = 10f;
    [SerializeField]
    private float destroyRange = 4.0f;
    // Use this for initialization
    void Start () {
        // Records the spawn position before any movement happens.
        startPos = transform.position;
        Destroy(this.gameObject, 10);
    }

    // Update is called once per frame
    void Update () {
        // Speed grows by a each second: starting from 10, it reaches about 15.01 after one second.
        moveSpeed = moveSpeed + a * Time.deltaTime;
        // Translate defaults to local space, so the rocket keeps the heading it was spawned
        // facing.
        transform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
    }

    void OnTriggerEnter(Collider orther)
    {
        //neu cham lat vao Board
        if (orther.gameObject.tag == "Board" && orther.rigidbody == null)
        {
            //laoi tru 2 diem
            InputController.Score -= 2;
            //tru 5 mau
            GameController.HP -= 5;
            if (GameController.HP < 0) GameController.HP = 0;
            //hien thi mau
            InputController.SetHPPlayerValue(GameController.HP);
            GameController.showEnemyAttackEffect();
            Destroy(this.gameObject, 0);
        }
    }
}
