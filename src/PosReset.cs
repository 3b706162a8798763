/*
 * Holds the object at its starting position, snapping it back every 0.1 seconds while touch is
 * false.
 */
using System;
using UnityEngine;

[Serializable]
public class PosReset : MonoBehaviour
{
	public bool touch;

	private Vector3 pos;

	public System.Collections.IEnumerator Start()
	{
		pos = transform.position;
		while (true)
		{
			if (!touch)
				transform.position = pos;
			yield return new WaitForSeconds(0.1f);
		}
	}

	public void Main()
	{
	}
}
