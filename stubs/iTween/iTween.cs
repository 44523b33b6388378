// Stand-in for iTween, the tweening script: MoveTo and PunchScale as a component that moves or
// scales its object over time and then removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	private Vector3 from;

	private Vector3 to;

	private float duration;

	private float elapsed;

	private bool punch;

	private bool easeInQuart;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.from = target.transform.position;
		tween.to = (Vector3)args["position"];
		tween.duration = Convert.ToSingle(args["time"]);
		tween.easeInQuart = "easeInQuart".Equals(args["easetype"]);
	}

	/// <summary>
	/// The scale swings out by amount and settles back where it was.
	/// </summary>
	public static void PunchScale(GameObject target, Vector3 amount, float time)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.punch = true;
		tween.from = target.transform.localScale;
		tween.to = amount;
		tween.duration = time;
	}

	private void Update()
	{
		elapsed += Time.deltaTime;
		float t = duration > 0f ? Math.Min(1f, elapsed / duration) : 1f;
		if (punch)
		{
			transform.localScale = from + to * (float)(Math.Sin(t * Math.PI) * (1f - t));
		}
		else
		{
			transform.position = Vector3.Lerp(from, to, easeInQuart ? t * t * t * t : t);
		}
		if (t >= 1f)
		{
			Destroy(this);
		}
	}
}
