/*
 * Pools effect instances per prefab. Show reuses an idle copy of the prefab, or instantiates one
 * under this object, then places and activates it. It also hooks the copy's EffectTimeTrigger, so
 * that when the timer ends, Remove moves the copy from inUse back to the prefab's idle list. Awake
 * sets the first instance as the static instance and looks up the collision effect and one
 * explosion child per ball color.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectManager : MonoBehaviour
{
    private Dictionary<BallColor, GameObject> explosions = new Dictionary<BallColor, GameObject>();

	private GameObject collision;

	/// <summary>
	/// inUse maps each active copy to its prefab; unUse holds the idle copies of each prefab, ready
	/// for reuse.
	/// </summary>
	private Dictionary<GameObject, GameObject> inUse = new Dictionary<GameObject, GameObject>();
	private Dictionary<GameObject, List<GameObject>> unUse = new Dictionary<GameObject, List<GameObject>>();
	private static EffectManager instance;
	public static EffectManager Instance
	{
		get
		{
			return instance;
		}
	}
	private void Awake()
    {
		if (instance == null)
		{
			instance = this;
		}
		collision = transform.Find("Collision").gameObject;
		explosions.Add(BallColor.blue, transform.Find("Explosion_" + BallColor.blue.ToString()).gameObject);
		explosions.Add(BallColor.red, transform.Find("Explosion_" + BallColor.red.ToString()).gameObject);
		explosions.Add(BallColor.green, transform.Find("Explosion_" + BallColor.green.ToString()).gameObject);
		explosions.Add(BallColor.purple, transform.Find("Explosion_" + BallColor.purple.ToString()).gameObject);
		explosions.Add(BallColor.yellow, transform.Find("Explosion_" + BallColor.yellow.ToString()).gameObject);
		explosions.Add(BallColor.black, transform.Find("Explosion_" + BallColor.black.ToString()).gameObject);
		explosions.Add(BallColor.colour, transform.Find("Explosion_" + BallColor.colour.ToString()).gameObject);
	}
    internal void Blow(BallColor color, Vector3 worldPoint)
    {
        Show(explosions[color], worldPoint);
    }

	internal void Collision(Vector3 worldPoint)
	{
		Show(collision, worldPoint);
	}

	internal void Show(GameObject prefab, Vector3 worldPoint)
	{
		//找到刪了的物件
		GameObject copy;
		if (!unUse.ContainsKey(prefab))
		{
			unUse.Add(prefab, new List<GameObject>());
		}
		if (unUse[prefab].Count > 0)
		{
			copy = unUse[prefab][0];
			unUse[prefab].RemoveAt(0);
		}
		else
		{
			copy = Instantiate(prefab, transform);
		}
		inUse.Add(copy, prefab);
		// Each use replaces OnFinish with a callback for this copy; the prefab must carry
		// EffectTimeTrigger, or GetComponent returns null and this line throws.
		copy.GetComponent<EffectTimeTrigger>().OnFinish = () =>
			 Remove(copy);
		copy.transform.position = worldPoint;
		// Activating the copy runs EffectTimeTrigger.OnEnable, which restarts its timer on every
		// reuse.
		copy.SetActive(true);
	}
	//被刪掉的東西
	internal void Remove(GameObject copy)
	{
		GameObject prefab = null;
		// A copy that is not in inUse is ignored, so a second Remove for the same copy does
		// nothing.
		if (inUse.ContainsKey(copy))
		{
			prefab = inUse[copy];
			inUse.Remove(copy);
		}
		if (prefab != null)
		{
			if (!unUse.ContainsKey(this.gameObject))
			{
				unUse.Add(this.gameObject, new List<GameObject>());
			}
			// The Contains check keeps a copy from being listed twice as idle.
			if (!unUse[prefab].Contains(copy))
			{
				unUse[prefab].Add(copy);
			}
		}
	}
}
