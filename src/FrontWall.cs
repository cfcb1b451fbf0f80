using UnityEngine;

public class FrontWall : MonoBehaviour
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
				// At grid scale 1 this gives z = -4.4, mirroring the back wall on the near edge.
				transform.localPosition = new Vector3(0, .1f,
					-(5 - 3 / (5 * grid.localScale.z)));
			}

			Fix = false;
		}
	}
}
