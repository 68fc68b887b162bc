// Stand-in for the ad service that GameMaster's banner calls reach: it prints what it would show.
using UnityEngine;

public static class AdBanner
{
	public static void Show() { Host.Print("ad: banner shown"); }

	public static void Hide() { Host.Print("ad: banner hidden"); }

	public static void ShowFull() { Host.Print("ad: full-screen banner shown"); }
}
