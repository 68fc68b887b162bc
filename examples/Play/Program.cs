// The host: starts at the title scene and runs one typed command a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Host.Load(0);
		string line;
		while ((line = Console.ReadLine()) != null) Run(line);
	}

	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	public static void Run(string line)
	{
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		switch (w[0])
		{
			case "frames": Host.Frames(int.Parse(w[1])); break;
			case "mouse": Host.Mouse(F(w[1]), F(w[2])); break;
			case "down": Host.Button(int.Parse(w[1]), true); break;
			case "up": Host.Button(int.Parse(w[1]), false); break;
			case "key": Host.Key(Enum.Parse<KeyCode>(w[1]), true); break;
			case "unkey": Host.Key(Enum.Parse<KeyCode>(w[1]), false); break;
			case "touch": Host.Touch(int.Parse(w[1]), F(w[2]), F(w[3])); break;
			case "lift": Host.Lift(int.Parse(w[1])); break;
			case "platform": Application.platform = w[1] == "android" ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer; break;
			case "scene": Host.Load(int.Parse(w[1])); break;
			case "screen": foreach (var d in Host.Drawn) Console.WriteLine(d); break;
			case "objects": foreach (var o in Host.Objects.Where(o => o.transform.parent == null)) Show(o.transform, ""); break;
			default: Console.WriteLine("unknown command: " + w[0]); break;
		}
	}

	static void Show(Transform t, string indent)
	{
		var go = t.gameObject;
		if (!go.activeInHierarchy) return;
		string line = indent + go.name + " tag=" + go.tag + " layer=" + go.layer + " pos=" + t.position;
		if (go.GetComponent<TextMesh>() is TextMesh text) line += " text=\"" + text.text + "\"";
		if (go.GetComponent<Animation>() is Animation anim && anim.playing != null) line += " animation=" + anim.playing;
		if (go.GetComponent<Light>() is Light light) line += " light=" + light.intensity.ToString("0.00", CultureInfo.InvariantCulture);
		Console.WriteLine(line);
		foreach (var k in Host.Objects.Where(o => o.transform.parent == t).ToList()) Show(k.transform, indent + "  ");
	}
}
