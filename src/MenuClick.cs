/*
 * Turns a tap on a level tile into loading that level. A press records the screen position and the
 * tile hit by a raycast on layer 14, ignoring locked tiles. The release loads the level only if
 * the pointer moved 15 pixels or less and the raycast hits the same tile. Every release clears the
 * selection.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuClick : MonoBehaviour {

	
	private bool isSelect;
	/// <summary>
	/// Press position; (1000, 1000, 1000) marks that nothing is pressed.
	/// </summary>
	Vector3 prePos = new Vector3(1000f, 1000f, 1000f);
	GameObject menuSelected;
	
	public Material MenuHighlightMaterial;
	public Material MenuOriginalMaterial;
	public Transform loading;
	private static Dictionary<int, int> mapLelve = new Dictionary<int, int>(){{1, 3}, {2, 3}, {3, 3}, {4, 3},{5, 3}, {6, 3}, {7, 4}, {8,4}, {9, 3},{10, 3}, {11, 3}, {12, 3}, {13, 3},{14, 3}, {15, 4}, {16, 4}, {17, 3}, {18, 3},{19, 3}, {20, 4}, {21, 3}, {22, 5}, {23, 5},{24, 5}, {25, 5}, {26, 5}, {27, 6},{28, 6}, {29, 5}, {30, 5},{31, 6}, {32, 5}, {33, 7}, {34, 7}, {35, 7}, {36, 7},{37, 7}, {38, 7}, {39, 7}, {40, 7}, {41, 7}, {42, 7}, {43, 7}, {44, 7}, {45, 7}};
	
	// Use this for initialization
	void Start () {
		isSelect = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			RaycastHit hit;
			Vector3 mousePos = Utility.GetMousePosition();
			int maskLayer = 1 << 14;
			Ray ray = Camera.main.ScreenPointToRay(mousePos);
			
			if(Physics.Raycast(ray, out hit, 50, maskLayer)){
				if( !hit.transform.gameObject.GetComponent<LevelMenuController>().isLocked){
					prePos = mousePos;
					isSelect = true;
					menuSelected = hit.transform.gameObject;
				}
			}
		}
		if(Input.GetMouseButtonUp(0)){
			if(isSelect){
				RaycastHit hit;
				Vector3 mousePos = Utility.GetMousePosition();
				
				// Moves over 15 pixels count as a drag. A press at (100, 100) and a release at
				// (110, 112) are about 15.6 apart, so nothing loads.
				if((prePos - mousePos).magnitude > 15f){
					menuSelected = null;
					isSelect = false;
					prePos = new Vector3(1000f, 1000f, 1000f);
				}else {
					int maskLayer = 1 << 14;
					Ray ray = Camera.main.ScreenPointToRay(mousePos);
					if(Physics.Raycast(ray, out hit, 50, maskLayer) && menuSelected == hit.transform.gameObject){
						isSelect = true;
						//randing new scene
						int level = hit.transform.gameObject.GetComponent<LevelMenuController>().GetLevel();
						// Hides this menu and shows loading before the level number is handed to
						// GameMaster and the scene load starts.
						gameObject.SetActive(false);
						loading.gameObject.SetActive(true);

						//active loading scene
						GameMaster.GameLevel = level;
						GameMaster.LoadSceneInGame();

					}
				}
			}
			
			// Runs on every release, including after a load, so the next press starts clean.
			menuSelected = null;
			isSelect = false;
			prePos = new Vector3(1000f, 1000f, 1000f);
		}
	}
}
