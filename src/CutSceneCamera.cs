/*
 * After each frame's updates, puts this object at its target's world position, if there is a
 * target.
 */
using UnityEngine;

public class CutSceneCamera : MonoBehaviour
{
	public Transform target;

	void LateUpdate()
	{
		if (target != null)
		{
			transform.localPosition = target.position;
		}
	}
}
