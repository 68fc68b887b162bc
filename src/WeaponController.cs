/*
 * Keeps one static instance, set in Start. Its static methods switch the active gun in listGun,
 * fire it, and launch missiles, flares and grenades. Ammo counts live in GameController and are
 * copied to InputController's display values after each change. The gun and gundouble styles share
 * BulletNumberValue, while the cannon uses ProjectileNumberValue. Every static method goes through
 * staticScript, so Start must run before any of them is called.
 */
using UnityEngine;

public class WeaponController : MonoBehaviour 
{
	public enum GunStyle{gun, cannon, gundouble};
	/// <summary>
	/// This is an index into listGun, and the GunStyle values gun=0, cannon=1 and gundouble=2 are
	/// used as the indices.
	/// </summary>
	public int gunSelectedIndex = (int) GunStyle.gun;			
	public Transform[] listGun = new Transform[5];			
	/// <summary>
	/// Only the first maxGunNumber entries are cycled and toggled, so listGun must hold at least
	/// that many.
	/// </summary>
	public int maxGunNumber = 3;						
	public Transform PrefabMissile; 
	public Transform PrefabLuudan;
	public Transform PrefabFlare;
	public Transform camera;				
	public Transform GunRocket;
	public static WeaponController staticScript;
	
	
	void Start () 
	{
		staticScript = this;
	}
	
	public static void InitBullet()
	{
		InputController.BulletNumber = GameController.BulletNumberValue;
		InputController.MissileNumber = GameController.MissileNumberValue;
	}
	
	public static void UpdateAmmoNumber()
	{
		// The displayed count depends on the selected gun: bullets for gun and gundouble,
		// projectiles for the cannon.
		if (staticScript.gunSelectedIndex == (int) GunStyle.gun || staticScript.gunSelectedIndex == (int) GunStyle.gundouble)
		{
			InputController.BulletNumber = GameController.BulletNumberValue;
		}
		else 
		{
			InputController.BulletNumber = GameController.ProjectileNumberValue;
		}
		InputController.MissileNumber = GameController.MissileNumberValue;
	}
	
	public static void ChooseGun()
	{
		staticScript.gunSelectedIndex = (int) GunStyle.gun;
		// The selected gun is activated first, then every other gun up to maxGunNumber is hidden.
		staticScript.listGun[staticScript.gunSelectedIndex].gameObject.SetActive(true);
		for (int i=0; i<staticScript.maxGunNumber; i++)
		{
			if (i!=staticScript.gunSelectedIndex) staticScript.listGun[i].gameObject.SetActive(false);
		}
	}
	
	public static void ChangeWeapon()
	{
		staticScript.gunSelectedIndex++;
		// The index wraps past the last gun back to gun, so with maxGunNumber 3 it goes 0, 1, 2,
		// 0.
		if (staticScript.gunSelectedIndex >= staticScript.maxGunNumber)	staticScript.gunSelectedIndex = (int) GunStyle.gun;
		staticScript.listGun[staticScript.gunSelectedIndex].gameObject.SetActive(true);
		for (int i=0; i<staticScript.maxGunNumber; i++)
		{
			if (i!=staticScript.gunSelectedIndex) staticScript.listGun[i].gameObject.SetActive(false);
		}
		
		if (staticScript.gunSelectedIndex == (int) GunStyle.gun || staticScript.gunSelectedIndex == (int) GunStyle.gundouble)
		{
			InputController.BulletNumber = GameController.BulletNumberValue;
		}
		else if (staticScript.gunSelectedIndex == (int) GunStyle.cannon)
		{
			InputController.BulletNumber = GameController.ProjectileNumberValue;
		}
	}
	
	public static void ChooseCannon()
	{
		staticScript.gunSelectedIndex = (int) GunStyle.cannon;
		staticScript.listGun[staticScript.gunSelectedIndex].gameObject.SetActive(true);
		for (int i=0; i<staticScript.maxGunNumber; i++)
		{
			if (i!=staticScript.gunSelectedIndex) staticScript.listGun[i].gameObject.SetActive(false);
		}
	}
	
	public static void Fire()
	{
		if (staticScript.gunSelectedIndex == (int) GunStyle.gun || staticScript.gunSelectedIndex == (int) GunStyle.gundouble)
		{
			// The method fires only when ammo is left, and each call spends one bullet.
			if (GameController.BulletNumberValue > 0)
			{
				GameController.BulletNumberValue -= 1;
				staticScript.listGun[staticScript.gunSelectedIndex].GetComponent<Weapon>().Fire(); 
				InputController.BulletNumber = GameController.BulletNumberValue;
			}
		}
		else if (staticScript.gunSelectedIndex == (int) GunStyle.cannon)
		{	
			if (GameController.ProjectileNumberValue > 0)
			{
				GameController.ProjectileNumberValue -= 1;
				staticScript.listGun[staticScript.gunSelectedIndex].GetComponent<Weapon>().Fire(); 
				InputController.BulletNumber = GameController.ProjectileNumberValue;
			}
		}
	}
	
	//demo rocket
	public static void useRocket()
	{
		if (GameController.MissileNumberValue > 0)
		{
			GameController.MissileNumberValue -= 1;
			// GunRocket must carry a Rocket component. A missile is spent only while
			// MissileNumberValue is above zero.
			staticScript.GunRocket.GetComponent<Rocket>().Fire(); 
			InputController.MissileNumber = GameController.MissileNumberValue;
		}
	}
	
	public static void useFlare()
	{
		if (GameController.FlareNumberValue > 0)
		{
			GameController.FlareNumberValue -= 1;
			// The flare spawns 5 units in front of the camera and gets an instant velocity of 60
			// along the camera's forward, with mass ignored.
			Transform clone = Instantiate(staticScript.PrefabFlare, staticScript.camera.position + staticScript.camera.transform.forward * 5, Quaternion.identity) as Transform;
			clone.forward = staticScript.camera.forward;
			clone.GetComponent<Rigidbody>().AddForce(staticScript.camera.forward * 60, ForceMode.VelocityChange);
			InputController.FlareNumber = GameController.FlareNumberValue;
		}
	}
	
	public static void useGrenade()
	{
		RaycastHit hit;
		// The ray only hits layers 8 and 9.
		int layerMask = (1 << 8) | (1 << 9);
		//kiem tra vị tri mới

		Vector3 truongbanmoi;
		if (Physics.Raycast(staticScript.camera.position, staticScript.camera.forward, out hit, 50, layerMask))
		{
			// The grenade aims at the hit point if the ray hits within 50 units, and otherwise
			// straight along the camera's forward.
			truongbanmoi = (hit.point - staticScript.camera.position).normalized;
		}
		else truongbanmoi = staticScript.camera.forward;
		
		// The direction is then tilted 30 degrees upward, whichever way it faces.
		truongbanmoi = Quaternion.LookRotation(truongbanmoi) * (Quaternion.Euler(-30, 0, 0) * Vector3.forward);
			
		// The grenade spawns 0.5 to the left of and 0.5 below the camera.
		Transform clone = Instantiate(staticScript.PrefabLuudan, 
			staticScript.camera.position - staticScript.camera.transform.right*0.5f
				- staticScript.camera.transform.up*0.5f, Quaternion.identity) as Transform;
		clone.forward = truongbanmoi;
		
		// The push of 100 is a plain force, so the launch speed depends on the Rigidbody's mass.
		clone.GetComponent<Rigidbody>().AddForce(truongbanmoi * 100 );
	}
}
