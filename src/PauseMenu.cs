/*
 * Draws a pause overlay with home, replay and play buttons and a status banner, and turns
 * press-and-release pointer input into scene changes or a resume. Update and OnGUI share the three
 * click flags: a press inside a button sets its flag so OnGUI draws the active texture, and a
 * release still inside the same button runs its handler. PauseStatus chooses the variant: 0
 * resumes in the current scene, 1 shows the score and advances GameLevel, and 2 hides the play
 * button. Start must run InitRect and InitStyle before OnGUI can place anything correctly.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {
    
    // Class tat ca khac
    public GUISkin MainSkin;
    /// <summary>
    /// Built by InitStyle from the skin and used only to draw the score number in status 1.
    /// </summary>
    private GUIStyle textScoreStyle;
    
    // Resouce
    public Texture textBackground;
    public Texture textBtnHome;
    public Texture textBtnHomeActive;
    public Texture textBtnReplay;
    public Texture textBtnReplayActive;
    public Texture textBtnPlay;
    public Texture textBtnPlayActive;
    /// <summary>
    /// A single sheet that OnGUI slices with DrawTextureWithTexCoords for the banners, the score
    /// caption and the rate button; each slice is pixel values divided by 512, so the sheet must be
    /// 512 pixels on a side for the slices to land where intended.
    /// </summary>
    public Texture textScore;
    
    // Trang Thai cua man hinh PauseMenu
    public int PauseStatus;
    /// <summary>
    /// Re-activated when play is pressed with PauseStatus 0, just before this menu deactivates
    /// itself.
    /// </summary>
    public GameObject InputControll;
    
    private Rect rectBtnBackground;
    private Rect rectBtnHome;
    private Rect rectBtnReplay;
    private Rect rectBtnPlay;
    
    private Rect rectClearLevel;
    private Rect rectFailedLevel;
    private Rect rectScore;
    private Rect rectScoreValue;
    
    // Cac button bam
    private bool isBtnHomeClick;
    private bool isBtnReplayClick;
    private bool isBtnPlayClick;
    
    
    void Start () {
        isBtnHomeClick = false;
        isBtnReplayClick = false;
        isBtnPlayClick = false;

        // Rects and the style are computed once from the screen size here, so a later resolution
        // change does not move the buttons.
        InitRect();
        InitStyle();
    }
    
    void OnEnable () {
        // Multitouch stays off while the menu is up; every handler that leaves the menu, apart
        // from the rate link, turns it back on.
        Input.multiTouchEnabled = false;
        isBtnHomeClick = false;
        isBtnReplayClick = false;
        isBtnPlayClick = false;
    }
    
    void Update () {
        // Rects are tested in the order home, replay, play, rate, so only the first one containing
        // the press counts. Play is not hit-tested when PauseStatus is 2, which matches OnGUI not
        // drawing it in that status.
        if(Input.GetMouseButtonDown(0)) {
            Vector3 mouse = Utility.GetMousePosition();
            // Converts the pointer position into the same space as the GUI rects so that Contains
            // compares like with like.
            Vector3 mousePos = InputController.ConvertSpaceToGUICoor(mouse);
            if(rectBtnHome.Contains(mousePos)) {
                isBtnHomeClick = true;
            }
            else
            if(rectBtnReplay.Contains(mousePos)) {
                isBtnReplayClick = true;
            }
            else
            if(PauseStatus != 2 && rectBtnPlay.Contains(mousePos)) {
                isBtnPlayClick = true;
            }
            else
            if(rectBtnRate.Contains(mousePos)) {
                // The rate button acts on press rather than release and sets no flag.
                onClickRate();
            }
            else {
                // A press outside every button clears any leftover highlight.
                isBtnHomeClick = false;
                isBtnReplayClick = false;
                isBtnPlayClick = false;
            }
        }

        if(Input.GetMouseButtonUp(0)) {
            Vector3 mouse = Utility.GetMousePosition();
            Vector3 mousePos = InputController.ConvertSpaceToGUICoor(mouse);

            // A handler runs only if the press began on this same button and the release is still
            // inside it, so dragging off a button cancels it.
            if(isBtnHomeClick && rectBtnHome.Contains(mousePos)) {
                isBtnHomeClick = false;
                onClickBtnHome();
            }
            else
            if(isBtnReplayClick && rectBtnReplay.Contains(mousePos)) {
                isBtnReplayClick = false;
                onClickBtnReplay();
            }
            else
            if(isBtnPlayClick && rectBtnPlay.Contains(mousePos)) {
                isBtnPlayClick = false;
                onClickBtnPlay();
            }
            
            // All flags are cleared after every release, whether or not a handler ran, so no
            // highlight stays on.
            isBtnHomeClick = false;
            isBtnReplayClick = false;
            isBtnPlayClick = false;
        }
    }
    
    private Rect rectBtnRate;
    private bool isBtnRateClick;
    
    void OnGUI() {
        // Background
        GUI.DrawTexture(rectBtnBackground, textBackground);
        // Vẽ 3 nut bam
        if(!isBtnHomeClick) {
            GUI.DrawTexture(rectBtnHome, textBtnHome);
        }
        else {
            GUI.DrawTexture(rectBtnHome, textBtnHomeActive);
        }

        if(!isBtnReplayClick) {
            GUI.DrawTexture(rectBtnReplay, textBtnReplay);
        }
        else {
            GUI.DrawTexture(rectBtnReplay, textBtnReplayActive);
        }

        if(PauseStatus != 2) {
            if(!isBtnPlayClick) {
                GUI.DrawTexture(rectBtnPlay, textBtnPlay);
            }
            else {
                GUI.DrawTexture(rectBtnPlay, textBtnPlayActive);
            }
        }
        
        // Ve Rect Thong tin cua man hinh
        if(PauseStatus == 0) {
                // Status 0 and status 2 share rectFailedLevel but take different slices of
                // textScore; status 1 draws its own banner and caption slices and the live
                // InputController.Score value.
                GUI.DrawTextureWithTexCoords(rectFailedLevel, textScore, new Rect(0, 440f / 512f, 365f / 512f, 58f / 512f));
        }
        else
        if(PauseStatus == 1) {
            GUI.DrawTextureWithTexCoords(rectClearLevel, textScore, new Rect(0, 330f / 512f, 455f / 512f, 60f / 512f));
            GUI.DrawTextureWithTexCoords(rectScore, textScore, new Rect(0f, 392f / 512f, 216f / 512f, 50f / 512f));
            GUI.Label(rectScoreValue, InputController.Score.ToString(), textScoreStyle);
        }
        else
        if(PauseStatus == 2) {
            GUI.DrawTextureWithTexCoords(rectFailedLevel, textScore, new Rect(0f, 256f / 512f, 393f / 512f, 60f / 512f));
        }
        
        // The rate button is drawn in every status.
        GUI.DrawTextureWithTexCoords(rectBtnRate, textScore, new Rect(280f / 512f, 7f / 512f, 226f / 512f, 74f / 512f));
    }
    
    void InitRect () {
        // Layout is authored for a 720-pixel-high screen and scales by height only. For example,
        // at 1080 pixels high the ratio is 1.5, so each button becomes 192 pixels square and the
        // buttons sit 300 pixels apart.
        float ratioY = Screen.height / 720f;
        
        rectBtnBackground = new Rect(0,0, 900f * ratioY, 600f * ratioY);
        // Screen.width / 2 is integer division, so on an odd width the center rounds down by half
        // a pixel.
        rectBtnBackground.center = new Vector2(Screen.width / 2, Screen.height / 2);
        
        rectBtnHome = new Rect(0, 0, 128f * ratioY, 128f * ratioY);
        // The three buttons form a row 200 units apart, 150 units below the middle of the screen,
        // since GUI y grows downward.
        rectBtnHome.center = new Vector2(Screen.width / 2 - 200f * ratioY, Screen.height / 2 + 150f * ratioY);
        
        rectBtnReplay = new Rect(0, 0, 128f * ratioY, 128f * ratioY);
        rectBtnReplay.center = new Vector2(Screen.width / 2, Screen.height / 2 + 150f * ratioY);
        
        rectBtnPlay = new Rect(0, 0, 128f * ratioY, 128f * ratioY);
        rectBtnPlay.center = new Vector2(Screen.width / 2 + 200f * ratioY, Screen.height / 2 + 150f * ratioY);
        
        rectClearLevel = new Rect(0, 0, 460f * ratioY, 60f * ratioY);
        rectClearLevel.center= new Vector2(Screen.width / 2, Screen.height / 2 - 140 * ratioY);
        
        rectFailedLevel = new Rect(0, 0, 390f * ratioY, 60f * ratioY);
        rectFailedLevel.center= new Vector2(Screen.width / 2, Screen.height / 2 - 50 * ratioY);
        
        rectScore = new Rect(0, 0, 216f * ratioY, 50f * ratioY);
        rectScore.center = new Vector2(Screen.width / 2 - 200f * ratioY, Screen.height / 2);
        
        rectScoreValue = new Rect(0, 0, 200f * ratioY, 50f * ratioY);
        rectScoreValue.center = new Vector2(Screen.width / 2, Screen.height / 2);

        rectBtnRate = new Rect(0, 0, 150f * ratioY, 50f * ratioY);
        rectBtnRate.center = new Vector2(Screen.width / 2 + 300f * ratioY, Screen.height / 2 - 140 * ratioY);
    }
    void InitStyle() {
        float ratioY = Screen.height / 720f;
        
        // Copying the "ItemText" style means the size and alignment changes leave the skin's own
        // style untouched. The font is 80 at 720 pixels high and 120 at 1080.
        textScoreStyle = new GUIStyle(MainSkin.GetStyle("ItemText"));
        textScoreStyle.fontSize = Mathf.RoundToInt(80 * ratioY);
        textScoreStyle.alignment = TextAnchor.MiddleCenter;
    }
    
    // Neu bam nut Home trong PauseMenu
    void onClickBtnHome () {
        // Time.timeScale is reset to 1 before the scene loads, so the next scene does not start at
        // a paused scale.
        Time.timeScale = 1;
        Input.multiTouchEnabled = true;
        GameMaster.LoadScene(1);
    }
    
    // Neu bam nut Reset trong PauseMenu
    void onClickBtnReplay () {
        Time.timeScale = 1;
        Input.multiTouchEnabled = true;
        GameMaster.HideBanner();
        // Only status 2 also shows the full banner before the in-game scene reloads.
        if(PauseStatus == 2) {
            GameMaster.ShowFullBannerWithStep();
        }
        GameMaster.LoadSceneInGame();
    }
    
    // Neu bame nut Play trong PauseMenu
    void onClickBtnPlay () {
        GameMaster.HideBanner();
        // Status 0 resumes the current scene without reloading, while status 1 reloads the in-game
        // scene with GameLevel one higher.
        if(PauseStatus == 0) {
            Time.timeScale = 1;
            InputControll.SetActive(true);
            this.gameObject.SetActive(false);
            Input.multiTouchEnabled = true;
        }
        else
        if(PauseStatus == 1) {
            Time.timeScale = 1;
            Input.multiTouchEnabled = true;
            GameMaster.GameLevel += 1;
            GameMaster.LoadSceneInGame();
        }   
        else
        if (PauseStatus == 2) {
            
        }
    }
    
    void onClickRate () {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.beachhead");
    }
}
