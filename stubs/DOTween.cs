// Stand-in for DOTween: a small working replacement for the two tweens the game starts. A tween
// moves its value linearly over game time with the host's frames.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public enum Ease { Linear }

	public class Tweener
	{
		internal static readonly List<Tweener> all = new List<Tweener>();
		UnityEngine.Object target;
		Action<Vector3> set;
		Vector3 from, to;
		float duration, elapsed;
		bool relative;

		internal static Tweener Start(UnityEngine.Object target, Vector3 from, Vector3 to, float duration, Action<Vector3> set)
		{
			var t = new Tweener { target = target, from = from, to = to, duration = duration, set = set };
			all.Add(t);
			return t;
		}

		// The end value becomes the start value plus the one given.
		public Tweener SetRelative()
		{
			relative = true;
			return this;
		}

		// Linear is the only ease there is.
		public Tweener SetEase(Ease ease) => this;

		// A tween ends at its end value, or when its target is destroyed.
		internal static void Step()
		{
			foreach (var t in all.ToArray()) {
				t.elapsed += Time.deltaTime;
				var k = Math.Min(1, t.elapsed / t.duration);
				if (t.target != null) t.set(t.from + (t.relative ? t.to : t.to - t.from) * k);
				if (t.target == null || k >= 1) all.Remove(t);
			}
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
			Tweener.Start(target, target.position, endValue, duration, v => target.position = v);

		public static Tweener DOFade(this Graphic target, float endValue, float duration) =>
			Tweener.Start(target, new Vector3(target.color.a, 0, 0), new Vector3(endValue, 0, 0), duration, v => {
				var c = target.color;
				c.a = v.x;
				target.color = c;
			});
	}
}
