/*
 * Drives the menus: it shows and hides named panels, switches between the start menu and gameplay
 * scenes, and quits on Escape. Start marks this object and the options, loadout and leader
 * controllers to survive scene loads, so the choices made in the menus remain available after
 * startGameplay.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class MenuController : MonoBehaviour
{

	OptionsController OC;
	LoadoutController LC;
	LeaderController LeC;

	public void toggle(string UIElement)
	{
		CanvasGroup group = GameObject.Find(UIElement).GetComponent<CanvasGroup>();
		Canvas can = GameObject.Find(UIElement).GetComponent<Canvas>();
		// A fully opaque group is hidden; any other alpha shows it, so a half-faded panel becomes
		// visible.
		if (group.alpha == 1)
		{
			print("Disabled " + UIElement);
			group.alpha = 0;
			group.blocksRaycasts = false;
			group.interactable = false;
			can.enabled = false;
		}
		else
		{
			print("Enabled " + UIElement);
			group.alpha = 1;
			group.blocksRaycasts = true;
			group.interactable = true;
			can.enabled = true;
		}
	}


	public void startGameplay()
	{
		print("Starting gameplay...");
		SceneManager.UnloadSceneAsync(SceneManager.GetActiveScene());
		SceneManager.LoadScene("Gameplay");
	}
	public void startMenu()
	{
		print("Starting start menu...");
		SceneManager.UnloadSceneAsync(SceneManager.GetActiveScene());
		SceneManager.LoadScene("StartMenu");
	}




	public void toggleStartMenu()
	{
		toggle("StartMenu");
	}

	public void toggleOptionsMenu()
	{
		// The start menu and options panel flip together, so one call swaps which of the two is
		// shown.
		toggleStartMenu();
		toggle("Options");
	}

	public void toggleLoadoutMenu()
	{
		toggleStartMenu();
		toggle("Loadout");
	}

	public void updateMapSizeText()
	{
		GameObject.Find("MapSizeText").GetComponent<Text>().text = "vs. map size: " +
			GameObject.Find("MapSizeSlider").GetComponent<Slider>().value;
	}

	public void exitIfEscapeKey(bool doQuit)
	{
		if (Input.GetKeyDown(KeyCode.Escape) || doQuit)
		{
			print("Quitting...");
			Application.Quit();
		}
	}
	void Start()
	{
		OC = GameObject.Find("OptionsController").transform.GetComponent<OptionsController>();
		LC = GameObject.Find("LoadoutController").transform.GetComponent<LoadoutController>();
		LeC = GameObject.Find("LeaderController").transform.GetComponent<LeaderController>();


		DontDestroyOnLoad(OC);
		DontDestroyOnLoad(LC);
		DontDestroyOnLoad(LeC);
		DontDestroyOnLoad(this.gameObject);


	}

	// Update is called once per frame
	void Update()
	{
		// Passing false means only the Escape key quits from here.
		exitIfEscapeKey(false);
	}
}
