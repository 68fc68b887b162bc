/*
 * Reads touch or mouse input each frame, turns it into weapon, pause and camera actions, and draws
 * the heads-up display with immediate-mode GUI. Update sorts each touch by where it began: on a
 * button, on the left half of the screen (camera finger) or on the right half (gun finger). Finger
 * ids kept in fields carry that choice across frames until the touch ends. LateUpdate then turns
 * the camera from the camera finger's drag or a held left mouse button, and OnGUI draws buttons,
 * bars and counters from rectangles built once in InitRect. Other code reaches the single instance
 * through staticScript and the static properties, so Awake must run before any of them is used.
 */
using UnityEngine;
using System.Collections;

public class InputController : MonoBehaviour {

	public GUISkin MainSkin;
	public Transform LuudanButton;
	
	/// <summary>
	/// Finger id of the touch that began on the right half outside every button and fires the gun;
	/// -1 means none.
	/// </summary>
	private int fingerForGun = -1;
	/// <summary>
	/// Finger id of the touch that began on a button; only this finger's release can trigger that
	/// button, and -1 means none.
	/// </summary>
	private int fingerForButton = -1;
	
	float ScreenWidth;
	float ScreenHeight;
	
	int touchCount;
	Rect testTouch;
	
	/// <summary>
	/// Seconds between repeat shots while the gun finger is held still; the countdown is reset to
	/// this on every shot.
	/// </summary>
	float timePerBulletMax = 0.3f;
	float timePerBulletCountDown;
	
	GUIStyle textScoreNumberStyle;
	Rect rectScoreNumber;
	public int score;
	
	public Texture textPause;
	public Texture textPauseActive;
	bool isBtnPauseClick;
	Rect rectBtnPause;
	
	public Texture textBtnChangeWeapon;
	public Texture textBtnChangeWeaponActive;
	bool isBtnChangeWeaponClick;
	Rect rectBtnChangeWeapon;
	
	public Texture textBtnRocket;
	public Texture textBtnRocketActive;
	bool isBtnRocketClick;
	Rect rectBtnRocket;
	
	public Texture textBtnFlare;
	public Texture textBtnFlareActive;
	bool isBtnFlareClick;
	Rect rectBtnFlare;
	
	public Texture textHPBarBorder;
	
	Rect rectHPPlayerBorder;
	Rect rectHPEnemyBorder;
	
	public Texture textHPBarGreen;
	Vector2 HPPlayerBase;
	Rect rectHPPlayer;
	public Texture textHPBarRed;
	Vector2 HPEnemyBase;
	Rect rectHPEnemy;
	
	int hpPlayerMax = 100;
	int hpEnemyMax = 100;
	
	public GameObject MenuControll;
	
	GUIStyle textBulletNumberStyle;
	Rect rectBulletNumber;
	public int bulletNumber;
		
	Rect rectMissileNumber;
	public int missileNumber;
	
	Rect rectFlareNumber;
	public int flareNumber;
	
	public Texture textHelp1;
	Rect rectHelp1;
	
	public Texture textHelp2;
	Rect rectHelp2;
	
	bool isDrawHelp = true;
	
	/// <summary>
	/// Finger id of the touch that began on the left half; LateUpdate turns the camera while it
	/// moves. It is static, and Awake resets it to -1.
	/// </summary>
	public static int fingerForCamera = -1;
	
	/// <summary>
	/// Registers this instance as the one every static accessor uses.
	/// </summary>
	void Awake(){
		staticScript = this;
		fingerForCamera = -1;
	}
	
	/// <summary>
	/// Runs again each time the object is re-enabled, such as after onClickBtnPause disabled it, so
	/// screen size and camera angles are read afresh.
	/// </summary>
	void OnEnable(){
		Init();
	}
	
	/// <summary>
	/// Resets score and help display, builds the rectangles and styles, then starts the two-second
	/// timer that hides the help images.
	/// </summary>
	void Start () {
		score = 0;
		isDrawHelp = true;
		Init();
		InitRect();
		InitStyle();
		Input.multiTouchEnabled = true;
		
		StartCoroutine(hideHelp());
	}
	
