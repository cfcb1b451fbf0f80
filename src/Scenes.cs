/*
 * Builds the game's scenes in code and registers each builder by scene name, so that
 * SceneManager.LoadScene followed by Player's end-of-frame load runs it. Every object comes from
 * make, which appends it to GameObject.loaded; that creation order decides what GameObject.Find
 * returns and the order of Awake and Start calls. Unit prefabs are built the same way, then taken
 * out of the scene with ToPrefab until Instantiate copies them in. The buttons' onClick listeners
 * are wired here.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UIElements;

/// <summary>
/// The three scenes' objects, built in code as the scenes hold them, with the inspector's values
/// and the buttons' wiring; and the unit prefabs.
/// </summary>
public static class Scenes
{
	public static void register()
	{
		SceneManager.scenes["Starter"] = () => make("Starter").AddComponent<Starter>();
		SceneManager.scenes["StartMenu"] = startMenu;
		SceneManager.scenes["Gameplay"] = gameplay;
	}

	static GameObject make(string name, Transform parent = null)
	{
		GameObject made = new GameObject(name);
		made.transform.parent = parent;
		return made;
	}

	/// <summary>
	/// A canvas shown, or hidden as MenuController.toggle hides one.
	/// </summary>
	static Transform canvas(string name, bool shown)
	{
		GameObject made = make(name);
		made.AddComponent<Canvas>().enabled = shown;
		CanvasGroup group = made.AddComponent<CanvasGroup>();
		group.alpha = shown ? 1 : 0;
		group.blocksRaycasts = shown;
		// A hidden canvas is not interactable, so Player.interactable refuses clicks on every
		// button under it until that group is made interactable.
		group.interactable = shown;
		return made.transform;
	}

	static Button button(string name, Transform parent, params UnityAction[] calls)
	{
		Button made = make(name, parent).AddComponent<Button>();
		foreach (UnityAction call in calls)
		{
			// Listeners are added in the order passed and run in that order on a click: PlayButton
			// stores the typed names before startGameplay asks for the next scene.
			made.onClick.AddListener(call);
		}
		return made;
	}

	/// <summary>
	/// A unit prefab; zones are offsets as player 1 sees them.
	/// </summary>
	static Transform unit(string name, int cost, int life, int damage, int selfDamage, int moves, string description, params Vector2[] zones)
	{
		GameObject made = make(name);
		UnitInformation info = made.AddComponent<UnitInformation>();
		info.unitName = name;
		info.cost = cost;
		info.Life = life;
		info.damage = damage;
		info.selfDamage = selfDamage;
		// A unit with 0 moves, such as Barricade, Mine, Bomb or Cannon, is not moveable; the same
		// count starts movesAvailable full.
		info.moveable = moves > 0;
		info.totalMovesPerTurn = moves;
		info.movesAvailable = moves;
		info.unitDescription = description;
		made.AddComponent<DamageScript>().damageZones = zones;
		make("Body", made.transform).AddComponent<MeshRenderer>().material = new Material { name = name + "Material" };
		// ToPrefab removes the unit and its Body child from GameObject.loaded, so Find never
		// returns it and Player never wakes, starts or updates it; only Instantiate's copies enter
		// play.
		return made.ToPrefab();
	}

	static Transform[] loadoutUnits()
	{
		Transform mine = unit("Mine", 5, 3, 0, 0, 0, "Earns 2 money every turn; a player may have two.");
		// unit takes no money settings, so the Mine's generator flag and its 2 money per turn are
		// set on the prefab afterwards.
		mine.GetComponent<UnitInformation>().isMoneyGenerator = true;
		mine.GetComponent<DamageScript>().moneyPerTurn = 2;
		// A negative y offset points toward row 0: a player 1 Soldier at y = 4 hits y = 3, while
		// DamageScript flips it so a player 2 Soldier at y = 0 hits y = 1. This order fills
		// default slots 1 to 8.
		return new[]
		{
			unit("Soldier", 3, 5, 2, 0, 1, "A steady fighter that strikes the cell ahead.", new Vector2(0, -1)),
			unit("Archer", 4, 3, 2, 0, 1, "Shoots two cells ahead, over whatever stands between.", new Vector2(0, -2)),
			unit("Knight", 6, 6, 2, 0, 2, "Moves twice a turn and strikes ahead and to both sides.", new Vector2(0, -1), new Vector2(-1, 0), new Vector2(1, 0)),
			unit("Barricade", 2, 10, 0, 0, 0, "A sturdy wall that blocks the way and deals no damage."),
			mine,
			unit("Bomb", 4, 2, 3, 1, 0, "Hits all eight cells around it and wears itself down each turn.",
				new Vector2(-1, -1), new Vector2(0, -1), new Vector2(1, -1), new Vector2(-1, 0),
				new Vector2(1, 0), new Vector2(-1, 1), new Vector2(0, 1), new Vector2(1, 1)),
			unit("Scout", 2, 2, 1, 0, 3, "A cheap, fast runner that moves three cells a turn.", new Vector2(0, -1)),
			unit("Cannon", 7, 4, 4, 0, 0, "A heavy gun that hits hard three cells ahead.", new Vector2(0, -3)),
		};
	}

	static void startMenu()
	{
		MenuController menu = make("MenuController").AddComponent<MenuController>();
		OptionsController options = make("OptionsController").AddComponent<OptionsController>();
		LoadoutController loadout = make("LoadoutController").AddComponent<LoadoutController>();
		Transform[] units = loadoutUnits();
		loadout.defaultUnit1 = units[0];
		loadout.defaultUnit2 = units[1];
		loadout.defaultUnit3 = units[2];
		loadout.defaultUnit4 = units[3];
		loadout.defaultUnit5 = units[4];
		loadout.defaultUnit6 = units[5];
		loadout.defaultUnit7 = units[6];
		loadout.defaultUnit8 = units[7];
		LeaderController leaders = make("LeaderController").AddComponent<LeaderController>();
		leaders.player1Name = "Player 1";
		leaders.player2Name = "Player 2";

		Transform start = canvas("StartMenu", true);
		make("Player1InputField", start).AddComponent<InputField>().text = "Player 1";
		make("Player2InputField", start).AddComponent<InputField>().text = "Player 2";
		button("PlayButton", start, leaders.setPlayer1NameFromField, leaders.setPlayer2NameFromField, leaders.updateSelf, menu.startGameplay);
		button("OptionsButton", start, menu.toggleOptionsMenu);
		button("LoadoutButton", start, menu.toggleLoadoutMenu);
		button("QuitButton", start, () => menu.exitIfEscapeKey(true));

		Transform optionsMenu = canvas("Options", false);
		make("FPSVersionToggle", optionsMenu).AddComponent<Toggle>().isOn = true;
		make("PointerToggle", optionsMenu).AddComponent<Toggle>().isOn = true;
		Slider slider = make("MapSizeSlider", optionsMenu).AddComponent<Slider>();
		slider.minValue = 1;
		slider.maxValue = 3;
		slider.wholeNumbers = true;
		slider.value = 1;
		// The listener is added after the start value is set, so setting 1 calls nothing.
		slider.onValueChanged.AddListener(menu.updateMapSizeText);
		make("MapSizeText", optionsMenu).AddComponent<Text>().text = "vs. map size: 1";
		button("OptionsBackButton", optionsMenu, options.updateSelf, menu.toggleOptionsMenu);

		Transform loadoutMenu = canvas("Loadout", false);
		for (int n = 1; n <= 2; n++)
		{
			// Each lambda needs its own copy: capturing n would make every button see the loop's
			// final value, 3 here and 9 in the slot loop.
			int player = n;
			button("LoadoutPlayer" + n, loadoutMenu, () => loadout.setPlayer(player), loadout.updateSelf);
		}
		for (int n = 1; n <= 8; n++)
		{
			int slot = n;
			button("LoadoutSlot" + n, loadoutMenu, () => loadout.setBeingAssigned(slot), loadout.updateSelf);
		}
		foreach (Transform unit in units)
		{
			Button select = button("Select" + unit.name, loadoutMenu);
			select.gameObject.AddComponent<LoadoutSelectionButton>().selection = unit;
			make("Text", select.transform).AddComponent<Text>();
		}
		foreach (string tooltip in new[] { "UnitName", "UnitDescription", "UnitCost", "UnitLife", "UnitDamage" })
		{
			make(tooltip, loadoutMenu).AddComponent<Text>();
		}
		GameObject list = make("LoadoutList", loadoutMenu);
		list.AddComponent<UIDocument>().rootVisualElement.Add(new ScrollView());
		MenuScript listScript = list.AddComponent<MenuScript>();
		listScript.addme = new VisualElement();
		button("AddToLoadoutList", loadoutMenu, listScript.addObject);
		button("LoadoutBackButton", loadoutMenu, menu.toggleLoadoutMenu);
	}

	/// <summary>
	/// Built in this order: GameplayController.Start uses what the grid's Start set.
	/// </summary>
	static void gameplay()
	{
		GridController grid = make("Grid").AddComponent<GridController>();
		grid.P1Material = new Material { name = "P1Material" };
		grid.P2Material = new Material { name = "P2Material" };
		GameObject plane = make("GridPlane", grid.transform);
		// The tag goes on the plane, not on the object named Grid: the walls find the plane by tag
		// and size themselves from its scale, while other scripts find the GridController by name.
		plane.tag = "Grid";
		plane.AddComponent<MeshRenderer>().material = new Material { name = "GridMaterial" };
		plane.AddComponent<ScaleGridTexture>();
		Transform walls = make("Walls", plane.transform).transform;
		make("LeftWall", walls).AddComponent<LeftWall>();
		make("RightWall", walls).AddComponent<RightWall>();
		make("BackWall", walls).AddComponent<BackWall>();
		make("FrontWall", walls).AddComponent<FrontWall>();

		GameObject mainCamera = make("MainCamera");
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<CameraPointer>();
		// Pointer is made after CameraPointer is added, which works because CameraPointer looks it
		// up in Start, run on the first frame after the whole scene is built.
		make("Pointer", mainCamera.transform).AddComponent<MeshRenderer>();

		TurnController turns = make("TurnController").AddComponent<TurnController>();
		turns.player1 = "Player 1";
		turns.player2 = "Player 2";
		Transform leader = unit("Leader", 0, 10, 1, 0, 1, "Your leader: if it dies, you lose.", new Vector2(0, -1));
		leader.GetComponent<UnitInformation>().isLeader = true;
		make("GameplayController").AddComponent<GameplayController>().leaderUnit = leader;

		make("UserTurn").AddComponent<Text>();
		make("FPSVersionLabel").AddComponent<Text>();
		Transform p1 = canvas("P1", true);
		// Only P1's canvas starts interactable, so clicks on P2Buy buttons are refused while P2
		// stays hidden.
		Transform p2 = canvas("P2", false);
		for (int n = 1; n <= 8; n++)
		{
			int slot = n;
			// The argument carries the player and the slot: P2Buy3 passes "2,3".
			button("P1Buy" + n, p1, () => grid.buyAndAddToGrid("1," + slot));
			button("P2Buy" + n, p2, () => grid.buyAndAddToGrid("2," + slot));
		}
		// These buttons have no parent, so no CanvasGroup can block their clicks.
		button("MoveLeft", null, grid.moveCurrentLeft);
		button("MoveRight", null, grid.moveCurrentRight);
		button("MoveUp", null, grid.moveCurrentUp);
		button("MoveDown", null, grid.moveCurrentDown);
		button("EndTurn", null, turns.nextTurn);
		// MenuController is looked up when clicked, since this scene builds none of its own.
		button("MainMenu", null, () => GameObject.Find("MenuController").GetComponent<MenuController>().startMenu());
	}
}
