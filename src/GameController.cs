/*
 * Runs one battle level. Awake reads the level's key=value text resource into player HP, ammo,
 * enemy counts and night mode, and derives an enemy HP pool from those counts. Each Update counts
 * down per-type spawn timers and spawns enemies from the remaining counts into per-type lists,
 * with a cap on how many of each type are alive at once. It may then launch a rescue plane and
 * shake the camera. Other scripts reach the instance through staticScript: they remove dead
 * enemies from the lists and set HP, and the HP setters end the game through CloseGame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using TickedPriorityQueue;

public class GameController : MonoBehaviour {

	public const int HealthMaxValue = 100;

	public Transform prefabEnemy;
	public Transform prefabTank;
	public Transform prefabHelicopterGun;
	public Transform prefabHelicopterRocket;
	public Transform prefabBoat;
	public Transform prefabHelicopterTransport;
	public Transform attackEffect;
	public Transform attackEffectSmall;

	/// <summary>
	/// Starts at zero, so soldiers may spawn on the first frame.
	/// </summary>
	float timeToAddSoldier;
	
	/// <summary>
	/// Assigned in Start, and every static member reads through it, so those members need Start to
	/// have run first.
	/// </summary>
	public static GameController staticScript;
	public Transform mainCamera;
	
	public int hp;
	public int hpMax;
	public int enemyHP;
	public int enemyHPMax;
	
	public int BulletNumber;
	public int ProjectileNumber;
	public int MissileNumber;
	
	public int BulletNumberMax;
	public int ProjectileNumberMax;
	public int MissileNumberMax;
	
	/// <summary>
	/// Enemies still waiting to spawn, not enemies alive; each spawn decrements its count.
	/// </summary>
	public int SoldierNumber; 
	public int TankNumber; 
	public int HelicopterGunNumber; 
	public int HelicopterRocketNumber; 
	public int HelicopterTransportNumber; 
	public int BoatNumber;
	
	public int FlareNumber;
	
	public Transform AirPlane;
	public bool AirPlaneActive = false;
	public int numberRescue;
	
	/// <summary>
	/// Starts at zero, so the first rescue can launch as soon as its HP threshold is crossed.
	/// </summary>
	float timeNextRescue;

	/// <summary>
	/// Enemies currently alive, per type. These counts cap spawning, so other scripts must remove
	/// dead enemies through the Remove methods. listJet holds the rocket helicopters.
	/// </summary>
	private List<Transform> listEnemy = new List<Transform>();
	private List<Transform> listTank = new List<Transform>();
	private List<Transform> listJet = new List<Transform>();
	private List<Transform> listHelicopter = new List<Transform>();
	private List<Transform> listBoat = new List<Transform>();
	private List<Transform> listHelicopterTransport = new List<Transform>();
	
	public Transform attackEffectPos;
	
	/// <summary>
	/// Initial delays before the first timed wave; a low alive count can trigger a wave earlier.
	/// </summary>
	float timeToAddTank = 5f;
	float timeToAddJet = 10f;
	float timeToAddHelicopterGun = 12f;
	float timeToAddHelicopterRocket = 15f;
	float timeToAddBoat = 15f;
	float timeToAddHelicopterTransport = 30f;
	
	/// <summary>
	/// Camera rest position captured in Start; shaking jitters around it and restores it.
	/// </summary>
	Vector3 originPosition;
	public float shake_intensity = 0;
	
	public GameObject MenuObject;
    public GameObject InputObject;
	
	private int isNightMode;

	void Awake() {
		// Awake runs before Start, so level data and the InputController maxima are set before
		// play begins.
		loadDataFromFile(GameMaster.GameLevel);
	}

	public void loadDataFromFile(int level) {
		// The level number is zero-padded to two digits, e.g. level 3 loads "Data/Level/level_03".
		// If no such resource exists, txt is null and the next line throws.
		TextAsset txt = Resources.Load("Data/Level/"+string.Format("level_{0:00}", level)) as TextAsset;
		string line = string.Empty;

		StringReader strReader = new StringReader(txt.text);

		// Enemy and flare counts are reset so keys missing from the file mean none; hp, ammo and
		// night mode keep their earlier values instead.
		SoldierNumber = 0;
		TankNumber = 0;
		HelicopterGunNumber = 0;
		HelicopterRocketNumber = 0;
		HelicopterTransportNumber = 0;
		BoatNumber = 0;
		
		FlareNumber = 0; 

		// Each line is split on '=' and only the key is trimmed. Unknown keys and blank lines are
		// ignored, and a repeated key keeps its last value. A known key with no '=' throws when
		// parts[1] is read.
		while((line = strReader.ReadLine()) != null) {
			string[] parts = line.Split('=');

			parts[0] = parts[0].Trim();
			
			if(parts[0].Equals("hp")) {
				hp = int.Parse(parts[1]);
			} else if(parts[0].Equals("Bullet")) {
				BulletNumber = int.Parse(parts[1]);
			} else if(parts[0].Equals("Projectile")) {
				ProjectileNumber = int.Parse(parts[1]);
			} else if(parts[0].Equals("Missile")) {
				MissileNumber = int.Parse(parts[1]);
			} else if(parts[0].Equals("Soldier")) {
				SoldierNumber = int.Parse(parts[1]);
			} else if(parts[0].Equals("Tank")) {
				TankNumber = int.Parse(parts[1]);
			} else if(parts[0].Equals("HelicopterGun")) {
				HelicopterGunNumber = int.Parse(parts[1]);
			} else if(parts[0].Equals("HelicopterRocket")) {
				HelicopterRocketNumber = int.Parse(parts[1]);
			} else if(parts[0].Equals("HelicopterTransport")) {
				HelicopterTransportNumber = int.Parse(parts[1]);
			} else if(parts[0].Equals("Boat")) {
				BoatNumber = int.Parse(parts[1]);
			} else if(parts[0].Equals("Flare")) {
				FlareNumber = int.Parse(parts[1]);
			} else if(parts[0].Equals("Nightime")) {
				isNightMode = int.Parse(parts[1]);
			}
		}

		strReader.Close();
		
		// The loaded values become the caps that the HP and ammo setters clamp to.
		hpMax = hp;
		
		BulletNumberMax = BulletNumber;
		ProjectileNumberMax = ProjectileNumber;
		MissileNumberMax = MissileNumber;
		
		// Weights per enemy: soldier 1, tank 5, gun helicopter 10, rocket helicopter 15, boat 5;
		// transport helicopters add nothing. Example: 10 soldiers, 2 tanks and 1 rocket helicopter
		// give 10 + 10 + 15 = 35.
		enemyHP = SoldierNumber + TankNumber * 5 + HelicopterGunNumber * 10 + HelicopterRocketNumber * 15 + BoatNumber * 5;
		enemyHPMax = enemyHP;
		
		InputController.HPPlayerMax = hpMax;
		InputController.HPEnemyMax = enemyHPMax;
		
		InputController.MissileNumber = MissileNumber;
		InputController.FlareNumber = FlareNumber;
	}

	void Start () {
		staticScript = this;
		GameMaster.HideBanner();
		originPosition = mainCamera.transform.position;
		  
		WeaponController.InitBullet();
	}
	
	public static Transform MainCamera
	{
		get
		{
			return staticScript.mainCamera;
		}
		set
		{
			staticScript.mainCamera = value;
		}
	}
		
	void Update () {
		// A soldier wave starts when the timer expires or fewer than 2 are alive, but only while
		// fewer than 4 are alive. It spawns up to 3, stopping at 4 alive or when none remain.
		// Example: 1 alive and 5 remaining gives 3 spawned, 4 alive and 2 remaining.
		timeToAddSoldier -= Time.deltaTime;
		
		if(SoldierNumber > 0) {
			if(timeToAddSoldier <= 0f || listEnemy.Count < 2) {
				if(listEnemy.Count < 4) {
					timeToAddSoldier = 10f;
					
					// The list is rebuilt each wave and each used point is removed, so one wave
					// never puts two soldiers on the same point.
					List<Vector3> posList = new List<Vector3>() 	
					{
						new Vector3(-9.926315f,-2.841449f,-78.26662f),
						new Vector3(19.72004f,-2.918719f,-78.88839f),
						new Vector3(35.60103f,-2.8441f,-78.0932f),
						new Vector3(80.67205f,-1.288837f,-52.54144f),
						new Vector3(9.568062f,5.494715f,86.65244f),
						new Vector3(-27.7901f,5.494715f,86.65244f),
						new Vector3(-81.63272f,-0.7559905f,7.146214f),
						new Vector3(-82.11991f,-0.3148677f,-44.54465f),
					};
					
					for(int i = 0; i < 3; i++) {
						if(SoldierNumber <= 0 || listEnemy.Count >= 4) {
							break;
						} else {
							int rand = UnityEngine.Random.Range(40,60);
							int randAngle = UnityEngine.Random.Range(0, 360);
							int posIndex = UnityEngine.Random.Range(0, posList.Count);
							Transform t = (Transform) Instantiate (prefabEnemy, posList[posIndex], Quaternion.identity);
							
							// Turns the new enemy to face the camera's current position.
							Vector3 dir = (mainCamera.transform.position - posList[posIndex]).normalized;
							t.forward = dir;
							
							posList.RemoveAt(posIndex);
							
							t.gameObject.tag = "Soldier";
							t.gameObject.layer = 9;
							
							listEnemy.Add(t);
							
							SoldierNumber--;
						}
					}
				}
			}
		}

		timeToAddTank -= Time.deltaTime;
		
		if(TankNumber > 0) {
			// Same wave rule as soldiers, but waves are of up to 2 and at most 3 tanks are alive,
			// on a 15 second timer.
			if(timeToAddTank <= 0f || listTank.Count < 2) {
				if(listTank.Count < 3) {
					timeToAddTank = 15f;
					
					
					List<Vector3> posList = new List<Vector3>() 	
					{
						new Vector3(-29.42713f,-1.960482f,-72.27892f),
						new Vector3(29.00121f,-2.336796f,-72.27892f),
						new Vector3(64.71032f,-0.1330485f,15.36002f),
						new Vector3(7.333107f,5.053014f,80.28059f),
						new Vector3(-42.31649f,1.460909f,55.09612f),
						new Vector3(-61.57039f,-1.098485f,0.30021f),
						new Vector3(-61.57039f,-1.024598f,-42.56722f),
					};
					
					for(int i = 0; i < 2; i++) {
						if(TankNumber <= 0 || listTank.Count >= 3) {
							break;
						} else {
							int rand = UnityEngine.Random.Range(50,60);
							int randAngle = UnityEngine.Random.Range(0, 360);
							int posIndex = UnityEngine.Random.Range(0, posList.Count);
							Transform t = (Transform) Instantiate (prefabTank, posList[posIndex], Quaternion.identity);
							
							Vector3 dir = (mainCamera.transform.position - posList[posIndex]).normalized;
							t.forward = dir;
							
							posList.RemoveAt(posIndex);
							
							t.gameObject.tag = "Vehicle";
							t.gameObject.layer = 9;
							
							listTank.Add(t);
							
							TankNumber--;
						}
					}
				}
			}
		}

		timeToAddBoat -= Time.deltaTime;
		
		if(BoatNumber > 0) {
			if(timeToAddBoat <= 0f || listBoat.Count < 2) {
				if(listBoat.Count < 3) {
					timeToAddBoat = 15f;
					
					for(int i = 0; i < 2; i++) {
						if(BoatNumber <= 0 || listBoat.Count >= 3) {
							break;
						} else {
							int rand = UnityEngine.Random.Range(50,80);
							int randAngle = UnityEngine.Random.Range(0, 360);
                            // Placed on a ring around the origin, with radius 50 to 79 and angle
                            // in whole degrees, at a fixed height. Example: radius 60 at 90
                            // degrees gives about (0, -1.9, 60).
                            Transform t = (Transform) Instantiate (prefabBoat, new Vector3(rand*Mathf.Cos(randAngle*Mathf.Deg2Rad), -1.9f, rand*Mathf.Sin(randAngle*Mathf.Deg2Rad)), Quaternion.identity);
							
							t.gameObject.tag = "Vehicle";
							t.gameObject.layer = 9;
							
							listBoat.Add(t);
							
							BoatNumber--;
						}
					}
				}
			}
		}
		
		timeToAddHelicopterGun -= Time.deltaTime;
		
		if(HelicopterGunNumber > 0) {
			if(timeToAddHelicopterGun <= 0f || listHelicopter.Count < 2) {
				// This check matches the outer one, so while fewer than two are alive a helicopter
				// spawns every frame whatever the timer, until two are alive or none remain.
				if(listHelicopter.Count < 2) {
					timeToAddHelicopterGun = 15f;
					
					for(int i = 0; i < 1; i++) {
						if(HelicopterGunNumber <= 0 || listHelicopter.Count >= 2) {
							break;
						} else {
							int rand = UnityEngine.Random.Range(55,80);
							int randAngle = UnityEngine.Random.Range(0, 360);
							Transform t = (Transform) Instantiate (prefabHelicopterGun, new Vector3(rand*Mathf.Cos(randAngle*Mathf.Deg2Rad), UnityEngine.Random.Range(4f, 12f), rand*Mathf.Sin(randAngle*Mathf.Deg2Rad)), Quaternion.identity);
							
							t.gameObject.tag = "Vehicle";
							t.gameObject.layer = 9;
							
							listHelicopter.Add(t);
							
							HelicopterGunNumber--;
						}
					}
				}
			}
		}
		
		timeToAddHelicopterRocket -= Time.deltaTime;
		
		if(HelicopterRocketNumber > 0) {
			// Rocket helicopters follow the same rule as gun helicopters but are tracked in
			// listJet and fly between heights 8 and 10.
			if(timeToAddHelicopterRocket <= 0f || listJet.Count < 2) {
				if(listJet.Count < 2) {
					timeToAddHelicopterRocket = 15f;
					
					for(int i = 0; i < 1; i++) {
						if(HelicopterRocketNumber <= 0 || listJet.Count >= 2) {
							break;
						} else {
							int rand = UnityEngine.Random.Range(55,80);
							int randAngle = UnityEngine.Random.Range(0, 360);
							Transform t = (Transform) Instantiate (prefabHelicopterRocket, new Vector3(rand*Mathf.Cos(randAngle*Mathf.Deg2Rad), UnityEngine.Random.Range(8f, 10f), rand*Mathf.Sin(randAngle*Mathf.Deg2Rad)), Quaternion.identity);
							
							t.gameObject.tag = "Vehicle";
							t.gameObject.layer = 9;
							
							listJet.Add(t);
							
							HelicopterRocketNumber--;
						}
					}
				}
			}
		}
		
		timeToAddHelicopterTransport -= Time.deltaTime;
		
		if(HelicopterTransportNumber > 0) {
			// Unlike the other types, all three must hold: the timer has expired, no transport is
			// alive, and fewer than 5 soldiers are alive.
			if(timeToAddHelicopterTransport <= 0f && listHelicopterTransport.Count < 1 && listEnemy.Count < 5) {
				timeToAddHelicopterTransport = 30f;
				
				for(int i = 0; i < 1; i++) {
					if(HelicopterTransportNumber <= 0 || listHelicopterTransport.Count >= 1) {
						break;
					} else {
						int rand = UnityEngine.Random.Range(120,150);
						int randAngle = UnityEngine.Random.Range(0, 360);
						Transform t = (Transform) Instantiate (prefabHelicopterTransport, new Vector3(rand*Mathf.Cos(randAngle*Mathf.Deg2Rad), UnityEngine.Random.Range(8f, 12f), rand*Mathf.Sin(randAngle*Mathf.Deg2Rad)), Quaternion.identity);
						
						rand = UnityEngine.Random.Range(20,30);
						randAngle = UnityEngine.Random.Range(0, 360);
						
						// The landing point lies 20 to 29 units from the origin at the spawn
						// height. Both the steering component and HelicopterTransport receive it,
						// so movement and the transport's own logic share one target.
						Vector3 landingPos = new Vector3(rand*Mathf.Cos(randAngle*Mathf.Deg2Rad), t.transform.position.y, rand*Mathf.Sin(randAngle*Mathf.Deg2Rad));
						
						t.GetComponent<SimpleSteer.SteerArrive>().Target = landingPos;
						
						t.GetComponent<HelicopterTransport>().targetPos = landingPos;
						
						t.gameObject.tag = "Vehicle";
						t.gameObject.layer = 9;
						
						listHelicopterTransport.Add(t);
						
						HelicopterTransportNumber--;
					}
				}
			}
		}

        timeNextRescue -= Time.deltaTime;

        // && binds tighter than ||: the first rescue needs hp below a third of hpMax, the second
        // below a fifth. With integer division and hpMax 100, these thresholds are 33 and 20.
        // After two rescues no more are tried.
        if (hp < hpMax / 3 && numberRescue == 0 || hp < hpMax / 5 && numberRescue == 1)
        {
            if (!AirPlaneActive && timeNextRescue < 0)
            {
                // The first roll launches the plane with chance 1 in 2 and the second with chance
                // 1 in 3. numberRescue rises even when the roll fails, so a failed roll uses up
                // that rescue.
                int airPlaneType = 1;
                if (numberRescue == 0)
                {
                    airPlaneType = Random.Range(0, 2);
                }
                else
                {
                    airPlaneType = Random.Range(0, 3);
                }
                numberRescue++;
                if (airPlaneType == 0)
                {
                    // Blocks further launches until SetAirPlaneActive(false) is called; the 30
                    // second wait is set only when a plane actually launches.
                    AirPlaneActive = true;
                    timeNextRescue = 30;
                    AirPlane.gameObject.SetActive(true);
                    AirPlane.position = new Vector3(100, 30, -25);
                    AirPlane.GetComponent<AirPlaneRescue>().isRescue = false;
                    AirPlane.GetComponent<AirPlaneRescue>().from = new Vector3(100, 30, -25);
                    AirPlane.GetComponent<AirPlaneRescue>().calculateTarget();
                }
            }
        }

        if (shake_intensity > 0) Shaking();
	}

	/// <summary>
	/// These accessors return the live lists themselves, so callers see and can change the
	/// controller's own lists.
	/// </summary>
	public static List<Transform> ListEnemy()
	{
		return staticScript.listEnemy;
	}
	
	public static List<Transform> ListHelicopter()
	{
		return staticScript.listHelicopter;
	}
		
	public static List<Transform> ListHelicopterTransport()
	{
		return staticScript.listHelicopterTransport;
	}
	
	public static List<Transform> ListJet()
	{
		return staticScript.listJet;
	}
	
	public static List<Transform> ListTank()
	{
		return staticScript.listTank;
	}
	
	/// <summary>
	/// List.Remove does nothing when the transform is not in the list, so removing an enemy twice
	/// does no harm.
	/// </summary>
	public static void RemoveEnemy(Transform t)
	{
		staticScript.listEnemy.Remove(t);
	}

	public static void RemoveHelicopter(Transform t)
	{
		staticScript.listHelicopter.Remove(t);
	}
	
	public static void RemoveHelicopterTransport(Transform t)
	{
		staticScript.listHelicopterTransport.Remove(t);
	}

	public static void RemoveJet(Transform t)
	{
		staticScript.listJet.Remove(t);
	}
	
	public static void RemoveTank(Transform t)
	{
		staticScript.listTank.Remove(t);
	}
	
	public static void RemoveBoat(Transform t)
	{
		staticScript.listBoat.Remove(t);
	}
	
	public static int HP
	{
		get
		{
			return staticScript.hp;
		}
		set
		{
			// Only the fall from positive to zero or below ends the game, so later hits do not
			// start a second menu coroutine.
			int before = staticScript.hp;
			staticScript.hp = value;
			
			// Only the fall to zero closes the game; hits taken before the menu shows do not close it again.
			if(staticScript.hp <= 0) {
				if(before > 0) CloseGame(3f, false);
			} else if(staticScript.hp > staticScript.hpMax) {
				staticScript.hp = staticScript.hpMax;
			}
		}
	}

	public static int EnemyHP
	{
		get
		{
			return staticScript.enemyHP;
		}
		set
		{
			// Ends the game as a win only on the transition to zero or below. This value is not
			// clamped to its maximum.
			int before = staticScript.enemyHP;
			staticScript.enemyHP = value;
			
			if(staticScript.enemyHP <= 0) {
				if(before > 0) CloseGame(3f, true);
			}
		}
	}
	
	
	public static int HPMax
	{
		get
		{
			return staticScript.hpMax;
		}
		// Changing the maximum does not clamp the current hp; the next HP write does.
		set
		{
			staticScript.hpMax = value;
		}
	}
	
	public static int EnemyHPMax
	{
		get
		{
			return staticScript.enemyHPMax;
		}
		set
		{
			staticScript.enemyHPMax = value;
		}
	}
	
	public static int BulletNumberValue
	{
		get
		{
			return staticScript.BulletNumber;
		}
		// Ammo setters clamp only above the loaded maximum; zero or negative values are stored as
		// given.
		set
		{
			staticScript.BulletNumber = value;
			
			if(staticScript.BulletNumber > staticScript.BulletNumberMax) {
				staticScript.BulletNumber = staticScript.BulletNumberMax;
			}
		}
	}
	
	public static int ProjectileNumberValue
	{
		get
		{
			return staticScript.ProjectileNumber;
		}
		set
		{
			staticScript.ProjectileNumber = value;
			
			if(staticScript.ProjectileNumber > staticScript.ProjectileNumberMax) {
				staticScript.ProjectileNumber = staticScript.ProjectileNumberMax;
			}
		}
	}
	
	public static int MissileNumberValue
	{
		get
		{
			return staticScript.MissileNumber;
		}
		set
		{
			staticScript.MissileNumber = value;
			
			if(staticScript.MissileNumber > staticScript.MissileNumberMax) {
				staticScript.MissileNumber = staticScript.MissileNumberMax;
			}
		}
	}
	
	
	public static int FlareNumberValue
	{
		get
		{
			return staticScript.FlareNumber;
		}
		// Flares have no cap.
		set
		{
			staticScript.FlareNumber = value;
		}
	}
	
	public static int IsNightMode
	{
		get
		{
			return staticScript.isNightMode;
		}
		set
		{
			staticScript.isNightMode = value;
		}
	}
			
	public static void SetAirPlaneActive(bool value) {
		staticScript.AirPlaneActive = value;
	}
	
	public static void showEnemyAttackEffect() {
		// The effect is parented to the camera so it stays in view, at a fixed local offset and
		// rotation.
		Transform effect = (Transform) Instantiate(staticScript.attackEffect, staticScript.mainCamera.transform.position, Quaternion.identity);
		effect.transform.parent = staticScript.mainCamera;
		effect.transform.localPosition = new Vector3(-0.01036239f,-0.4515514f,0.3923091f);
		effect.transform.localRotation = Quaternion.Euler( new Vector3(0, 229.9f, 0));
	}
	
	public static void showEnemyAttackEffectSmall() {
		Transform effect = (Transform) Instantiate(staticScript.attackEffectSmall, staticScript.mainCamera.transform.position, Quaternion.identity);
		effect.transform.parent = staticScript.mainCamera;
		effect.transform.localPosition = new Vector3(-0.01036239f,-0.4515514f,0.3923091f);
		effect.transform.localRotation = Quaternion.Euler( new Vector3(0, 229.9f, 0));
	}
	
    void Shaking()
    {
        // Each frame picks a fresh offset within 0.2 units of the rest position. shake_intensity
        // works as seconds remaining and is reduced by frame time.
        mainCamera.transform.position = originPosition + Random.insideUnitSphere * 0.2f;
        shake_intensity -= Time.deltaTime;
        if (shake_intensity<=0)
        {
            // Restores the exact rest position when the shake ends, so no offset is left behind.
            mainCamera.transform.position = originPosition;
        }
    }
    public void Shake(float shakeItensity)
    {
        // Overwrites the remaining time, so a new shake can shorten one that is still running.
        shake_intensity = shakeItensity;
    }
	
	public static void ShakingCamera(float time)
	{
		staticScript.Shake(time);
	}
	
	public static void CloseGame(float delay, bool win) {
		// A win saves the best score and unlocks the next level if this was the highest unlocked
		// one, up to level 45. The menu gets status 1 for a win and 2 for a loss.
		if(win) {
			staticScript.SaveMaxScore(GameMaster.GameLevel, InputController.Score);

            if (GameMaster.GameLevel == GameMaster.UnlockLevel && GameMaster.UnlockLevel<45) {
                GameMaster.UnlockLevel++;
            }
			GameMaster.ShowFullBanner();
			
            staticScript.StartCoroutine(staticScript.IEShowMenu(delay, 1));
		} else {
			GameMaster.ShowBanner();
            staticScript.StartCoroutine(staticScript.IEShowMenu(delay, 2));
		}
	}
	
	IEnumerator IEShowMenu(float delay, int status) {
        // Input is disabled at once, and the menu appears after the delay. WaitForSeconds uses
        // scaled time, so timeScale is set to zero only after the wait.
        InputObject.SetActive(false);
		yield return new WaitForSeconds(delay);
        Time.timeScale = 0.0f;
        MenuObject.GetComponent<PauseMenu>().PauseStatus = status;
        MenuObject.SetActive(true);
	}
	
	public void SaveMaxScore(int level, int score) {
		// The key is per level, e.g. "max_score_level_7"; the stored score is overwritten only by
		// a higher one.
		int storedScore = EncryptedPlayerPrefs.GetInt("max_score_level_"+level.ToString());
		
		if(score > storedScore) {
			EncryptedPlayerPrefs.SetInt("max_score_level_"+level.ToString(), score);
		}
	}
}