	/// <summary>
	/// Caches the screen size used for the left/right touch split and seeds the camera targets from
	/// the camera's current orientation. Vector3.Angle is unsigned, so xDeg and yDeg start between
	/// 0 and 180; an unrotated camera starts at 0 and 0.
	/// </summary>
	public void Init()
    {
		ScreenWidth = Screen.width;
		ScreenHeight = Screen.height;
		
		testTouch = new Rect(50, 10, 600, 200);
		
		rotation = MainCamera.transform.rotation;
		currentRotation = MainCamera.transform.rotation;
        desiredRotation = MainCamera.transform.rotation;
        xDeg = Vector3.Angle(Vector3.right, MainCamera.transform.right);
        yDeg = Vector3.Angle(Vector3.up, MainCamera.transform.up);
    }
	
	/// <summary>
	/// Lays out every HUD rectangle against a 1280x720 reference. Sizes and offsets scale by
	/// y_scale only, so elements keep their shape on wider screens while x positions anchor to
	/// screen fractions or the right edge. Example: at 1920x1080 y_scale is 1.5, so the pause
	/// button is 135 pixels square at x = 1920 - 150 = 1770.
	/// </summary>
	void InitRect(){
		float y_scale = Screen.height/720f;
		
		rectScoreNumber = new Rect(50f*y_scale, 50f*y_scale, 300f*y_scale, 50f*y_scale);
		
		rectBtnPause = new Rect(Screen.width-100f*y_scale, 10f*y_scale, 90f*y_scale, 90f*y_scale);
		
		rectBtnChangeWeapon = new Rect(50f*y_scale, 100f*y_scale, 128*y_scale, 128*y_scale);
		
		rectBtnRocket = new Rect(Screen.width - 120f*y_scale, Screen.height/2-64f*y_scale, 128*y_scale, 128*y_scale);
		rectBtnFlare = new Rect(Screen.width - 120f*y_scale, Screen.height/2-214f*y_scale, 128*y_scale, 128*y_scale);
		
		// The player border is centred on the left quarter, shifted 20 units right; its fill
		// starts 4 units inside the border and is 292 by 22 against the border's 300 by 30.
		rectHPPlayerBorder = new Rect((Screen.width/4f - 300f*y_scale/2f + 20f*y_scale), 20f*y_scale, 300f*y_scale, 30f*y_scale);
		HPPlayerBase = new Vector2 ((Screen.width/4f - 300f*y_scale/2f + 4f*y_scale + 20f*y_scale), 24f*y_scale);
		rectHPPlayer = new Rect(HPPlayerBase.x, HPPlayerBase.y, 292f*y_scale, 22f*y_scale);
		
		rectHPEnemyBorder = new Rect((3f*Screen.width/4f - 300f*y_scale/2f - 20f*y_scale), 20f*y_scale, 300f*y_scale, 30f*y_scale);
		// HPEnemyBase.x is the inner right edge of the enemy border, and the fill starts 292 units
		// to its left, so when SetHPEnemyValue shortens it the right edge stays put.
		HPEnemyBase = new Vector2 ((3f*Screen.width/4f + 300f*y_scale/2f - 4f*y_scale - 20f*y_scale), 24f*y_scale);
		rectHPEnemy = new Rect ((HPEnemyBase.x - 292f*y_scale), HPEnemyBase.y, 292f*y_scale+1f, 22f*y_scale);
		
		rectBulletNumber = new Rect(50f * y_scale, 210f * y_scale, 128f*y_scale, 128f*y_scale);
		rectMissileNumber = new Rect(Screen.width - 120f*y_scale, Screen.height/2+40f*y_scale, 128f*y_scale, 128f*y_scale);
		rectFlareNumber = new Rect(Screen.width - 120f*y_scale, Screen.height/2-120f*y_scale, 128f*y_scale, 128f*y_scale);
		
		rectHelp1 = new Rect(Screen.width/4f - 256f*y_scale/2f, Screen.height - 300f*y_scale, 256f*y_scale, 256f*y_scale);
		rectHelp2 = new Rect(3*Screen.width/4f - 256f*y_scale/2f, Screen.height - 300f*y_scale, 256f*y_scale, 256f*y_scale);
	}
	
