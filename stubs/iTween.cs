// Stand-in for the iTween add-on: the tweens that the scripts start, with linear easing. Each tween
// is a component on the object it moves and reports through SendMessage, as iTween does.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	private float start;
	private float time;
	private Action<float> step;
	private string onComplete;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		// An odd last argument is dropped here; iTween's Hash reports an error for an odd count.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		float from = Convert.ToSingle(args["from"]), to = Convert.ToSingle(args["to"]);
		string onUpdate = (string)args["onUpdate"];
		Add(target, args, k => target.SendMessage(onUpdate, from + (to - from) * k));
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		ScaleTo(target, Hash("x", scale.x, "y", scale.y, "z", scale.z, "time", time));
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Vector3 a = target.transform.localScale;
		Vector3 b = new Vector3(Convert.ToSingle(args["x"] ?? a.x), Convert.ToSingle(args["y"] ?? a.y), Convert.ToSingle(args["z"] ?? a.z));
		Add(target, args, k => target.transform.localScale = a + (b - a) * k);
	}

	public static void AudioTo(GameObject target, float volume, float pitch, float time)
	{
		AudioSource audio = target.GetComponent<AudioSource>();
		float v = audio.volume, p = audio.pitch;
		Add(target, Hash("time", time), k =>
		{
			audio.volume = v + (volume - v) * k;
			audio.pitch = p + (pitch - p) * k;
		});
	}

	private static void Add(GameObject target, Hashtable args, Action<float> step)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.start = Engine.time;
		tween.time = Convert.ToSingle(args["time"]);
		tween.step = step;
		tween.onComplete = (string)args["onComplete"];
	}

	private void Update()
	{
		float k = Math.Min(1f, (Engine.time - this.start) / this.time);
		this.step(k);
		if (k >= 1f)
		{
			if (this.onComplete != null)
			{
				base.gameObject.SendMessage(this.onComplete);
			}
			UnityEngine.Object.Destroy(this);
		}
	}
}
