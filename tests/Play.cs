/*
 * Test helpers: start the game the way the start does (a fresh "GameScene" and the game's static
 * fields back at their first values), drive it with the start's commands, and read what was drawn,
 * what played and where things are.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	static readonly List<(FieldInfo field, object value)> s_statics = FirstStatics();
	static Host s_host;
	static readonly List<string> s_heard = new List<string>();

	static List<(FieldInfo, object)> FirstStatics()
	{
		List<(FieldInfo, object)> statics = new List<(FieldInfo, object)>();
		foreach (Type t in typeof(GameScript).Assembly.GetTypes())
		{
			if (t.ContainsGenericParameters)
				continue;
			RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly)
					statics.Add((f, f.GetValue(null)));
		}
		return statics;
	}

	public static void Start(bool debug = false, bool installation = false, bool skipSplash = false)
	{
		foreach ((FieldInfo field, object value) in s_statics)
			field.SetValue(null, value);
		GameScene.debug = debug;
		GameScene.installation = installation;
		GameScene.skipSplash = skipSplash;
		s_host = new Host(TextWriter.Null);
		Do("wait 0.1");
	}

	/// <summary>Space on the title, Escape to skip the story, Space on its last page.</summary>
	public static void ToPlay()
	{
		Do("key Space", "wait 1.5", "key Escape", "wait 2", "key Space", "wait 2.5");
		Assert.True(GlobalScript.inputEnabled && GameScript.startTime);
	}

	public static void Do(params string[] commands)
	{
		s_heard.Clear();
		foreach (string command in commands)
		{
			s_host.Run(command);
			s_heard.AddRange(s_host.heard);
		}
	}

	/// <summary>The clips played during the last Do.</summary>
	public static List<string> Heard { get { return s_heard; } }

	public static bool Drawn(string textOrTexture)
	{
		return Engine.drawn.Any(d => d.text == textOrTexture || d.texture == textOrTexture);
	}

	public static bool DrawnStarting(string text)
	{
		return Engine.drawn.Any(d => d.text != null && d.text.StartsWith(text));
	}

	public static void Mouse(float x, float y)
	{
		Do(FormattableString.Invariant($"mouse {x} {y}"));
	}

	/// <summary>The command that moves the mouse onto the object's collider.</summary>
	public static string Aim(Component c)
	{
		Vector3 p = Host.ScreenPoint(c.gameObject);
		return FormattableString.Invariant($"mouse {p.x} {p.y}");
	}

	public static void Point(Component c)
	{
		Do(Aim(c));
	}

	public static void PointAt(Vector3 world)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(world);
		Mouse(p.x, p.y);
	}

	/// <summary>The centre of a title button, counted from 0, in mouse coordinates.</summary>
	public static void PointButton(int i)
	{
		float[] left = { 0.03f, 0.23f, 0.43f, 0.708f };
		Mouse(Screen.width * (left[i] + 0.1f), Screen.height * (1 - 0.83f));
	}

	public static PlanetScript Manufactured { get { return InterfaceScript.manufacturedPlanet; } }
	public static PlanetScript Natural { get { return InterfaceScript.naturalPlanet; } }

	public static InteractiveObject On(PlanetScript planet, string name)
	{
		return planet.m_attachedObjects.OfType<InteractiveObject>().First(o => o.name == name);
	}

	public static InteractiveObject[] On(PlanetScript planet, ObjectType type)
	{
		return planet.m_attachedObjects.OfType<InteractiveObject>().Where(o => o.m_type == type && o.tag != "inhabitant").ToArray();
	}

	/// <summary>Picks the object up and drops it over the back planet.</summary>
	public static void Carry(InteractiveObject o)
	{
		Do(Aim(o), "click", "wait 0.3", "point " + PlanetScript.BackPlanet.name, "wait 0.2", "click", "wait 1");
	}

	/// <summary>Picks the natural object up and drops it on the building, then waits out the transform.</summary>
	public static void Transform(InteractiveObject natural, InteractiveObject building)
	{
		Do(Aim(natural), "click", "wait 0.3");
		Do(Aim(building), "wait 0.2", "click", "wait 5");
	}

	public static void SwitchPlanets()
	{
		Do("key Tab", "wait 4.5");
	}

	/// <summary>Play with a frog carried over to the manufactured planet, in front again.</summary>
	public static InteractiveObject FrogOnTheManufacturedPlanet()
	{
		Start();
		ToPlay();
		SwitchPlanets();
		InteractiveObject frog = On(Natural, "Frog");
		Carry(frog);
		SwitchPlanets();
		return frog;
	}

	public static GameObject Clone(string name)
	{
		return GameObject.Find(name + "(Clone)");
	}
}