	/// <summary>
	/// Copies the skin styles and changes only the copies' font sizes, which scale with screen
	/// height: 30 becomes 45 on a 1080-high screen.
	/// </summary>
	void InitStyle(){
		
		float y_scale = Screen.height/720f;
		
		textScoreNumberStyle = new GUIStyle(MainSkin.GetStyle("ItemText"));
		textScoreNumberStyle.fontSize = Mathf.RoundToInt(30 * y_scale);
		
		textBulletNumberStyle = new GUIStyle(MainSkin.GetStyle("BulletText"));
		textBulletNumberStyle.fontSize = Mathf.RoundToInt(40 * y_scale);
		
	}
	
	
	
	public static int FingerForCamera{
		get{
			return fingerForCamera;
		}
		set{
			fingerForCamera = value;
		}
	}
	
	/// <summary>
	/// On phones, sorts the touches into button, camera and gun fingers and fires; on other
	/// platforms, maps mouse buttons to the same actions.
	/// </summary>
	void Update () {
		
		Vector3 pos;
		
		switch(Application.platform){
			case RuntimePlatform.Android:
			case RuntimePlatform.IPhonePlayer:
				touchCount = Input.touchCount;
				if(Input.touchCount > 0){
					bool isCameraMode = false;
				
					Touch[] topTouches = Input.touches;
				
					for(int i = 0; i < Input.touchCount; i++){
						Touch t = Input.touches[i];
						pos = new Vector3();
						Vector2 temp = t.position;
						pos.x = temp.x;
						pos.y = temp.y;
						pos.z = 0;
						
						// Rectangles use GUI space with the origin at top-left, while touch
						// positions start at bottom-left, so y is flipped before hit testing.
						pos = ConvertSpaceToGUICoor(pos);
						
						
						// A touch that begins on a button claims fingerForButton and marks that
						// button pressed, so OnGUI shows its active texture; the action itself
						// waits for release.
						if(topTouches[i].phase == TouchPhase.Began && rectBtnRocket.Contains(pos)){
							fingerForButton = topTouches[i].fingerId;
							isBtnRocketClick = true;
							isCameraMode = true;
						}
						else if(topTouches[i].phase == TouchPhase.Began && rectBtnFlare.Contains(pos)){
							fingerForButton = topTouches[i].fingerId;
							isBtnFlareClick = true;
							isCameraMode = true;
						}
						
						else if(topTouches[i].phase == TouchPhase.Began && rectBtnChangeWeapon.Contains(pos)){
							fingerForButton = topTouches[i].fingerId;
							isBtnChangeWeaponClick = true;
							isCameraMode = true;
						}
						else if(topTouches[i].phase == TouchPhase.Began && rectBtnPause.Contains(pos)){
							fingerForButton = topTouches[i].fingerId;
							isBtnPauseClick = true;
							isCameraMode = true;
						}
						else{
							// Touches that begin outside every button are split by screen half.
							// The left half gives the camera finger and the right half the gun
							// finger. Only x is compared, so the unflipped position serves.
							if(topTouches[i].phase == TouchPhase.Began && topTouches[i].position.x <= ScreenWidth/2){
								fingerForCamera = topTouches[i].fingerId;
								// continue skips the release checks below, which cannot match a
								// touch in its Began phase.
								continue;
							}
							if(topTouches[i].phase == TouchPhase.Began && topTouches[i].position.x > ScreenWidth/2){
								if(topTouches[i].fingerId != fingerForCamera){
									fingerForGun = topTouches[i].fingerId;
								}
							}
						}
						
							// On release, the press counts only if the finger that pressed is
							// still over the same button; lifting elsewhere cancels it. Camera and
							// gun fingers are just freed.
							if(topTouches[i].phase == TouchPhase.Ended || topTouches[i].phase == TouchPhase.Canceled)
							{
								if(topTouches[i].fingerId == fingerForButton && rectBtnRocket.Contains(pos))
								{
									if(isBtnRocketClick){
										WeaponController.useRocket();
										isBtnRocketClick = false;
									}
								}
								else if(topTouches[i].fingerId == fingerForButton && rectBtnFlare.Contains(pos)){
									if(isBtnFlareClick){
										WeaponController.useFlare();
										isBtnFlareClick = false;
									}
								}
								else if(topTouches[i].fingerId == fingerForButton && rectBtnChangeWeapon.Contains(pos)){
									if(isBtnChangeWeaponClick){
										WeaponController.ChangeWeapon();
										isBtnChangeWeaponClick = false;
									}
								}
								else if(topTouches[i].fingerId == fingerForButton && rectBtnPause.Contains(pos)){
									if(isBtnPauseClick){
										onClickBtnPause();
										isBtnPauseClick = false;
									}
								}
								else if(topTouches[i].fingerId == fingerForCamera){
									fingerForCamera = -1;
								}
								else if(topTouches[i].fingerId == fingerForGun){
									fingerForGun = -1;
								}
								
								
							// Any release of the button finger clears it and the rocket, flare,
							// weapon and pause flags, whether or not the action fired.
							if(topTouches[i].fingerId == fingerForButton){
								fingerForButton = -1;
								isBtnRocketClick = false;
								isBtnFlareClick = false;
								isBtnChangeWeaponClick = false;
								isBtnPauseClick = false;
							}
							}
						
					}
				}else{
					// With no touches at all, every finger claim is dropped so no stale id carries
					// into the next touch.
					fingerForGun = -1;
					fingerForButton = -1;
					fingerForCamera = -1;
				}
				
				// The gun fires at once on the first frame and restarts the countdown. After that
				// a stationary finger fires again whenever the countdown reaches zero, while a
				// moving finger counts down without firing. Example: with 0.3 s at 60 fps the
				// countdown takes about 18 frames, giving roughly three shots a second.
				if(fingerForGun > -1){
					timePerBulletCountDown -= Time.deltaTime;
					Touch touch = System.Array.Find(Input.touches, f => f.fingerId == fingerForGun);
					if(touch.phase == TouchPhase.Began){
						timePerBulletCountDown = timePerBulletMax;
						WeaponController.Fire();
					}
					else if(touch.phase == TouchPhase.Stationary && timePerBulletCountDown <= 0){
						timePerBulletCountDown = timePerBulletMax;
						WeaponController.Fire();
					}
				}
				
			break;
			
			// Mouse: the left button presses and releases HUD buttons like a touch, and each
			// right-button click fires one shot.
			default:
				if(Input.GetMouseButtonDown(0)){
					pos = ConvertSpaceToGUICoor(GetMousePosition());
					if(rectBtnPause.Contains(pos)){
						isBtnPauseClick = true;
					}
					else if(rectBtnRocket.Contains(pos)){
						isBtnRocketClick = true;
					}
					else if(rectBtnFlare.Contains(pos)){
						isBtnFlareClick = true;
					}
					else if(rectBtnChangeWeapon.Contains(pos)){
						isBtnChangeWeaponClick = true;
					}
					else{
						pos = GetMousePosition();
					}
				}
				else if(Input.GetMouseButtonDown(1)){
					WeaponController.Fire();
				}
				else if(Input.GetMouseButtonUp(0)){
					pos = ConvertSpaceToGUICoor(GetMousePosition());
					if(isBtnPauseClick && rectBtnPause.Contains(pos)){
						onClickBtnPause();
					}
					else if(isBtnRocketClick && rectBtnRocket.Contains(pos)){
						onClickBtnRocket();
					}
					else if(isBtnFlareClick && rectBtnFlare.Contains(pos)){
						onClickBtnFlare();
					}
					else if(isBtnChangeWeaponClick && rectBtnChangeWeapon.Contains(pos)){
						onClickBtnChangeWeapon();
					}
					isBtnPauseClick = false;
					isBtnRocketClick = false;
					isBtnFlareClick = false;
					isBtnChangeWeaponClick = false;
				}
			break;
		}
	}
	
