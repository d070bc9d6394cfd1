// A small working replacement for the iTween tween library, which no registry serves: Hash builds
// the arguments, MoveTo moves the object's x to "x" over "time" seconds, frame by frame.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	float startX;
	float endX;
	float startTime;
	float duration;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.startX = target.transform.localPosition.x;
		tween.endX = (float)args["x"];
		tween.startTime = Time.time;
		tween.duration = (float)args["time"];
	}

	void Update()
	{
		float done = System.Math.Min(1f, (Time.time - startTime) / duration);
		transform.localPosition = new Vector3(startX + (endX - startX) * done, transform.localPosition.y, transform.localPosition.z);
		enabled = done < 1f;
	}
}
