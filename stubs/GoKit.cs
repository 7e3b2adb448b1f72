/*
 * Stand-in for GoKit, the tweening library the scripts call (Go, TweenConfig, EaseType,
 * AbstractTween), written from those calls: Go.to and Go.from tween a target's position,
 * localPosition, scale, a named Vector3 property or its renderer's material colour over a duration
 * with an ease, advanced by the engine stand-in once a frame after Update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This stub's EaseType has only three members, while GoKit's EaseType has many more, so scripts
/// that name any other ease type will not compile against it.
/// </summary>
public enum EaseType { Linear, CubicOut, CubicInOut }

public class TweenConfig
{
	internal readonly List<(string property, object end, bool relative)> m_properties = new List<(string, object, bool)>();
	internal EaseType m_ease = EaseType.Linear;
	internal Action<AbstractTween> m_onComplete;

	public TweenConfig position(Vector3 end, bool isRelative = false) { return vector3Prop("position", end, isRelative); }
	public TweenConfig localPosition(Vector3 end, bool isRelative = false) { return vector3Prop("localPosition", end, isRelative); }
	public TweenConfig scale(Vector3 end, bool isRelative = false) { return vector3Prop("localScale", end, isRelative); }

	public TweenConfig vector3Prop(string propertyName, Vector3 end, bool isRelative = false)
	{
		m_properties.Add((propertyName, end, isRelative));
		return this;
	}

	/// <summary>The colour of the target's renderer's material.</summary>
	public TweenConfig materialColor(Color end)
	{
		m_properties.Add((null, end, false));
		return this;
	}

	public TweenConfig setEaseType(EaseType ease)
	{
		m_ease = ease;
		return this;
	}

	public TweenConfig onComplete(Action<AbstractTween> action)
	{
		m_onComplete = action;
		return this;
	}
}

/// <summary>A running tween (GoKit's base class of its tweens; the one kind here).</summary>
public class AbstractTween
{
	internal object m_target;
	float m_duration, m_elapsed;
	TweenConfig m_config;
	object[] m_from, m_to;
	internal bool m_done;

	internal AbstractTween(object target, float duration, TweenConfig config, bool from)
	{
		m_target = target;
		m_duration = duration;
		m_config = config;
		int n = config.m_properties.Count;
		m_from = new object[n];
		m_to = new object[n];
		for (int i = 0; i < n; i++)
		{
			var p = config.m_properties[i];
			object now = Get(p.property);
			object given = p.relative ? (object)((Vector3)now + (Vector3)p.end) : p.end;
			m_from[i] = from ? given : now;
			m_to[i] = from ? now : given;
			if (from)
				Set(p.property, given);
		}
	}

	public IEnumerator waitForCompletion()
	{
		while (!m_done)
			yield return null;
	}

	object Get(string property)
	{
		if (property == null)
			return ((Component)m_target).renderer.material.color;
		return m_target.GetType().GetProperty(property).GetValue(m_target);
	}

	void Set(string property, object value)
	{
		if (property == null)
			((Component)m_target).renderer.material.color = (Color)value;
		else
			m_target.GetType().GetProperty(property).SetValue(m_target, value);
	}

	internal void Advance(float deltaTime)
	{
		m_elapsed += deltaTime;
		float t = m_duration <= 0 ? 1 : Math.Min(m_elapsed / m_duration, 1);
		float e = Ease(m_config.m_ease, t);
		for (int i = 0; i < m_from.Length; i++)
		{
			string property = m_config.m_properties[i].property;
			if (m_from[i] is Color c)
				Set(property, Color.Lerp(c, (Color)m_to[i], e));
			else
				Set(property, (Vector3)m_from[i] + ((Vector3)m_to[i] - (Vector3)m_from[i]) * e);
		}
		if (t < 1)
			return;
		m_done = true;
		if (m_config.m_onComplete != null)
			m_config.m_onComplete(this);
	}

	static float Ease(EaseType ease, float t)
	{
		switch (ease)
		{
			case EaseType.CubicOut: return 1 - (1 - t) * (1 - t) * (1 - t);
			case EaseType.CubicInOut: return t < 0.5f ? 4 * t * t * t : 1 - (2 - 2 * t) * (2 - 2 * t) * (2 - 2 * t) / 2;
			default: return t;
		}
	}
}

public static class Go
{
	static readonly List<AbstractTween> s_tweens = new List<AbstractTween>();

	static Go()
	{
		Engine.s_tickers.Add(Tick);
	}

	public static AbstractTween to(object target, float duration, TweenConfig config)
	{
		return Add(new AbstractTween(target, duration, config, false));
	}

	/// <summary>Sets the given values at once and tweens back to the current ones.</summary>
	public static AbstractTween from(object target, float duration, TweenConfig config)
	{
		return Add(new AbstractTween(target, duration, config, true));
	}

	public static void killAllTweensWithTarget(object target)
	{
		foreach (AbstractTween t in s_tweens)
			if (ReferenceEquals(t.m_target, target))
				t.m_done = true;
		s_tweens.RemoveAll(t => t.m_done);
	}

	static AbstractTween Add(AbstractTween tween)
	{
		s_tweens.Add(tween);
		return tween;
	}

	static void Tick()
	{
		foreach (AbstractTween t in s_tweens.ToArray())
		{
			if (t.m_target is UnityEngine.Object o && !o)
				t.m_done = true;
			if (!t.m_done)
				t.Advance(Time.deltaTime);
		}
		s_tweens.RemoveAll(t => t.m_done);
	}
}