	/// <summary>
	/// Redraws the whole HUD on every GUI event. Rocket and flare buttons and their counts are
	/// drawn only while the count is above zero.
	/// </summary>
	void OnGUI(){
		if(!isBtnPauseClick){ GUI.DrawTexture(rectBtnPause, textPause); }
		else{ GUI.DrawTexture(rectBtnPause, textPauseActive); }
		
		if(missileNumber > 0){
			if(!isBtnRocketClick){ GUI.DrawTexture(rectBtnRocket, textBtnRocket); }
			else{ GUI.DrawTexture(rectBtnRocket, textBtnRocketActive); }
			GUI.Label(rectMissileNumber, missileNumber.ToString(), textBulletNumberStyle);
		}
		
		if(flareNumber > 0){
			if(!isBtnFlareClick){ GUI.DrawTexture(rectBtnFlare, textBtnFlare); }
			else{ GUI.DrawTexture(rectBtnFlare, textBtnFlareActive); }
			GUI.Label(rectFlareNumber, flareNumber.ToString(), textBulletNumberStyle);
		}
		
		if(!isBtnChangeWeaponClick){ GUI.DrawTexture(rectBtnChangeWeapon, textBtnChangeWeapon); }
		else{ GUI.DrawTexture(rectBtnChangeWeapon, textBtnChangeWeaponActive); }
		
		// Borders are drawn before fills so the fill textures sit on top.
		GUI.DrawTexture(rectHPEnemyBorder, textHPBarBorder);
		GUI.DrawTexture(rectHPPlayerBorder, textHPBarBorder);
		
		GUI.DrawTexture(rectHPEnemy, textHPBarRed);
		GUI.DrawTexture(rectHPPlayer, textHPBarGreen);
		
		GUI.Label(rectScoreNumber, "Score: "+score.ToString(), textScoreNumberStyle);
		GUI.Label(rectBulletNumber, bulletNumber.ToString(), textBulletNumberStyle);
		
		if(isDrawHelp){
			GUI.DrawTexture(rectHelp1, textHelp1);
			GUI.DrawTexture(rectHelp2, textHelp2);
		}
	}
	
