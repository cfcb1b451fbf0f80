using UnityEngine;

/// <summary>
/// Runs in the editor as well, so changing size rescales the plane while editing.
/// </summary>
[ExecuteInEditMode]
public class ScaleGridTexture : MonoBehaviour
{
	Material mat;
	public float size = 1f;
	void Awake()
	{
		// In the editor .material would copy the material into the scene: the shared one is scaled there.
		mat = Application.isPlaying ? GetComponent<Renderer>().material : GetComponent<Renderer>().sharedMaterial;
	}

	// Update is called once per frame
	void Update()
	{
		transform.localScale = new Vector3(size, 1, size);
		// Walls recompute only when flagged, and they clear the flag themselves.
		transform.GetChild(0).GetComponentInChildren<LeftWall>().Fix = true;
		transform.GetChild(0).GetComponentInChildren<RightWall>().Fix = true;
		transform.GetChild(0).GetComponentInChildren<BackWall>().Fix = true;
		transform.GetChild(0).GetComponentInChildren<FrontWall>().Fix = true;
		// Tiling follows size, so each texture tile stays one cell block.
		mat.mainTextureScale = new Vector2(size, size);
	}
}
