// Stand-in for GoKit (Go.to, GoTweenConfig): a tween moves a transform's localPosition, position, rotation or scale
// over game time, from where it stands when the tween starts, then calls onComplete.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoTween
{
	internal Transform target;
	internal float duration, elapsed;
	internal GoTweenConfig config;
	internal Vector3[] from;
}

public class GoTweenConfig
{
	// 0 localPosition, 1 position, 2 rotation (euler angles), 3 scale
	internal readonly List<KeyValuePair<int, Vector3>> properties = new List<KeyValuePair<int, Vector3>>();
	internal readonly List<bool> relative = new List<bool>();
	internal Action<GoTween> complete;

	GoTweenConfig Add(int property, Vector3 end, bool isRelative)
	{
		properties.Add(new KeyValuePair<int, Vector3>(property, end));
		relative.Add(isRelative);
		return this;
	}

	public GoTweenConfig localPosition(Vector3 end, bool isRelative = false) { return Add(0, end, isRelative); }
	public GoTweenConfig position(Vector3 end, bool isRelative = false) { return Add(1, end, isRelative); }
	public GoTweenConfig rotation(Vector3 end, bool isRelative = false) { return Add(2, end, isRelative); }
	public GoTweenConfig scale(Vector3 end, bool isRelative = false) { return Add(3, end, isRelative); }
	public GoTweenConfig onComplete(Action<GoTween> onComplete) { complete = onComplete; return this; }
}

public static class Go
{
	static readonly List<GoTween> tweens = new List<GoTween>();

	static Go()
	{
		Engine.Ticking += Tick;
		Engine.ResetHooks += () => { tweens.Clear(); Engine.Ticking += Tick; };
	}

	public static GoTween to(Transform target, float duration, GoTweenConfig config)
	{
		var tween = new GoTween { target = target, duration = duration, config = config, from = new Vector3[config.properties.Count] };
		for (int i = 0; i < tween.from.Length; i++) tween.from[i] = Get(target, config.properties[i].Key);
		tweens.Add(tween);
		return tween;
	}

	static Vector3 Get(Transform t, int property)
	{
		switch (property)
		{
		case 0: return t.localPosition;
		case 1: return t.position;
		case 2: return t.eulerAngles;
		default: return t.localScale;
		}
	}

	static void Set(Transform t, int property, Vector3 v)
	{
		switch (property)
		{
		case 0: t.localPosition = v; break;
		case 1: t.position = v; break;
		case 2: t.eulerAngles = v; break;
		default: t.localScale = v; break;
		}
	}

	static void Tick()
	{
		foreach (var tween in tweens.ToArray())
		{
			tween.elapsed += Time.deltaTime;
			// Progress grows linearly with game time and stops at 1; this stub has no ease types,
			// which GoKit's tween config offers.
			float k = Math.Min(tween.elapsed / tween.duration, 1f);
			for (int i = 0; i < tween.from.Length; i++)
			{
				var p = tween.config.properties[i];
				var end = tween.config.relative[i] ? tween.from[i] + p.Value : p.Value;
				Set(tween.target, p.Key, tween.from[i] + (end - tween.from[i]) * k);
			}
			if (k < 1f) continue;
			tweens.Remove(tween);
			if (tween.config.complete != null) tween.config.complete(tween);
		}
	}
}