	/// <summary>
	/// Returns the pointer in screen space with the origin at bottom-left: the first touch on
	/// phones, (-1, -1, 0) when there is none, and the mouse position elsewhere.
	/// </summary>
	public static Vector3 GetMousePosition(){
		switch(Application.platform){
			case RuntimePlatform.Android:
			case RuntimePlatform.IPhonePlayer:
				if(Input.touchCount <= 0){
					return new Vector3(-1, -1, 0);
				}
				else{
					Vector3 pos = new Vector3();
					Vector2 temp = Input.GetTouch(0).position;
					pos.x = temp.x;
					pos.y = temp.y;
					pos.z = 0;
					return pos;					
				}
			default:
				return Input.mousePosition;
		}
	}
	
	/// <summary>
	/// Flips y from screen space to GUI space: on a 720-high screen, y 700 becomes 20.
	/// </summary>
	public static Vector3 ConvertSpaceToGUICoor(Vector3 vSpace){
		Vector3 v1 = new Vector3();
		v1.x = vSpace.x;
		v1.y = Screen.height - vSpace.y;
		v1.z = vSpace.z;
		return v1;
	}
	
	/// <summary>
	/// The setter clamps negative results to 0, so subtracting points never leaves the score below
	/// zero.
	/// </summary>
	public static int Score{
		get{
			return staticScript.score;
		}
		set{
			staticScript.score = value;
			
			if(staticScript.score < 0){
				staticScript.score = 0;
			}
		}
	}
	
