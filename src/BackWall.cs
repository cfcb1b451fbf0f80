using UnityEngine;

public class BackWall : MonoBehaviour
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
			if (grid.localScale.z != 0)
			{
				transform.localScale = new Vector3(1, 1, 0.125f / grid.localScale.z);
				// The back wall stands on row 0's side, the far edge: z = 4.4 at grid scale 1.
				transform.localPosition = new Vector3(0, .1f,
					5 - 3 / (5 * grid.localScale.z));
			}

			Fix = false;
		}
	}
}
