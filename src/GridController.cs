/*
 * Keeps the battlefield as a square array of unit Transforms indexed by column and row, and
 * places, moves and sweeps over those units each turn. Start sizes the array from the grid plane
 * and finds the turn, camera-pointer, loadout and gameplay controllers, so the other methods
 * assume Start has run. Buying reads a player and slot, looks the unit up in the loadout, checks
 * placement and money rules, then clones it onto the cell under the camera pointer. Update
 * recomputes every unit's world position and stored coordinates from its array index each frame,
 * so the array decides where units are.
 */
using UnityEngine;

public class GridController : MonoBehaviour
{
	/// <summary>
	/// Cell [x, y] holds the unit there or null; it is public, so a unit clears its own cell when
	/// it dies.
	/// </summary>
	public Transform[,] ourGrid;
	private int gridSize;
	/// <summary>
	/// Side length of ourGrid, set by initializeGrid; valid indices run from 0 to s - 1.
	/// </summary>
	public int s;
	/// <summary>
	/// Per-player cap on money generators, compared with the gameplay controller's counts when
	/// buying.
	/// </summary>
	public int allowedMoneyGenerators = 2;

	/// <summary>
	/// Unit the moveCurrent methods act on; it must be set, because the move methods read
	/// components from it straight away.
	/// </summary>
	public Transform currentlyControlled;

	private TurnController TC;
	private CameraPointer CP;
	private LoadoutController LC;

	private GameplayController GC;

	private ScaleGridTexture GridPlane;
	public Material P1Material;
	public Material P2Material;
	void Start()
	{
		// The plane is found under the first child, and initializeGrid reads its size, so this
		// lookup must come first.
		GridPlane = transform.GetChild(0).GetComponentInChildren<ScaleGridTexture>();
		initializeGrid();
		CP = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraPointer>();
		TC = GameObject.Find("TurnController").GetComponent<TurnController>();
		LC = GameObject.Find("LoadoutController").GetComponent<LoadoutController>();
		GC = GameObject.Find("GameplayController").GetComponent<GameplayController>();

	}

	public void initializeGrid()
	{
		gridSize = (int)GridPlane.size;
		// Each extra unit of plane size adds four cells per side: size 1 gives a 3 x 3 grid, size
		// 2 gives 7 x 7. A fractional size is truncated first.
		s = 3 + (gridSize - 1) * 4;
		ourGrid = new Transform[s, s];
	}
	/// <summary>
	/// Only the plane changes; the array keeps its old size until initializeGrid runs again.
	/// </summary>
	public void setGridSize(int size)
	{
		GridPlane.size = size;
	}
	public Transform getFromGrid(int x, int y)
	{
		return ourGrid[x, y];
	}