	/// <summary>
	/// Stops game time, sets the menu's PauseStatus to 0, shows the menu and disables this object,
	/// which halts its Update, LateUpdate and OnGUI until it is enabled again.
	/// </summary>
	void onClickBtnPause(){
		GameMaster.ShowBanner();
		Time.timeScale = 0;
		MenuControll.GetComponent<PauseMenu>().PauseStatus = 0;
		MenuControll.SetActive(true);
		this.gameObject.SetActive(false);
	}
	
	void onClickBtnRocket(){
		WeaponController.useRocket();
	}
	
	void onClickBtnFlare(){
		WeaponController.useFlare();
	}
	
	void onClickBtnChangeWeapon(){
		WeaponController.ChangeWeapon();
	}
	
	/// <summary>
	/// Sets the green fill width to hp's share of hpPlayerMax, keeping the left edge fixed.
	/// Example: hp 50 of 100 on a 720-high screen gives 146 pixels. hp is used as given, with no
	/// clamping to 0..max.
	/// </summary>
	public static void SetHPPlayerValue(int hp){
		float y_scale = Screen.height/720f;
		float width = 292f*hp/staticScript.hpPlayerMax;
		staticScript.rectHPPlayer = new Rect(staticScript.HPPlayerBase.x, staticScript.HPPlayerBase.y, width*y_scale, 22*y_scale);
	}
	
	/// <summary>
	/// Uses the same ratio for the enemy but moves the rect left by its width, so the right edge
	/// stays at HPEnemyBase.x. Example: hp 25 of 100 on a 720-high screen gives width 73, starting
	/// 73 pixels left of the base.
	/// </summary>
	public static void SetHPEnemyValue(int hp){
		float y_scale = Screen.height/720f;
		float width = 292f*hp/staticScript.hpEnemyMax;
		staticScript.rectHPEnemy = new Rect((staticScript.HPEnemyBase.x - width*y_scale), staticScript.HPEnemyBase.y, width*y_scale+1f, 22f*y_scale);
	}
	
	/// <summary>
	/// Changing a maximum does not resize the bars; the next SetHP call uses the new value.
	/// </summary>
	public static int HPPlayerMax{
		get{
			return staticScript.hpPlayerMax;
		}
		set{
			staticScript.hpPlayerMax = value;
		}
	}
	
	public static int HPEnemyMax{
		get{
			return staticScript.hpEnemyMax;
		}
		set{
			staticScript.hpEnemyMax = value;
		}
	}
	
	public static int MissileNumber{
		get{
			return staticScript.missileNumber;
		}
		set{
			staticScript.missileNumber = value;
		}
	}
	
	public static int FlareNumber{
		get{
			return staticScript.flareNumber;
		}
		set{
			staticScript.flareNumber = value;
		}
	}
	
	public static int BulletNumber{
		get{
			return staticScript.bulletNumber;
		}
		set{
			staticScript.bulletNumber = value;
		}
	}
	
	/// <summary>
	/// The instance behind all static accessors, set in Awake; a later instance's Awake replaces
	/// it.
	/// </summary>
	public static InputController staticScript;
	
    /// <summary>
    /// The camera LateUpdate turns; Init reads it, so it must be assigned before OnEnable runs.
    /// </summary>
    public Transform MainCamera;
	public float xSpeed  = 60.0f;
	public float ySpeed = 60.0f;
	
	/// <summary>
	/// Pitch limits in degrees, applied to yDeg through ClampAngle every frame.
	/// </summary>
	public int yMinLimit = -80;
	public int yMaxLimit = 80;
	
	/// <summary>
	/// Scales the easing factor: 0.02 times this gives 0.1 per frame while dragging and 0.2 after
	/// release.
	/// </summary>
	public float zoomDampening = 5.0f;
	
