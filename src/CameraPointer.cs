using UnityEngine;

public class CameraPointer : MonoBehaviour
{
	/// <summary>
	/// The selected cell: x is the grid's first index, z its second.
	/// </summary>
	public float x;
	public float z;
	private GridController grid;

	void Start()
	{
		grid = GameObject.Find("Grid").GetComponent<GridController>();
		OptionsController OC = GameObject.Find("OptionsController").GetComponent<OptionsController>();
		transform.Find("Pointer").GetComponent<Renderer>().enabled = OC.showPointer;
	}

	/// <summary>
	/// Up and down follow the move methods: up lowers z, down raises it.
	/// </summary>
	void move(int dx, int dz)
	{
		if (grid.gridLocationExists((int)x + dx, (int)z + dz))
		{
			x += dx;
			z += dz;
		}
	}

	// Update is called once per frame
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.LeftArrow))
		{
			move(-1, 0);
		}
		if (Input.GetKeyDown(KeyCode.RightArrow))
		{
			move(1, 0);
		}
		if (Input.GetKeyDown(KeyCode.UpArrow))
		{
			move(0, -1);
		}
		if (Input.GetKeyDown(KeyCode.DownArrow))
		{
			move(0, 1);
		}
		// The unit under the pointer becomes the one the move buttons act on.
		if (grid.gridLocationExists((int)x, (int)z) && grid.gridLocationPopulated((int)x, (int)z))
		{
			grid.currentlyControlled = grid.getFromGrid((int)x, (int)z);
		}
	}
}
