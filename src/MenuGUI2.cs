/*
 * Draws a 4-row by 10-column grid of one level background texture through OnGUI.
 */
using UnityEngine;
public class MenuGUI2 : MonoBehaviour {

	private Rect rectBtnLevel;
	public Texture LevelBg;


	// Use this for initialization
	void Start () {
		InitRect();
	}



	void InitRect(){
		float defaultScreenHeightRatio = Screen.height/720f;
		rectBtnLevel = new Rect(0, 0, 128*defaultScreenHeightRatio, 128*defaultScreenHeightRatio);


	}
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI(){
		float defaultScreenHeightRatio = Screen.height/720f;
		for(int j = 0; j < 4; j++){
			for(int i = 0; i < 10; i++){
				// Cells step 130 scaled units, the 128 size plus a 2 gap, while the 100-pixel
				// offset is not scaled. At 720 high, cell (1,1) is centred at (230, 230).
				rectBtnLevel.center = new Vector2(i*(128 +2)*defaultScreenHeightRatio, j*(128+2)*defaultScreenHeightRatio) + new Vector2(100, 100);
				GUI.DrawTexture(rectBtnLevel, LevelBg);
			}
		}
	}
}