	/// <summary>
	/// Accumulated yaw and pitch targets that the camera eases toward.
	/// </summary>
	float xDeg = 0.0f;
	float yDeg = 0.0f;
    
	Quaternion rotation ;
    
    
    Quaternion currentRotation;
	Quaternion desiredRotation;
	
	/// <summary>
	/// WaitForSeconds counts scaled game time, so the help hides two game seconds after Start.
	/// </summary>
	IEnumerator hideHelp(){
		yield return new WaitForSeconds(2f);
		isDrawHelp = false;
	}
	
	/// <summary>
	/// Runs after Update, so it sees the camera finger chosen this frame. While that finger moves,
	/// its frame delta times deltaTime and speed is added to yaw and pitch; otherwise the camera
	/// keeps easing toward the last target at twice the rate. Each frame lerps from the current
	/// rotation by a fixed fraction, so the camera closes a share of the remaining gap and slows as
	/// it nears the target.
	/// </summary>
	void LateUpdate() {
		
		switch(Application.platform){
			case RuntimePlatform.IPhonePlayer:
			case RuntimePlatform.Android:
				if(Input.touchCount>0 && fingerForCamera > -1){
					Touch t = System.Array.Find(Input.touches, f => f.fingerId == fingerForCamera);
					if(t.phase == TouchPhase.Moved){
						xDeg += t.deltaPosition.x*Time.deltaTime*xSpeed;
						// An upward drag lowers yDeg, and a smaller Euler x angle pitches the
						// camera up.
						yDeg -= t.deltaPosition.y*Time.deltaTime*ySpeed;
				       
				        yDeg = ClampAngle(yDeg, yMinLimit, yMaxLimit);
					    
					    desiredRotation = Quaternion.Euler(yDeg, xDeg, 0f);
					    currentRotation = MainCamera.transform.rotation;
					    
					    rotation = Quaternion.Lerp(currentRotation, desiredRotation,0.02f * zoomDampening);
					    MainCamera.transform.rotation = rotation;
					}
			    }else{
					yDeg = ClampAngle(yDeg, yMinLimit, yMaxLimit);
					    
				    desiredRotation = Quaternion.Euler(yDeg, xDeg, 0f);
				    currentRotation = MainCamera.transform.rotation;
				    
				    rotation = Quaternion.Lerp(currentRotation, desiredRotation,0.02f * zoomDampening*2f);
					MainCamera.transform.rotation = rotation;
						
					}
				break;
				
				default:
					if(Input.GetMouseButton(0)){
						// Mouse axes are already per-frame deltas, so a fixed 0.02 stands in for
						// deltaTime.
						xDeg += Input.GetAxis("Mouse X")*xSpeed*0.02f;
						yDeg -= Input.GetAxis("Mouse Y")*ySpeed*0.02f;
				       
				        yDeg = ClampAngle(yDeg, yMinLimit, yMaxLimit);
					    
					    desiredRotation = Quaternion.Euler(yDeg, xDeg, 0f);
					    currentRotation = MainCamera.transform.rotation;
					    
					    rotation = Quaternion.Lerp(currentRotation, desiredRotation,0.02f * zoomDampening);
					    MainCamera.transform.rotation = rotation;
					}else{
						yDeg = ClampAngle(yDeg, yMinLimit, yMaxLimit);
					    
					    desiredRotation = Quaternion.Euler(yDeg, xDeg, 0f);
					    currentRotation = MainCamera.transform.rotation;
					    
					    rotation = Quaternion.Lerp(currentRotation, desiredRotation,0.02f * zoomDampening*2f);
						MainCamera.transform.rotation = rotation;
					}
				break;
		}
	}
	
	/// <summary>
	/// Wraps the angle by 360 once, then clamps it. With limits -80..80, 370 becomes 10 and 200
	/// becomes 80.
	/// </summary>
	private static float ClampAngle(float angle, float min, float max) {
		if (angle < -360f) angle += 360f;
		if (angle > 360f) angle -= 360f;
		return Mathf.Clamp(angle, min, max);
	}
}
