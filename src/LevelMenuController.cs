/*
 * Menu entry that shows a level number and best score on two TextMesh labels. SetLevel and
 * SetMaxScore update the label and the field together.
 */
using UnityEngine;

public class LevelMenuController : MonoBehaviour {

	public Transform TextLevel;
	public Transform TextMaxScore;

	public int level;
	public int maxScore;

	public bool isLocked;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void SetLevel(int value){
		// Adding "" turns the number into label text, so 3 is shown as "3".
		TextLevel.GetComponent<TextMesh> ().text = value + "";
		level = value;
	}

	public void SetMaxScore(int value){
		TextMaxScore.GetComponent<TextMesh> ().text = value + "";
		maxScore = value;
	}

	public int GetLevel(){
		return level;
	}

	public bool IsLocked {
		get {
			return isLocked;
		}
		set {
			isLocked = value;
		}
	}
}
