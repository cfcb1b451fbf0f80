/*
 * Each test drives the game as a player would, through text lines handed to Player.Command
 * ("click", "set", "type", "key"), and then checks the named objects, the controllers' fields and
 * the captured console output. The constructor starts every test from the "Starter" scene, and the
 * helpers look objects up by name on each call. A check of the output is the only way a test sees
 * refused actions, such as "is not interactable" or "Quitting...". The last few tests call
 * controller methods directly to reach inputs that no button produces.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UIElements;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job, driven as a player would, through the scenes that the program registers;
/// then the rules that the jobs rest on.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Captures everything the game prints, so tests can assert on its messages; it is new for each
	/// test because xUnit builds a fresh instance per test.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	/// <summary>
	/// Runs before every test; output is redirected first so that messages printed while the scenes
	/// are registered and the game starts are captured too.
	/// </summary>
	public GameTests()
	{
		Console.SetOut(output);
		Scenes.register();
		Player.Start("Starter");
	}

	/// <summary>
	/// Lines run in order, each finishing before the next, so later clicks see the state that
	/// earlier ones left.
	/// </summary>
	static void run(params string[] lines)
	{
		foreach (string line in lines)
		{
			Player.Command(line);
		}
	}

	/// <summary>
	/// Looks the object up again on each call rather than caching it, so after a scene switch the
	/// helpers reach the new scene's objects.
	/// </summary>
	static T find<T>(string name) => GameObject.Find(name).GetComponent<T>();
	static GridController grid => find<GridController>("Grid");
	static GameplayController game => find<GameplayController>("GameplayController");
	/// <summary>
	/// Indexed x then y; yields null for an empty cell instead of throwing.
	/// </summary>
	static UnitInformation unitAt(int x, int y) => grid.ourGrid[x, y]?.GetComponent<UnitInformation>();
	/// <summary>
	/// The tests treat a canvas as open when its CanvasGroup is interactable.
	/// </summary>
	static bool shown(string canvas) => find<CanvasGroup>(canvas).interactable;

	[Fact]
	public void StarterHandsOverToTheStartMenu()
	{
		Assert.Equal("StartMenu", SceneManager.GetActiveScene().name);
		Assert.Null(GameObject.Find("Starter"));
		Assert.True(shown("StartMenu"));
	}

	[Fact]
	public void MenusOpenAndCloseAndHideTheStartMenu()
	{
		run("click OptionsButton");
		Assert.True(shown("Options"));
		Assert.False(shown("StartMenu"));
		run("click LoadoutButton");
		Assert.Contains("LoadoutButton is not interactable", output.ToString());
		run("click OptionsBackButton", "click LoadoutButton");
		Assert.False(shown("Options"));
		Assert.True(shown("Loadout"));
		run("click LoadoutBackButton");
		Assert.False(shown("Loadout"));
		Assert.True(shown("StartMenu"));
	}

	[Fact]
	public void SavedOptionsReachGameplay()
	{
		// A slider value of 9 is expected to read as map size 3 and to give a grid size of 11.
		run("click OptionsButton", "set MapSizeSlider 9");
		Assert.Equal("vs. map size: 3", find<Text>("MapSizeText").text);
		run("set FPSVersionToggle off", "set PointerToggle off", "click OptionsBackButton", "click PlayButton");
		Assert.Equal(11, grid.s);
		Assert.False(find<Text>("FPSVersionLabel").enabled);
		Assert.False(find<MeshRenderer>("Pointer").enabled);
	}

	[Fact]
	public void TypedNamesBecomeThePlayers()
	{
		run("type Player1InputField Alice", "type Player2InputField", "click PlayButton");
		Assert.Equal("> Alice's Turn <", find<Text>("UserTurn").text);
		Assert.Equal("Player 2", find<TurnController>("TurnController").player2);
		Assert.Equal("Player 2", unitAt(1, 0).owner);
	}

	[Fact]
	public void LoadoutAssignsAUnitToASlotAndGameplayBuysIt()
	{
		// Selecting player 2 first leaves player 1's slot 3 as Knight; after one EndTurn player 2
		// holds 15, so buying the Bomb that costs 4 leaves 11.
		run("click LoadoutButton", "click LoadoutPlayer2", "click LoadoutSlot3", "click SelectBomb");
		LoadoutController loadout = find<LoadoutController>("LoadoutController");
		Assert.Equal("Bomb", loadout.getUnitFromButton(2, 3).name);
		Assert.Equal("Knight", loadout.getUnitFromButton(1, 3).name);
		Assert.Equal("Cost: 4", find<Text>("UnitCost").text);
		Assert.Equal("Bomb", GameObject.Find("SelectBomb").transform.Find("Text").GetComponent<Text>().text);
		run("click LoadoutBackButton", "click PlayButton", "click EndTurn", "click P2Buy3");
		Assert.Equal("Bomb", unitAt(0, 0).unitName);
		Assert.Equal(11, game.player2Money);
	}

	[Fact]
	public void AddToLoadoutListAddsTheEntry()
	{
		run("click LoadoutButton", "click AddToLoadoutList");
		Assert.Equal(1, find<UIDocument>("LoadoutList").rootVisualElement.Q<ScrollView>().childCount);
	}

	[Fact]
	public void PlayAndMainMenuSwitchScenesAndTheControllersSurvive()
	{
		OptionsController options = find<OptionsController>("OptionsController");
		MenuController menu = find<MenuController>("MenuController");
		run("click LoadoutButton", "click SelectBomb", "click LoadoutBackButton", "click PlayButton");
		Assert.Equal("Gameplay", SceneManager.GetActiveScene().name);
		Assert.Null(GameObject.Find("PlayButton"));
		run("click MainMenu");
		Assert.Equal("StartMenu", SceneManager.GetActiveScene().name);
		Assert.Null(GameObject.Find("Grid"));
		Assert.Same(options, find<OptionsController>("OptionsController"));
		Assert.Same(menu, find<MenuController>("MenuController"));
		run("click LoadoutButton", "click SelectCannon");
		Assert.Equal("Cannon", find<Text>("UnitName").text);
	}

	[Fact]
	public void BuyingAtThePointerTakesTheCostAndRefusesWhatTheRulesForbid()
	{
		// Player 1 starts with 10; the first Buy1 costs 3, leaving 7, and the second click on the
		// now occupied cell costs nothing.
		run("click PlayButton", "click P1Buy1", "click P1Buy1");
		Assert.Equal("Player 1", unitAt(0, 0).owner);
		Assert.Equal("P1Material", unitAt(0, 0).GetComponentInChildren<MeshRenderer>().material.name);
		Assert.Equal(7, game.player1Money);
		// Buy8 at (0,1) spends the remaining 7, so Buy1 at (1,1) with 0 money must place nothing.
		run("key DownArrow", "click P1Buy8", "key RightArrow", "click P1Buy1");
		Assert.Null(unitAt(1, 1));
		Assert.Equal(0, game.player1Money);
		run("click P2Buy1");
		Assert.Contains("P2Buy1 is not interactable", output.ToString());
		game.player1Money = 100;
		// The pointer visits (1,1), (2,1) and (2,2); only two generators are bought, so 100 - 2 ×
		// 5 = 90 and the third cell stays empty.
		run("click P1Buy5", "key RightArrow", "click P1Buy5", "key DownArrow", "click P1Buy5");
		Assert.Equal(2, game.player1MoneyGens);
		Assert.Null(unitAt(2, 2));
		Assert.Equal(90, game.player1Money);
	}

	[Fact]
	public void MovingTheSelectedUnitFollowsTheRules()
	{
		// Left is off the grid and right is the enemy unit at (1,0), so only the move down lands,
		// at (0,1).
		run("click PlayButton", "click P1Buy7", "click MoveLeft", "click MoveRight", "click MoveDown");
		UnitInformation scout = unitAt(0, 1);
		Assert.Equal("Scout", scout.unitName);
		run("click MoveRight", "click MoveUp", "click MoveLeft", "click MoveDown");
		Assert.Equal((0, 1), (scout.xPosition, scout.yPosition));
		// During player 2's turn, player 1's scout must not move; it moves again only once player
		// 1's turn comes back.
		run("click EndTurn", "click MoveUp");
		Assert.Same(scout, unitAt(0, 1));
		run("click EndTurn", "click MoveUp");
		Assert.Same(scout, unitAt(0, 0));
		run("key RightArrow", "key DownArrow", "click P1Buy4", "click MoveLeft");
		Assert.Equal("Barricade", unitAt(1, 1).unitName);
	}

	[Fact]
	public void ArrowKeysMoveThePointerWithinTheGridAndSelectTheUnitUnderIt()
	{
		// Moves past an edge are ignored: left and up stay at 0, and three moves down stop at row
		// 2.
		run("click PlayButton", "key LeftArrow", "key UpArrow", "key DownArrow", "key DownArrow", "key DownArrow");
		CameraPointer pointer = find<CameraPointer>("MainCamera");
		Assert.Equal((0f, 2f), (pointer.x, pointer.z));
		run("key RightArrow");
		Assert.Same(grid.ourGrid[1, 2], grid.currentlyControlled);
	}

	[Fact]
	public void EndTurnRunsIncomeMovesDamageMoneyAndDeaths()
	{
		run("click PlayButton", "key RightArrow", "key DownArrow", "key DownArrow", "click MoveUp", "click P1Buy5", "click EndTurn");
		UnitInformation leader = unitAt(1, 1);
		Assert.Equal(1, leader.movesAvailable);
		Assert.Equal(15, game.player2Money);
		// The asserted numbers follow from the income, the damage and the costs set by the earlier
		// purchases; change them together.
		run("key LeftArrow", "click P2Buy6", "click EndTurn");
		Assert.Equal(12, game.player1Money);
		Assert.Equal(9, unitAt(1, 0).Life);
		run("click EndTurn");
		Assert.Null(unitAt(1, 2));
		Assert.Null(GameObject.Find("Mine(Clone)"));
		Assert.Equal(0, game.player1MoneyGens);
		Assert.Equal(5, leader.Life);
		Assert.Equal(1, unitAt(0, 2).Life);
		Assert.Equal(16, game.player2Money);
		Assert.Equal(2, find<TurnController>("TurnController").turn);
		Assert.Equal("> Player 2's Turn <", find<Text>("UserTurn").text);
	}

	[Fact]
	public void ADeadLeaderEndsTheGameAndFreezesTheTurn()
	{
		run("click PlayButton");
		Assert.True(unitAt(1, 2).isLeader);
		Assert.Equal("P2Material", grid.ourGrid[1, 0].GetComponentInChildren<MeshRenderer>().material.name);
		// A unit is placed next to player 2's unit at (1,0), whose Life is lowered to 2 so that
		// two EndTurns kill it.
		run("key RightArrow", "key DownArrow", "click P1Buy1");
		unitAt(1, 0).Life = 2;
		run("click EndTurn", "click EndTurn");
		Assert.True(game.gameover);
		Assert.Null(unitAt(1, 0));
		Assert.Contains("Player 2 lost", output.ToString());
		Assert.Equal(4, unitAt(1, 1).Life);
		// Once the game is over, EndTurn is expected to leave the turn with player 1.
		run("click EndTurn");
		Assert.Equal("Player 1", find<TurnController>("TurnController").playerTurn);
	}

	[Fact]
	public void ThePlaneAndTheWallsFollowTheMapSize()
	{
		// At map size 3 the plane is scaled 3, and each wall 0.125 / 3 thick sits ±4.8 from the
		// centre.
		run("click OptionsButton", "set MapSizeSlider 3", "click OptionsBackButton", "click PlayButton");
		Assert.Equal("(3, 1, 3)", GameObject.Find("GridPlane").transform.localScale.ToString());
		Assert.Equal(0.125f / 3, GameObject.Find("LeftWall").transform.localScale.x);
		Assert.Equal(-4.8f, GameObject.Find("LeftWall").transform.localPosition.x, 4);
		Assert.Equal(4.8f, GameObject.Find("RightWall").transform.localPosition.x, 4);
		Assert.Equal(4.8f, GameObject.Find("BackWall").transform.localPosition.z, 4);
		Assert.Equal(-4.8f, GameObject.Find("FrontWall").transform.localPosition.z, 4);
	}

	[Fact]
	public void EscapeOrTheQuitButtonEndsTheProgram()
	{
		// Escape ends the run before "show" can print the menu, so PlayButton never appears in the
		// output.
		Player.Run(new StringReader("key Escape\nshow"), "Starter");
		Assert.Contains("Quitting...", output.ToString());
		Assert.DoesNotContain("PlayButton", output.ToString());
		Player.Run(new StringReader("click QuitButton\nshow"), "Starter");
		// Splitting on the message and subtracting one counts its occurrences: one from each run.
		Assert.Equal(2, output.ToString().Split("Quitting...").Length - 1);
		Assert.DoesNotContain("PlayButton", output.ToString());
	}

	[Fact]
	public void PurchasesThatNameNoUnitOrMissTheGridBuyNothingAndFailuresKeepGeneratorSlots()
	{
		run("click PlayButton");
		// Input with no unit name, a coordinate that is not a number, and a pointer off the grid
		// must all leave the money at 10.
		grid.buyAndAddToGrid("0,0");
		grid.buyAndAddToGrid("x,3");
		find<CameraPointer>("MainCamera").x = -1;
		grid.buyAndAddToGrid("1,1");
		Assert.Equal(10, game.player1Money);
		run("key RightArrow", "key RightArrow", "click P1Buy5");
		game.player1Money = 4;
		run("key DownArrow", "click P1Buy5");
		Assert.Null(unitAt(1, 1));
		Assert.Equal(0, game.player1MoneyGens);
	}

	[Fact]
	public void AssignUnitToButtonAssignsItsArgumentsWithinTheLoadoutBounds()
	{
		LoadoutController loadout = find<LoadoutController>("LoadoutController");
		// Player 1's slot 8 holds the Cannon, which is used as the unit to assign.
		Transform cannon = loadout.getUnitFromButton(1, 8);
		loadout.assignUnitToButton(2, 1, cannon);
		// Player 3 and slot 9 are outside the loadout and must change nothing, while (2,1) takes
		// the Cannon and player 1's slot 1 keeps Soldier.
		loadout.assignUnitToButton(3, 1, cannon);
		loadout.assignUnitToButton(1, 9, cannon);
		Assert.Same(cannon, loadout.getUnitFromButton(2, 1));
		Assert.Equal("Soldier", loadout.getUnitFromButton(1, 1).name);
	}
}
