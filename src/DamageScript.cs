using UnityEngine;

public class DamageScript : MonoBehaviour
{
	/// <summary>
	/// Offsets from the unit's cell, as player 1 sees them; player 2's units face the other way.
	/// </summary>
	public Vector2[] damageZones;
	public int moneyPerTurn;

	private UnitInformation unit;
	private GridController grid;
	private GameplayController GC;

	void Awake()
	{
		unit = GetComponent<UnitInformation>();
		grid = GameObject.Find("Grid").GetComponent<GridController>();
		GC = GameObject.Find("GameplayController").GetComponent<GameplayController>();
	}

	int zoneX(Vector2 zone)
	{
		return unit.getXPosition() + (int)zone.x;
	}

	int zoneY(Vector2 zone)
	{
		// Player 1 sits at the near edge (high y) and player 2 at row 0, so the y offset flips.
		return unit.getYPosition() + (GC.getPlayerNumber(unit.owner) == 2 ? -(int)zone.y : (int)zone.y);
	}

	/// <summary>
	/// Hits every unit of the other player in the zones that exist on the grid.
	/// </summary>
	public void doDamage()
	{
		foreach (Vector2 zone in damageZones)
		{
			int x = zoneX(zone);
			int y = zoneY(zone);
			if (grid.gridLocationExists(x, y) && grid.gridLocationPopulated(x, y))
			{
				UnitInformation target = grid.getFromGrid(x, y).GetComponent<UnitInformation>();
				if (target.owner != unit.owner)
				{
					target.Life -= unit.damage;
					target.updateDeathStatus();
				}
			}
		}
	}

	public void generateMoney()
	{
		if (unit.isMoneyGenerator)
		{
			GC.increasePlayerMoney(moneyPerTurn, GC.getPlayerNumber(unit.owner));
		}
	}

	public void showDamageZones()
	{
		string cells = "";
		foreach (Vector2 zone in damageZones)
		{
			if (grid.gridLocationExists(zoneX(zone), zoneY(zone)))
			{
				cells += " (" + zoneX(zone) + "," + zoneY(zone) + ")";
			}
		}
		print(unit.unitName + " threatens" + cells);
	}

	public void damageSelf()
	{
		unit.Life -= unit.selfDamage;
		unit.updateDeathStatus();
	}
}
