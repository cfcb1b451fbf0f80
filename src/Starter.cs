using UnityEngine;
using UnityEngine.SceneManagement;

public class Starter : MonoBehaviour
{
	// Start is called before the first frame update
	void Start()
	{
		// Entry scene: hands control straight to the start menu.
		SceneManager.UnloadSceneAsync(SceneManager.GetActiveScene());
		SceneManager.LoadScene("StartMenu");
	}

	// Update is called once per frame
	void Update()
	{

	}
}
