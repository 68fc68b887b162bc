/*
 * Heavier enemy shot that lasts three seconds. On hitting a Board-tagged collider with no Rigidbody
 * (not another enemy round) it costs two score points and five HP, then shows the full hit effect
 * and destroys itself.
 */
using UnityEngine;

public class EnemyProjectileController : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        Destroy(this.gameObject, 3);
    }

    // Update is called once per frame
    void Update()
    {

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
            // With HP 3 the hit leaves -2, which is reset to 0.
            if (GameController.HP < 0) GameController.HP = 0;
            //hien thi mau
            InputController.SetHPPlayerValue(GameController.HP);
            GameController.showEnemyAttackEffect();
            Destroy(this.gameObject, 0);
        }
    }
}
