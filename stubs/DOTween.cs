// Stand-in for DOTween (DG.Tweening, with the namespaces DG.Tweening.Core and DG.Tweening.Plugins.Options): tweens run
// on the frame clock (game time, advanced by EngineHost.Step), linearly whatever the ease, from the value at their start
// (read after the delay) to the end value; then they set the end value and call OnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening.Core
{
	/// <summary>What a Sequence can hold: tweens (and, through AppendCallback, callbacks).</summary>
	public abstract class ABSSequentiable
	{
	}
}

namespace DG.Tweening.Plugins.Options
{
	/// <summary>Placeholder: the scripts only name this namespace in a using directive.</summary>
	public struct VectorOptions
	{
	}
}

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease
	{
		InSine,
		OutSine,
		InQuad,
		OutQuad,
		InCubic,
		OutCubic,
	}

	public enum LoopType
	{
		Yoyo,
	}

	public enum RotateMode
	{
		Fast,
	}

	public abstract class Tween : DG.Tweening.Core.ABSSequentiable
	{
		internal object target;
		internal float delay;
		internal bool loops;
		internal bool relative;
		internal Ease ease;
		internal TweenCallback onComplete;
		internal bool killed;
		internal bool nested;
		internal bool started;
		float waited;

		/// <summary>Advances by dt; returns the time left over once finished (or stopped), or -1 while running.</summary>
		internal abstract float Advance(float dt);

		/// <summary>Jumps to the end and calls OnComplete.</summary>
		internal abstract void Complete();

		/// <summary>Counts down the delay; false while it lasts, else dt becomes the time past it.</summary>
		internal bool PastDelay(ref float dt)
		{
			if (started) return true;
			waited += dt;
			if (waited < delay) return false;
			dt = waited - delay;
			started = true;
			OnStart();
			return true;
		}

		internal virtual void OnStart() { }

		internal void Finish()
		{
			killed = true;
			if (onComplete != null) onComplete();
		}

		internal void Kill(bool complete)
		{
			if (killed) return;
			if (complete) Complete();
			killed = true;
		}
	}

	/// <summary>A tween of one value (a float is carried in x).</summary>
	public class Tweener : Tween
	{
		readonly Func<Vector3> getter;
		readonly Action<Vector3> setter;
		Vector3 startValue;
		Vector3 endValue;
		readonly float duration;
		float position;

		internal Tweener(object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
		{
			this.target = target;
			this.getter = getter;
			this.setter = setter;
			this.endValue = endValue;
			this.duration = duration;
			DOTween.tweens.Add(this);
		}

		internal static Tweener Of(object target, Func<float> getter, Action<float> setter, float endValue, float duration)
		{
			return new Tweener(target, () => new Vector3(getter(), 0, 0), v => setter(v.x), new Vector3(endValue, 0, 0), duration);
		}

		bool TargetGone { get { return target is UnityEngine.Object && (UnityEngine.Object)target == null; } }

		internal override void OnStart()
		{
			startValue = getter();
			if (relative) endValue = startValue + endValue;
		}

		void Apply(float t) { setter(startValue + (endValue - startValue) * t); }

		internal override float Advance(float dt)
		{
			if (TargetGone)
			{
				killed = true;
				return dt;
			}
			if (!PastDelay(ref dt)) return -1;
			position += dt;
			if (!loops && position >= duration)
			{
				Apply(1);
				Finish();
				return position - duration;
			}
			int loop = duration > 0 ? (int)(position / duration) : 0;
			float t = duration > 0 ? (position - loop * duration) / duration : 1;
			Apply(loop % 2 == 1 ? 1 - t : t);
			return -1;
		}

		internal override void Complete()
		{
			if (killed || TargetGone) return;
			if (!started)
			{
				started = true;
				OnStart();
			}
			Apply(1);
			Finish();
		}
	}

	/// <summary>Runs what was appended one after another: tweens (each with its own delay) and callbacks.</summary>
	public class Sequence : Tween
	{
		readonly List<object> items = new List<object>();
		int index;

		internal Sequence()
		{
			DOTween.tweens.Add(this);
		}

		public Sequence Append(Tween t)
		{
			t.nested = true;
			items.Add(t);
			return this;
		}

		public Sequence AppendCallback(TweenCallback callback)
		{
			items.Add(callback);
			return this;
		}

		internal override float Advance(float dt)
		{
			if (!PastDelay(ref dt)) return -1;
			while (index < items.Count)
			{
				TweenCallback callback = items[index] as TweenCallback;
				if (callback != null)
				{
					index++;
					callback();
					continue;
				}
				Tween tween = (Tween)items[index];
				float left = tween.killed ? dt : tween.Advance(dt);
				if (left < 0) return -1;
				dt = left;
				index++;
			}
			Finish();
			return dt;
		}

		internal override void Complete()
		{
			if (killed) return;
			while (index < items.Count)
			{
				object item = items[index++];
				if (item is TweenCallback) ((TweenCallback)item)();
				else ((Tween)item).Complete();
			}
			Finish();
		}
	}

	public static class DOTween
	{
		internal static readonly List<Tween> tweens = new List<Tween>();

		public static Sequence Sequence() { return new Sequence(); }

		/// <summary>Kills the tweens of that target (complete: jumping to their end and calling OnComplete first); returns how many.</summary>
		public static int Kill(object targetOrId, bool complete = false)
		{
			int n = 0;
			foreach (Tween t in tweens.ToArray())
			{
				if (t.killed || t.nested || !Equals(t.target, targetOrId)) continue;
				t.Kill(complete);
				n++;
			}
			return n;
		}

		/// <summary>Advances every running tween not held by a Sequence (EngineHost.Step calls it).</summary>
		internal static void Update(float dt)
		{
			foreach (Tween t in tweens.ToArray())
			{
				if (t.killed || t.nested) continue;
				try
				{
					if (t.Advance(dt) >= 0) t.killed = true;
				}
				catch (Exception e)
				{
					t.killed = true;
					UnityEngine.Debug.LogError(e);
				}
			}
			tweens.RemoveAll(t => t.killed || t.nested);
		}

		internal static void Clear() { tweens.Clear(); }
	}

	public static class TweenSettingsExtensions
	{
		/// <summary>Kept, but every tween runs linearly here.</summary>
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }

		/// <summary>Only SetLoops(-1, LoopType.Yoyo) is called: back and forth for ever.</summary>
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = true; return t; }

		/// <summary>The end value is added to the start value.</summary>
		public static T SetRelative<T>(this T t) where T : Tween { t.relative = true; return t; }

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return new Tweener(target, () => target.position, v => target.position = v, endValue, duration);
		}

		public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Tweener.Of(target, () => target.position.x, x => target.position = new Vector3(x, target.position.y, target.position.z), endValue, duration);
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Tweener.Of(target, () => target.localPosition.x, x => target.localPosition = new Vector3(x, target.localPosition.y, target.localPosition.z), endValue, duration);
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Tweener.Of(target, () => target.localPosition.y, y => target.localPosition = new Vector3(target.localPosition.x, y, target.localPosition.z), endValue, duration);
		}

		/// <summary>Turns the Euler angles of localRotation (parents are not rotated here).</summary>
		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return new Tweener(target, () => target.localRotation.eulerAngles, v => target.localRotation = Quaternion.Euler(v.x, v.y, v.z), endValue, duration);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return new Tweener(target, () => target.localScale, v => target.localScale = v, endValue, duration);
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
		}

		public static Tweener DOScaleY(this Transform target, float endValue, float duration)
		{
			return Tweener.Of(target, () => target.localScale.y, y => target.localScale = new Vector3(target.localScale.x, y, target.localScale.z), endValue, duration);
		}

		/// <summary>Kills the tweens of this target (complete: jumping to their end first).</summary>
		public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target, complete); }
	}

	public static class ShortcutExtensions43
	{
		public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
		{
			return Tweener.Of(target, () => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration);
		}
	}

	public static class ShortcutExtensions46
	{
		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
		{
			return Tweener.Of(target, () => target.alpha, a => target.alpha = a, endValue, duration);
		}

		public static Tweener DOFade(this Image target, float endValue, float duration) { return Fade(target, endValue, duration); }

		public static Tweener DOFade(this Text target, float endValue, float duration) { return Fade(target, endValue, duration); }

		static Tweener Fade(Graphic target, float endValue, float duration)
		{
			return Tweener.Of(target, () => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration);
		}
	}

	/// <summary>
	/// The inspector-made animation component: one animation, found by its id, that lasts a second and then
	/// calls onComplete. What it moves or fades is inspector data that no asset provides here, so only its id and its
	/// event are kept (the host's prefab setup sets them).
	/// </summary>
	public class DOTweenAnimation : Behaviour
	{
		public string id = "";
		public UnityEngine.Events.UnityEvent onComplete = new UnityEngine.Events.UnityEvent();

		/// <summary>Plays again from the start the animations of this object that have that id.</summary>
		public void DORestartById(string id)
		{
			foreach (DOTweenAnimation animation in gameObject.GetComponents<DOTweenAnimation>())
			{
				if (animation.id != id) continue;
				DOTween.Kill(animation);
				Tweener.Of(animation, () => 0f, t => { }, 1f, 1f).OnComplete(animation.onComplete.Invoke);
			}
		}
	}
}
