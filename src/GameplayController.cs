using UnityEngine;
using UnityEngine.UI;

public class GameplayController : MonoBehaviour
{
	public int player1Money = 10;
	public int player2Money = 10;
	public int moneyPerTurn = 5;
	public int player1MoneyGens;
	public int player2MoneyGens;
	public bool gameover;
	public Transform leaderUnit;

	private TurnController TC;
	private GridController grid;
	private Text FPSVersionLabel;

	/// <summary>
	/// 1 or 2 by the TurnController's names, 0 for anyone else.
	/// </summary>
	public int getPlayerNumber(string name)
	{
		if (name == TC.player1)
		{
			return 1;
		}
		if (name == TC.player2)
		{
			return 2;
		}
		return 0;
	}

	/// <summary>
	/// Takes the amount and returns true only when the player has that much.
	/// </summary>
	public bool decreasePlayerMoney(int amount, int player)
	{
		if (player == 1 && player1Money >= amount)
		{
			player1Money -= amount;
			return true;
		}
		if (player == 2 && player2Money >= amount)
		{
			player2Money -= amount;
			return true;
		}
		return false;
	}

	public void increasePlayerMoney(int amount, int player)
	{
		switch (player)
		{
			case (1):
				player1Money += amount;
				break;
			case (2):
				player2Money += amount;
				break;
		}
	}

	/// <summary>
	/// The names typed in the start menu become the players before TurnController.Start reads
	/// them; an empty name keeps TurnController's own.
	/// </summary>
	void Awake()
	{
		TC = GameObject.Find("TurnController").GetComponent<TurnController>();
		LeaderController LeC = GameObject.Find("LeaderController").GetComponent<LeaderController>();
		if (!string.IsNullOrEmpty(LeC.player1Name))
		{
			TC.player1 = LeC.player1Name;
		}
		if (!string.IsNullOrEmpty(LeC.player2Name))
		{
			TC.player2 = LeC.player2Name;
		}
	}

	/// <summary>
	/// Runs after the grid's Start: applies the saved options, then places the two leaders.
	/// </summary>
	void Start()
	{
		grid = GameObject.Find("Grid").GetComponent<GridController>();
		OptionsController OC = GameObject.Find("OptionsController").GetComponent<OptionsController>();
		grid.setGridSize(OC.mapSize);
		grid.initializeGrid();
		FPSVersionLabel = GameObject.Find("FPSVersionLabel").GetComponent<Text>();
		FPSVersionLabel.enabled = OC.showFPSVersionLabel;
		placeLeader(TC.player1, grid.P1Material, grid.s / 2, grid.s - 1);
		placeLeader(TC.player2, grid.P2Material, grid.s / 2, 0);
	}

	void placeLeader(string owner, Material material, int x, int y)
	{
		Transform leader = Instantiate(leaderUnit.gameObject).transform;
		leader.GetComponent<UnitInformation>().owner = owner;
		leader.GetComponentInChildren<MeshRenderer>().material = material;
		grid.addToGrid(leader, x, y);
	}

	// Update is called once per frame
	void Update()
	{
		FPSVersionLabel.text = (int)(1 / Time.deltaTime) + " FPS - v" + Application.version;
	}
}
