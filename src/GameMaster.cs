using UnityEngine;

public static class GameMaster {

	// Every STEP-th call of ShowFullBannerWithStep shows the full banner.
	public const int STEP = 3;

	static int fullBannerStep;

	private static int gameLevel = 1;

	public static int GameLevel {
		get { return gameLevel; }
		set { gameLevel = value; }
	}

	// The highest unlocked level, kept under the same key that ListLevel reads; level 1 is always open.
	public static int UnlockLevel {
		get {
			int level = EncryptedPlayerPrefs.GetInt("unlock_Level");
			return level == 0 ? 1 : level;
		}
		set { EncryptedPlayerPrefs.SetInt("unlock_Level", value); }
	}

	public static void LoadScene(int scene) {
		Application.LoadLevel(scene);
	}

	public static void LoadSceneInGame() {
		LoadScene(2);
	}

	public static void ShowBanner() {
		AdBanner.Show();
	}

	public static void HideBanner() {
		AdBanner.Hide();
	}

	public static void ShowFullBanner() {
		AdBanner.ShowFull();
	}

	public static void ShowFullBannerWithStep() {
		fullBannerStep++;
		if (fullBannerStep % STEP == 0) {
			ShowFullBanner();
		}
	}
}
