/*
 * Title screen with one play button: a press inside the button highlights it, and a release still
 * inside loads scene 1. The rects are sized from the screen height at Start, and the title is
 * drawn after the button on each OnGUI pass, so it is painted over the button wherever the two
 * overlap.
 */
using UnityEngine;

public class PlayGame : MonoBehaviour {
    
    private bool isSelect;
    
    // Texture
    public Texture textPlay;
    public Texture textPlayActive;
    
    // Rect
    private Rect rectBtnPlay;
    
    // Gmae Title
    public Texture textTitleGame;
    private Rect rectTitleGame;
    
    void Start () {
        InitRect();
    }
    
    void InitRect () {
        // Sizes are authored for a 720-pixel-high screen. At 1080 pixels high the ratio is 1.5, so
        // the button is 192 pixels and the title 768 pixels, with the title centered 75 pixels
        // below the middle.
        float ratio = Screen.height / 720f;
        rectBtnPlay = new Rect(0, 0, 128f * ratio, 128f * ratio);
        rectBtnPlay.center = new Vector2(Screen.width / 2, Screen.height / 2);
        
        rectTitleGame = new Rect(0, 0, 512f * ratio, 512f * ratio);
        rectTitleGame.center = new Vector2(Screen.width / 2, Screen.height / 2 + 50f * ratio);
    }
    
    void Update () {
        if(Input.GetMouseButtonDown(0)) {
            Vector3 mouse = Utility.GetMousePosition();
            Vector3 mousePos = InputController.ConvertSpaceToGUICoor(mouse);
            
            if(rectBtnPlay.Contains(mousePos)) {
                isSelect = true;
            }
            else {
                isSelect = false;
            }
        }
        else
        if(Input.GetMouseButtonUp(0)) {
            
            // Because this is an else-if, a press and a release in the same frame register only
            // the press.
            Vector3 mouse = Utility.GetMousePosition();
            Vector3 mousePos = InputController.ConvertSpaceToGUICoor(mouse);
            
            if(isSelect && rectBtnPlay.Contains(mousePos)) {
                isSelect = false;
                onClickBtnPlay();
            }
            
            // Cleared on every release so the highlight never sticks.
            isSelect = false;
        }
        
    }

    void OnGUI() {
        if(!isSelect) {
            GUI.DrawTexture(rectBtnPlay, textPlay);
        }
        else {
            GUI.DrawTexture(rectBtnPlay, textPlayActive);
        }
        
        GUI.DrawTexture(rectTitleGame, textTitleGame);
    }
    
    void onClickBtnPlay () {
        GameMaster.LoadScene(1);
    }
}