	public void updatePositions()
	{
		for (int i = 0; i < ourGrid.GetLength(0); i++)
		{
			for (int j = 0; j < ourGrid.GetLength(1); j++)
			{
				Transform trans = getFromGrid(i, j);
				if (trans != null)
				{
					// Cells are 2.5 apart around the grid origin: with gridSize 1, column 0 sits
					// at x = -2.5 and column 2 at 2.5, while row 0 sits at z = 2.5 and row 2 at
					// -2.5, so higher rows lie toward negative z.
					trans.localPosition = new Vector3(-2.5f - (gridSize - 1) * 5f + i * 2.5f, 0.3f, 2.5f + (gridSize - 1) * 5f - j * 2.5f);
					// Units get their coordinates only here; the move methods change just the
					// array, so a unit's stored position catches up on the next call.
					trans.GetComponent<UnitInformation>().setPosition(i, j);
				}
			}
		}
	}
	public bool gridLocationExists(int x, int y)
	{
		// Bounds check only; callers run it before gridLocationPopulated, which indexes the array
		// directly.
		return x <= s - 1 && y <= s - 1 && x >= 0 && y >= 0;
	}
	public bool gridLocationPopulated(int x, int y)
	{
		return ourGrid[x, y] != null;
	}
	public void moveUnitLeft(Transform unit)
	{
		// The stored coordinates are read, so the cell used is the one recorded at the last
		// updatePositions.
		UnitInformation thisUnit = unit.GetComponent<UnitInformation>();
		int x = thisUnit.getXPosition();
		int y = thisUnit.getYPosition();
		Transform transToPass = ourGrid[x, y];
		// A move needs an in-bounds empty target, a move left, the owner's turn and a moveable
		// unit, or nothing changes; bounds are tested first so the populated test never indexes
		// outside the array.
		if (gridLocationExists(x - 1, y) && !gridLocationPopulated(x - 1, y) && thisUnit.movesAvailable > 0 && TC.isPlayersTurn(thisUnit.owner) && thisUnit.isMoveable())
		{
			ourGrid[x - 1, y] = transToPass;
			ourGrid[x, y] = null;
			thisUnit.movesAvailable--;
		}
	}
	public void moveUnitRight(Transform unit)
	{
		UnitInformation thisUnit = unit.GetComponent<UnitInformation>();
		int x = thisUnit.getXPosition();
		int y = thisUnit.getYPosition();
		Transform transToPass = ourGrid[x, y];
		// Same rules as moveUnitLeft, one column to the right.
		if (gridLocationExists(x + 1, y) && !gridLocationPopulated(x + 1, y) && thisUnit.movesAvailable > 0 && TC.isPlayersTurn(thisUnit.owner) && thisUnit.isMoveable())
		{
			ourGrid[x + 1, y] = transToPass;
			ourGrid[x, y] = null;
			thisUnit.movesAvailable--;
		}
	}
	public void moveUnitDown(Transform unit)
	{
		UnitInformation thisUnit = unit.GetComponent<UnitInformation>();
		int x = thisUnit.getXPosition();
		int y = thisUnit.getYPosition();
		Transform transToPass = ourGrid[x, y];
		// Down is row + 1, which updatePositions places further toward negative z; otherwise the
		// rules match moveUnitLeft.
		if (gridLocationExists(x, y + 1) && !gridLocationPopulated(x, y + 1) && thisUnit.movesAvailable > 0 && TC.isPlayersTurn(thisUnit.owner) && thisUnit.isMoveable())
		{
			ourGrid[x, y + 1] = transToPass;
			ourGrid[x, y] = null;
			thisUnit.movesAvailable--;
		}
	}
	public void moveUnitUp(Transform unit)
	{
		UnitInformation thisUnit = unit.GetComponent<UnitInformation>();
		int x = thisUnit.getXPosition();
		int y = thisUnit.getYPosition();
		Transform transToPass = ourGrid[x, y];
		// Up is row - 1, under the same rules as the other moves.
		if (gridLocationExists(x, y - 1) && !gridLocationPopulated(x, y - 1) && thisUnit.movesAvailable > 0 && TC.isPlayersTurn(thisUnit.owner) && thisUnit.isMoveable())
		{
			ourGrid[x, y - 1] = transToPass;
			ourGrid[x, y] = null;
			thisUnit.movesAvailable--;
		}
	}
	public void moveCurrentLeft()
	{
		moveUnitLeft(currentlyControlled);
	}
	public void moveCurrentRight()
	{
		moveUnitRight(currentlyControlled);
	}
	public void moveCurrentDown()
	{
		moveUnitDown(currentlyControlled);
	}
	public void moveCurrentUp()
	{
		moveUnitUp(currentlyControlled);
	}
	public void resetAllMoves()
	{
		// Refills moves for every unit on the board, whichever player owns it.
		for (int i = 0; i < ourGrid.GetLength(0); i++)
		{
			for (int j = 0; j < ourGrid.GetLength(1); j++)
			{
				if (gridLocationPopulated(i, j))
				{
					UnitInformation thisUnit = getFromGrid(i, j).GetComponent<UnitInformation>();
					thisUnit.resetMoves();
					print("Reset moves for " + thisUnit.unitName);
				}
			}
		}
	}

	public void allUnitsDoDamage()
	{
		for (int i = 0; i < ourGrid.GetLength(0); i++)
		{
			for (int j = 0; j < ourGrid.GetLength(1); j++)
			{
				if (gridLocationPopulated(i, j))
				{
					Transform unit = getFromGrid(i, j);
					DamageScript dmg = unit.GetComponent<DamageScript>();
					// Only units with a DamageScript owned by the player whose turn it is act; the
					// three sweeps below use the same filter.
					if (dmg != null && TC.isPlayersTurn(unit.GetComponent<UnitInformation>().owner))
					{
						dmg.doDamage();
					}
				}
			}
		}
	}

	public void allUnitsGenerateMoney()
	{
		for (int i = 0; i < ourGrid.GetLength(0); i++)
		{
			for (int j = 0; j < ourGrid.GetLength(1); j++)
			{
				if (gridLocationPopulated(i, j))
				{
					Transform unit = getFromGrid(i, j);
					DamageScript dmg = unit.GetComponent<DamageScript>();
					if (dmg != null && TC.isPlayersTurn(unit.GetComponent<UnitInformation>().owner))
					{
						dmg.generateMoney();
					}
				}
			}
		}
	}
	public void allUnitsDamageSelf()
	{
		for (int i = 0; i < ourGrid.GetLength(0); i++)
		{
			for (int j = 0; j < ourGrid.GetLength(1); j++)
			{
				if (gridLocationPopulated(i, j))
				{
					Transform unit = getFromGrid(i, j);
					DamageScript dmg = unit.GetComponent<DamageScript>();
					if (dmg != null && TC.isPlayersTurn(unit.GetComponent<UnitInformation>().owner))
					{
						dmg.damageSelf();
					}
				}
			}
		}
	}

