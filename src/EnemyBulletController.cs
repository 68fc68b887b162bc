/*
 * Enemy bullet that lasts three seconds. On touching a Board-tagged collider with no Rigidbody (enemy
 * rounds carry the Board tag too, but fly on a Rigidbody) it costs the player
 * one score point and one HP, refreshes the HP display, shows the small hit effect and removes
 * itself.
 */
using UnityEngine;

public class EnemyBulletController : MonoBehaviour {
    public Transform attackEffect;
    // Use this for initialization
    void Start() {
        Destroy(this.gameObject, 3);
    }

    // Update is called once per frame
    void Update() {

    }
    void OnTriggerEnter(Collider orther) {
        //neu cham lat vao Board
        if (orther.gameObject.tag == "Board" && orther.rigidbody == null) {
            //laoi tru 1 diem
            InputController.Score--;
            //tru 1 mang
            GameController.HP--;
            // Keeps HP at zero or above, so the display never shows a negative value.
            if (GameController.HP < 0) GameController.HP = 0;
            //hien thi mau
            InputController.SetHPPlayerValue(GameController.HP);
            GameController.showEnemyAttackEffectSmall();
            Destroy(this.gameObject, 0);
        }
    }
   

}
