/*
 * Per-unit stats and state read by the grid and loadout code; owner is a player name string
 * compared with the turn controller's names. updateDeathStatus removes a unit whose Life is 0 or
 * below.
 */
using UnityEngine;

public class UnitInformation : MonoBehaviour
{
	public string owner;
	public int cost;
	public bool isLeader;
	public bool isMoneyGenerator;
	public int xPosition;
	public int yPosition;
	public int Life;
	public int damage;
	public int selfDamage;
	public bool moveable;
	public int totalMovesPerTurn;
	public int movesAvailable;
	public string unitName;
	public string unitDescription;

	public void setPosition(int x, int y)
	{
		xPosition = x;
		yPosition = y;
	}
	public int getXPosition()
	{
		return xPosition;
	}
	public int getYPosition()
	{
		return yPosition;
	}
	public void resetMoves()
	{
		movesAvailable = totalMovesPerTurn;
	}

	public bool isMoveable()
	{
		return moveable;
	}

	public void updateDeathStatus()
	{

		if (Life <= 0)
		{
			if (isMoneyGenerator)
			{
				GameplayController GC = GameObject.Find("GameplayController").GetComponent<GameplayController>();

				// Lowers the owner's money-generator count so that another generator can be
				// bought.
				switch (GC.getPlayerNumber(owner))
				{
					case (1):
						GC.player1MoneyGens--;
						break;
					case (2):
						GC.player2MoneyGens--;
						break;
				}
			}
			if (isLeader)
			{
				// A dead leader sets gameover, which stops nextTurn from advancing.
				GameObject.Find("GameplayController").GetComponent<GameplayController>().gameover = true;
				print(owner + " lost: their leader died.");
			}

			// The cell at the stored coordinates is cleared before the object is destroyed.
			GameObject.Find("Grid").GetComponent<GridController>().ourGrid[xPosition, yPosition] = null;
			Destroy(this.gameObject);
		}
	}

	public void destroyUnit()
	{
		// Forces removal whatever Life remains.
		Life = 0;
		updateDeathStatus();
	}
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
}
