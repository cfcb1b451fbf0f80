/*
 * When Fix is raised, resizes and places this wall against the grid's x scale once, then lowers
 * the flag.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class LeftWall : MonoBehaviour
{
	public bool Fix;
	Transform grid;
	void Awake()
	{
		grid = GameObject.FindGameObjectWithTag("Grid").transform;
	}

	// Update is called once per frame
	void Update()
	{
		if (Fix)
		{
			if (grid.localScale.x != 0)
			{
				// At grid scale 1 the wall gets x scale 0.125 at x = -4.4; at scale 2, 0.0625 at
				// -4.7.
				transform.localScale = new Vector3(0.125f / grid.localScale.x, 1, 1);
				transform.localPosition = new Vector3(-(5 - 3 / (5 * grid.localScale.x)),
					.1f, 0);
			}

			Fix = false;
		}
	}
}
