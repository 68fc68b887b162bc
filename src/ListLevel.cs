/*
 * Builds the level-select grid from saved progress. Start loads the unlocked level count and the
 * per-level best scores, then ShowListLevel creates one tile per level, then the banner is shown.
 * Tiles are laid out in three side-by-side blocks, each RowLevel rows by six columns. Each tile is
 * parented under MenuContainer and put on layer 14, the layer MenuClick's raycast tests. The
 * prefab comes from a fixed per-level type table, and levels past unlockLevel get a lock icon and
 * no score. The order in Start matters, because ShowListLevel reads unlockLevel and listMaxScore,
 * which LoadUserData fills.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListLevel : MonoBehaviour {

	public Transform LevelMenu1Prefab;
	public Transform LevelMenu2Prefab;
	public Transform LevelMenu3Prefab;
	public Transform LevelMenu4Prefab;
	public Transform LevelMenu5Prefab;
	public Transform LevelMenuLockPrefab;
	public Transform LockIcon;
	public Transform MenuContainer;

	/// <summary>
	/// Total number of levels; blocks 2 and 3 stop placing tiles once the counter passes it. With
	/// RowLevel 3 each block holds 18 tiles, so 45 levels put 1–18 in block 1, 19–36 in block 2 and
	/// 37–45 in block 3.
	/// </summary>
	public int LevelNumber = 45;
	public int RowLevel = 3;
	/// <summary>
	/// Tile type per level number, keyed 1 through 45 and read for every tile. Types 3 and 4 pick
	/// LevelMenu1Prefab, 5 and 6 pick LevelMenu3Prefab, and any other type picks LevelMenu5Prefab.
	/// </summary>
	private static Dictionary<int, int> mapLelve = new Dictionary<int, int>(){{1, 3}, {2, 3}, {3, 3}, {4, 3},{5, 3}, {6, 3}, {7, 3}, {8,4}, {9, 4},{10, 3}, {11, 3}, {12, 3}, {13, 3},{14, 3}, {15, 4}, {16, 4}, {17, 3}, {18, 3},{19, 3}, {20, 4}, {21, 3}, {22, 4}, {23, 5},{24, 5}, {25, 5}, {26, 5}, {27, 6},{28, 6}, {29, 5}, {30, 5},{31, 6}, {32, 5}, {33, 7}, {34, 7}, {35, 7}, {36, 7},{37, 7}, {38, 7}, {39, 7}, {40, 7}, {41, 7}, {42, 7}, {43, 7}, {44, 7}, {45, 7}};


	/// <summary>
	/// Highest playable level; every level up to and including it is shown open.
	/// </summary>
	public int unlockLevel = 1;
	/// <summary>
	/// Best score keyed by level number, filled only for levels 1 through unlockLevel.
	/// </summary>
	public Dictionary<int, int> listMaxScore = new Dictionary<int, int>();
	// Use this for initialization
	void Start () {
		LoadUserData();
		ShowListLevel();
		GameMaster.ShowBanner();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ShowListLevel(){
		// The pixel offset is scaled by screen height against a 720 base. On a 1440-pixel-high
		// screen the ratio is 2, so the offset becomes (-250, -200) before it is converted to
		// world space.
		float defaultScreenHeightRatio = Screen.height/720f;
		Vector3 paddingTopLeft = Camera.main.ScreenToWorldPoint(new Vector3(-125f*defaultScreenHeightRatio, -100f*defaultScreenHeightRatio, 0f));
		// Only z of this vector survives; x and y are replaced by the converted corner.
		Vector3 posLevelMenu = new Vector3(-9.99668f, -5.427296f, 0.8857656f);
		posLevelMenu.x = paddingTopLeft.x;
		posLevelMenu.y = paddingTopLeft.y;

		// Running level number, shared by all three blocks so numbering carries on from one block
		// to the next.
		int i = 1;

		//block start 1
		for(int j = 0; j < RowLevel; j++){
			for(int v = 0; v < 6; v++){
				// Columns are 2 units apart to the right, and rows are 2 units apart going down.
				Vector3 levelPos = posLevelMenu + new Vector3(v*2f, -j*2f, 0);
				Transform lvl;
				if(i <= unlockLevel){
					//unlock level
					int tileType = mapLelve[i];
					if(tileType==3 || tileType==4){
						lvl = Instantiate(LevelMenu1Prefab, levelPos, Quaternion.identity) as Transform;
					}else if(tileType==5 || tileType==6){
						lvl = Instantiate(LevelMenu3Prefab, levelPos, Quaternion.identity) as Transform;
					}else {
						lvl = Instantiate(LevelMenu5Prefab, levelPos, Quaternion.identity) as Transform;
					}
					lvl.GetComponent<LevelMenuController>().SetLevel(i);
					lvl.GetComponent<LevelMenuController>().IsLocked = false;
					// Only unlocked levels read a score, which matches the keys LoadUserData
					// added.
					lvl.GetComponent<LevelMenuController>().SetMaxScore(listMaxScore[i]);
				}else {
					int tileType = mapLelve[i];
					if(tileType==3 || tileType==4){
						lvl = Instantiate(LevelMenu1Prefab, levelPos, Quaternion.identity) as Transform;
					}else if(tileType==5 || tileType==6){
						lvl = Instantiate(LevelMenu3Prefab, levelPos, Quaternion.identity) as Transform;
					}else {
						lvl = Instantiate(LevelMenu5Prefab, levelPos, Quaternion.identity) as Transform;
					}
					lvl.GetComponent<LevelMenuController>().SetLevel(i);
					lvl.GetComponent<LevelMenuController>().IsLocked = true;
					// The lock icon becomes a child of the tile, at a fixed offset in the tile's
					// local space.
					Transform transLock = Instantiate(LockIcon, levelPos, Quaternion.identity) as Transform;
					transLock.parent = lvl;
					transLock.localPosition = new Vector3( 0.3953254f, -0.3293298f, -0.3450564f);
				}

				// The position is applied again as a local offset under MenuContainer, and layer
				// 14 makes the tile hittable by MenuClick's raycast.
				lvl.parent = MenuContainer;
				lvl.localPosition = levelPos;
				lvl.gameObject.layer = 14;
				i++;
			}
		}

		//block 2
		for(int j = 0; j < RowLevel; j++){
			for(int v = 0; v < 6; v++){
				// Break leaves only the column loop. Later rows re-enter and break at once, so no
				// tile is made past LevelNumber.
				if(i > LevelNumber)
					break;

				// Block 2 starts 13 units right of block 1, past its six 2-unit columns.
				Vector3 levelPos = posLevelMenu + new Vector3(v*2f+13, -j*2f, 0);
				Transform lvl;
				if(i <= unlockLevel){
					//unlock level		
					int tileType = mapLelve[i];
					if(tileType==3 || tileType==4){
						lvl = Instantiate(LevelMenu1Prefab, levelPos, Quaternion.identity) as Transform;
					}else if(tileType==5 || tileType==6){
						lvl = Instantiate(LevelMenu3Prefab, levelPos, Quaternion.identity) as Transform;
					}else {
						lvl = Instantiate(LevelMenu5Prefab, levelPos, Quaternion.identity) as Transform;
					}
					lvl.GetComponent<LevelMenuController>().SetLevel(i);
					lvl.GetComponent<LevelMenuController>().IsLocked = false;
					lvl.GetComponent<LevelMenuController>().SetMaxScore(listMaxScore[i]);
				}else {
					int tileType = mapLelve[i];
					if(tileType==3 || tileType==4){
						lvl = Instantiate(LevelMenu1Prefab, levelPos, Quaternion.identity) as Transform;
					}else if(tileType==5 || tileType==6){
						lvl = Instantiate(LevelMenu3Prefab, levelPos, Quaternion.identity) as Transform;
					}else {
						lvl = Instantiate(LevelMenu5Prefab, levelPos, Quaternion.identity) as Transform;
					}
					lvl.GetComponent<LevelMenuController>().SetLevel(i);
					lvl.GetComponent<LevelMenuController>().IsLocked = true;
					Transform transLock = Instantiate(LockIcon, levelPos, Quaternion.identity) as Transform;
					transLock.parent = lvl;
					transLock.localPosition = new Vector3( 0.3953254f, -0.3293298f, -0.3450564f);
				}

				lvl.parent = MenuContainer;
				lvl.localPosition = levelPos;
				lvl.gameObject.layer = 14;
				i++;
			}
		}

		//block 3
		for(int j = 0; j < RowLevel; j++){
			for(int v = 0; v < 6; v++){
				if(i > LevelNumber)
					break;

				// Block 3 starts 26 units right of block 1.
				Vector3 levelPos = posLevelMenu + new Vector3(v*2f+26, -j*2f, 0);
				Transform lvl;
				if(i <= unlockLevel){
					//unlock level
					int tileType = mapLelve[i];
					if(tileType==3 || tileType==4){
						lvl = Instantiate(LevelMenu1Prefab, levelPos, Quaternion.identity) as Transform;
					}else if(tileType==5 || tileType==6){
						lvl = Instantiate(LevelMenu3Prefab, levelPos, Quaternion.identity) as Transform;
					}else {
						lvl = Instantiate(LevelMenu5Prefab, levelPos, Quaternion.identity) as Transform;
					}
					lvl.GetComponent<LevelMenuController>().SetLevel(i);
					lvl.GetComponent<LevelMenuController>().IsLocked = false;
					lvl.GetComponent<LevelMenuController>().SetMaxScore(listMaxScore[i]);
				}else {
					int tileType = mapLelve[i];
					if(tileType==3 || tileType==4){
						lvl = Instantiate(LevelMenu1Prefab, levelPos, Quaternion.identity) as Transform;
					}else if(tileType==5 || tileType==6){
						lvl = Instantiate(LevelMenu3Prefab, levelPos, Quaternion.identity) as Transform;
					}else {
						lvl = Instantiate(LevelMenu5Prefab, levelPos, Quaternion.identity) as Transform;
					}
					lvl.GetComponent<LevelMenuController>().SetLevel(i);
					lvl.GetComponent<LevelMenuController>().IsLocked = true;
					Transform transLock = Instantiate(LockIcon, levelPos, Quaternion.identity) as Transform;
					transLock.parent = lvl;
					transLock.localPosition = new Vector3( 0.3953254f, -0.3293298f, -0.3450564f);
				}

				lvl.parent = MenuContainer;
				lvl.localPosition = levelPos;
				lvl.gameObject.layer = 14;
				i++;
			}
		}
	}

	private void LoadUserData(){
		unlockLevel = EncryptedPlayerPrefs.GetInt("unlock_Level");
		// A stored 0 is replaced by 1 and written back, so level 1 is always open.
		if(unlockLevel == 0){
			unlockLevel = 1;
			EncryptedPlayerPrefs.SetInt("unlock_Level", unlockLevel);
		}
		// Shares the unlocked count with GameMaster.
		GameMaster.UnlockLevel = unlockLevel;

		// Add needs each key to be new, so this runs once per instance, before ShowListLevel reads
		// the scores.
		for(int i = 1; i <= unlockLevel; i++){
			int maxScoreReach = EncryptedPlayerPrefs.GetInt("max_score_level_"+i);
			listMaxScore.Add(i, maxScoreReach);
		}

	}
}
