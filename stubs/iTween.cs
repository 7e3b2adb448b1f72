/*
 * Stand-in for iTween, written from the scripts' calls: Hash pairs up its arguments, and RotateBy
 * adds a component that turns the object by the given revolutions about "x", "y" or "z" in its own
 * space over "time" seconds, again and again when "loopType" is "loop". Every ease is linear here.
 */
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 m_revolutions;
	float m_time, m_elapsed;
	bool m_loop;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void RotateBy(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.m_revolutions = new Vector3(Number(args, "x"), Number(args, "y"), Number(args, "z"));
		tween.m_time = Number(args, "time");
		tween.m_loop = "loop".Equals(args["loopType"]);
	}

	static float Number(Hashtable args, string key)
	{
		return args[key] == null ? 0 : Convert.ToSingle(args[key]);
	}

	void Update()
	{
		float step = m_time <= 0 ? 1 : Math.Min(Time.deltaTime, m_time - m_elapsed) / m_time;
		transform.Rotate(m_revolutions * (360 * step));
		m_elapsed += Time.deltaTime;
		if (m_loop && m_elapsed >= m_time)
			m_elapsed -= m_time;
		else if (m_elapsed >= m_time)
			Destroy(this);
	}
}
