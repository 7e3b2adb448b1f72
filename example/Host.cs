/*
 * The engine's part, played from typed commands: loads "GameScene", steps frames at a fixed step
 * while a command runs, and after each command writes what was drawn in the last frame (when it
 * changed) and the sounds played while the command ran.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public class Host
{
	/// <summary>
	/// One frame is 1/30 s, so a wait of 1 second steps 30 frames.
	/// </summary>
	public const float step = 1f / 30;

	readonly TextWriter m_output;
	/// <summary>
	/// Starts empty, so the first report prints "drawn:" only if something was drawn.
	/// </summary>
	string m_lastDrawn = string.Empty;

	/// <summary>The clips played while the last command ran.</summary>
	public List<string> heard = new List<string>();

	public Host(TextWriter output)
	{
		m_output = output;
		Input.Reset();
		GameScene.Register();
		// Register must come first, since LoadScene looks the scene up in its dictionary and fails
		// on an unregistered name.
		Engine.LoadScene("GameScene");
		// This drops the music that started during the build, so it is not reported as heard on
		// the first command.
		Engine.played.Clear();
	}

	/// <summary>Runs one command line; false for quit.</summary>
	public bool Run(string line)
	{
		// Missing arguments make the indexing below throw, and Run does not catch that.
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
			return true;
		// rest keeps the inner spaces, so point and show can name objects such as "Comet 1".
		string rest = line.Trim().Substring(words[0].Length).Trim();
		switch (words[0])
		{
			case "quit":
				return false;
			case "wait":
				Wait(Number(words[1]));
				break;
			case "key":
			case "button":
				// "key A+B 0.5" holds both keys for 0.5 s; with no time given, the keys are held
				// for one frame.
				Hold(words[0], words[1].Split('+'), words.Length > 2 ? Number(words[2]) : 0);
				break;
			case "axis":
				Input.SetAxis(words[1], Number(words[2]));
				Wait(Number(words[3]));
				Input.SetAxis(words[1], 0);
				break;
			case "mouse":
				Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
				Wait(0);
				break;
			case "point":
				GameObject target = GameObject.Find(rest);
				if (target == null)
					m_output.WriteLine("no active object named " + rest);
				else
				{
					Input.mousePosition = ScreenPoint(target);
					Wait(0);
				}
				break;
			case "click":
				// The press and the release fall in separate frames, so the button-down and
				// button-up states are each seen once.
				int button = words.Length > 1 ? int.Parse(words[1]) : 0;
				Input.SetMouseButton(button, true);
				Wait(0);
				Input.SetMouseButton(button, false);
				Wait(0);
				break;
			case "drag":
				Vector3 from = Input.mousePosition, to = new Vector3(Number(words[1]), Number(words[2]), 0);
				Input.SetMouseButton(0, true);
				Wait(0);
				// With the default 0.5 s, frames = 15. The lerp fraction reaches exactly 1 on the
				// last frame, so the mouse ends on the target.
				int frames = Math.Max(1, (int)Math.Round((words.Length > 3 ? Number(words[3]) : 0.5f) / step));
				for (int i = 1; i <= frames; i++)
				{
					Input.mousePosition = Vector3.Lerp(from, to, (float)i / frames);
					Engine.Step(step);
				}
				Input.SetMouseButton(0, false);
				Wait(0);
				break;
			case "show":
				Show(rest);
				break;
			case "joint":
				SkeletonWrapper skeleton = GameObject.Find("Skeleton").GetComponent<SkeletonWrapper>();
				skeleton.Feed(0, int.Parse(words[1]), new Vector3(Number(words[2]), Number(words[3]), Number(words[4])));
				Wait(0);
				break;
			default:
				m_output.WriteLine("unknown command: " + words[0]);
				break;
		}
		// Every command reports, even an unknown one or show.
		Report();
		return true;
	}

	static float Number(string word)
	{
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	/// <summary>Steps frames for that many seconds, at least one.</summary>
	public static void Wait(float seconds)
	{
		// A wait of 0.1 s rounds to 3 frames; 0.01 s rounds to 0 and is raised to one frame.
		for (int i = Math.Max(1, (int)Math.Round(seconds / step)); i > 0; i--)
			Engine.Step(step);
	}

	static void Hold(string kind, string[] names, float seconds)
	{
		foreach (string name in names)
			Press(kind, name, true);
		Wait(seconds);
		foreach (string name in names)
			Press(kind, name, false);
	}

	static void Press(string kind, string name, bool held)
	{
		if (kind == "key")
			Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), name), held);
		else
			Input.SetButton(name, held);
	}

	/// <summary>The screen point of the object's collider's centre, else of its position.</summary>
	public static Vector3 ScreenPoint(GameObject target)
	{
		BoxCollider box = target.GetComponent<BoxCollider>();
		// The collider's centre is moved into world space so that it takes the object's scale and
		// rotation into account; the screen depth is then dropped.
		Vector3 world = box != null ? target.transform.TransformPoint(box.center) : target.transform.position;
		Vector3 screen = Camera.main.WorldToScreenPoint(world);
		return new Vector3(screen.x, screen.y, 0);
	}

	void Show(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null)
		{
			m_output.WriteLine("no active object named " + name);
			return;
		}
		Transform t = go.transform;
		List<string> parts = new List<string> { string.Format("{0}: position {1} rotation {2} scale {3} active {4}", name, t.position, t.eulerAngles, t.lossyScale, go.active) };
		if (go.renderer != null)
			parts.Add(string.Format("renderer {0} material {1}", go.renderer.enabled ? "on" : "off", go.renderer.sharedMaterial == null ? "none" : go.renderer.sharedMaterial.name));
		if (go.animation != null)
			parts.Add("animation " + go.animation.playingClip);
		if (go.particleSystem != null)
			parts.Add("particles " + (go.particleSystem.isPlaying ? "playing" : "stopped"));
		if (go.audio != null)
			parts.Add(string.Format("audio {0} volume {1:0.##}", go.audio.isPlaying ? "playing" : "stopped", go.audio.volume));
		m_output.WriteLine(string.Join(", ", parts));
	}

	void Report()
	{
		List<string> lines = new List<string>();
		foreach (Drawn d in Engine.drawn)
			lines.Add(d.text != null ? "  box: " + d.text.Replace("\n", "\\n") : "  texture: " + d.texture);
		string drawn = string.Join("\n", lines);
		if (drawn != m_lastDrawn)
		{
			m_output.WriteLine("drawn:");
			if (drawn != string.Empty)
				m_output.WriteLine(drawn);
			m_lastDrawn = drawn;
		}
		// heard is replaced after every command, not added to, and the engine's list is then
		// emptied.
		heard = new List<string>(Engine.played);
		Engine.played.Clear();
		foreach (string clip in heard)
			m_output.WriteLine("  sound: " + clip);
	}
}
