/*
 * Draws a start screen background and a Play button with immediate-mode GUI, and loads scene 1
 * when a press and its release both land inside the button.
 */
using UnityEngine;

public class MenuGUI : MonoBehaviour {

	private Rect rectBg;
	private Rect rectBtnPlay;
	public Texture textBg;
	public Texture textBtnPlay;
	public Texture textBtnPlayActive;
	bool isBtnPlayClick = false;

	// Use this for initialization
	void Awake () {
		InitRect();
	}

	// Use this for initialization
	void Start () {
	
	}


	void Update () {
		if(Input.GetMouseButtonDown(0)){
			Vector3 mousePos = Utility.GetMousePosition();
			if(rectBtnPlay.Contains(mousePos)){
				// Pressing inside arms the button, and OnGUI then shows its active texture.
				isBtnPlayClick = true;
			}
		}else if (Input.GetMouseButtonUp(0)){
			Vector3 mousePos = Utility.GetMousePosition();
			if(isBtnPlayClick && rectBtnPlay.Contains(mousePos)){
				GameMaster.LoadScene(1);
			}
			// Cleared on every release, so releasing outside the button cancels.
			isBtnPlayClick = false;
		}
	}

	void InitRect(){
		// Sizes scale with screen width against a 1280 base. At 1920 wide the ratio is 1.5, so the
		// button is 375 by 90 pixels and centred like the background.
		float defaultScreenWidthRatio = Screen.width/1280f;

		rectBg = new Rect(0,0, 800*defaultScreenWidthRatio, 600*defaultScreenWidthRatio);
		rectBg.center = new Vector2(Screen.width/2, Screen.height/2);

		rectBtnPlay = new Rect(0, 0, 250*defaultScreenWidthRatio, 60*defaultScreenWidthRatio);
		rectBtnPlay.center = new Vector2(Screen.width/2, Screen.height/2);


	}

	void OnGUI(){
		GUI.DrawTexture(rectBg, textBg);

		if(!isBtnPlayClick){
			GUI.DrawTexture(rectBtnPlay, textBtnPlay);
		}else{
			GUI.DrawTexture(rectBtnPlay, textBtnPlayActive);
		}
	}
}