	public void showAllUnitDamageZones()
	{
		for (int i = 0; i < ourGrid.GetLength(0); i++)
		{
			for (int j = 0; j < ourGrid.GetLength(1); j++)
			{
				if (gridLocationPopulated(i, j))
				{
					Transform unit = getFromGrid(i, j);
					DamageScript dmg = unit.GetComponent<DamageScript>();
					if (dmg != null && TC.isPlayersTurn(unit.GetComponent<UnitInformation>().owner))
					{
						dmg.showDamageZones();
					}
				}
			}
		}
	}


	public void addToGrid(Transform unit, int x, int y)
	{
		// Only an empty in-bounds cell is filled, and anything else is ignored; the unit is stored
		// as given, not cloned.
		if (gridLocationExists(x, y) && !gridLocationPopulated(x, y))
		{
			ourGrid[x, y] = unit;
			updatePositions();
		}
	}

	public Transform addToGridAtSelected(Transform unit)
	{
		// Pointer coordinates are truncated to cell indices, so 2.9 selects cell 2.
		int x = (int)CP.x;
		int y = (int)CP.z;
		Transform newObject = null;
		if (gridLocationExists(x, y) && !gridLocationPopulated(x, y))
		{
			// The prefab is cloned and the clone takes the current player's name as owner; null is
			// returned when the cell is out of range or taken.
			newObject = Instantiate(unit.gameObject).transform;
			newObject.GetComponent<UnitInformation>().owner = TC.playerTurn;
			ourGrid[x, y] = newObject;
			updatePositions();
		}
		return newObject;
	}
	public void buyAndAddToGrid(string values)
	{
		// values is "player,slot", e.g. "1,3" picks player 1's third loadout slot; a field that
		// fails to parse stays 0, which getUnitFromButton turns into null, so nothing is bought.
		string[] fields = values.Split(',');
		int playerNumber = 0;
		int buttonNumber = 0;
		int.TryParse(fields[0], out playerNumber);
		int.TryParse(fields[1], out buttonNumber);
		// Stays true for units that are not generators and for player numbers other than 1 or 2.
		bool hasMoneyGensAvailable = true;
		Transform unitToAdd = LC.getUnitFromButton(playerNumber, buttonNumber);

		//If the unit to add is a money generator, and (If P1 is paying, P1 has less than max moneygens, OR Else if the same applies for P2) has less than max generators, then it can be bought.
		if (unitToAdd != null && unitToAdd.GetComponent<UnitInformation>().isMoneyGenerator)
		{
			// Only checked here: the count goes up below, once the unit is placed.
			switch (playerNumber)
			{
				case (1):
					hasMoneyGensAvailable = GC.player1MoneyGens < allowedMoneyGenerators;
					break;
				case (2):
					hasMoneyGensAvailable = GC.player2MoneyGens < allowedMoneyGenerators;
					break;
			}
		}
		// && stops at the first false test, so decreasePlayerMoney is reached only after every
		// other check passes, and its result decides the purchase; it gets the number of the
		// player whose turn it is.
		if (unitToAdd != null && gridLocationExists((int)CP.x, (int)CP.z) && !gridLocationPopulated((int)CP.x, (int)CP.z) && hasMoneyGensAvailable && GC.decreasePlayerMoney(unitToAdd.GetComponent<UnitInformation>().cost, GC.getPlayerNumber(TC.playerTurn)))
		{
			Transform placedUnit = addToGridAtSelected(unitToAdd);
			UnitInformation unitToAddInformation = placedUnit.GetComponent<UnitInformation>();
			// Material and generator count change only for player numbers 1 and 2.
			switch (playerNumber)
			{
				case (1):
					if (placedUnit != null)
					{
						placedUnit.GetComponentInChildren<MeshRenderer>().material = P1Material;
						if (unitToAddInformation.isMoneyGenerator)
						{
							GC.player1MoneyGens++;
						}
					}
					break;
				case (2):
					if (placedUnit != null)
					{
						placedUnit.GetComponentInChildren<MeshRenderer>().material = P2Material;
						if (unitToAddInformation.isMoneyGenerator)
						{
							GC.player2MoneyGens++;
						}
					}
					break;
			}
		}


	}

	// Update is called once per frame
	void Update()
	{
		// Runs every frame so positions and stored coordinates follow any array change made since
		// the last frame.
		updatePositions();
	}
}
