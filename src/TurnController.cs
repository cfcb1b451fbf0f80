/*
 * Tracks whose turn it is by comparing player name strings, and in nextTurn hands the turn over
 * and runs the grid's per-turn sweeps unless the game is over.
 */
using UnityEngine;
using UnityEngine.UI;

public class TurnController : MonoBehaviour
{
	public string player1;
	public string player2;
	public string playerTurn;
	public int turn;
	private int internalTurn;
	private Text turnText;
	private GridController grid;

	private GameplayController gameplayController;

	private MenuController MC;

	Transform P1;
	Transform P2;

	public string whoseTurn()
	{
		return playerTurn;
	}

	public bool isPlayersTurn(string player)
	{
		return playerTurn == player;
	}

	public string getPlayer1Name()
	{
		return player1;
	}

	public string getPlayer2Name()
	{
		return player2;
	}




	public void updateTurnText()
	{
		turnText.text = "> " + playerTurn + "'s Turn <";
	}

	public void incrementTurnCounter()
	{
		internalTurn++;
		// internalTurn counts turn switches; turn = (internalTurn + 2) / 2 changes only on even
		// counts, so after two switches turn is 2 and after four it is 3.
		if (internalTurn % 2 == 0)
		{
			turn = (internalTurn + 2) / 2;
		}
	}

	public void nextTurn()
	{

		if (!gameplayController.gameover)
		{
			// Any playerTurn other than player1 hands the turn to player1.
			if (playerTurn == player1)
			{
				print(player1 + " -> " + player2);
				playerTurn = player2;
				gameplayController.increasePlayerMoney(gameplayController.moneyPerTurn, 2);
				// Toggling both panels swaps their visibility.
				MC.toggle("P1");
				MC.toggle("P2");
			}
			else
			{
				print(player2 + " -> " + player1);
				playerTurn = player1;
				gameplayController.increasePlayerMoney(gameplayController.moneyPerTurn, 1);
				MC.toggle("P1");
				MC.toggle("P2");
			}



			// playerTurn is switched first, so the sweeps that check ownership act on the incoming
			// player's units, while moves are refilled for everyone.
			grid.resetAllMoves();
			grid.allUnitsDoDamage();
			grid.allUnitsGenerateMoney();
			grid.showAllUnitDamageZones();
			grid.allUnitsDamageSelf();

			print("Moves reset.");
			print("All units dealt damage.");
			updateTurnText();
			incrementTurnCounter();
		}
	}
	void Start()
	{
		turn = 1;
		// The game opens on player1 with turn 1.
		playerTurn = player1;
		turnText = GameObject.Find("UserTurn").GetComponent<Text>();
		grid = GameObject.Find("Grid").GetComponent<GridController>();
		MC = GameObject.Find("MenuController").GetComponent<MenuController>();
		gameplayController = GameObject.Find("GameplayController").GetComponent<GameplayController>();

		P1 = GameObject.Find("P1").transform;
		P2 = GameObject.Find("P2").transform;
		updateTurnText();
	}

	// Update is called once per frame
	void Update()
	{

	}
}
