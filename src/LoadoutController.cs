/*
 * Stores each player's eight-slot unit loadout as a 2 x 8 array of prefabs and fills the shared
 * tooltip texts. Start creates the array and gives both players the same eight default units.
 * Picking a unit takes two steps: setPlayer and setBeingAssigned mark a slot, then
 * assignUnitToButtonBeingAssigned writes the chosen unit there and clears the mark.
 */
using UnityEngine;
using UnityEngine.UI;
public class LoadoutController : MonoBehaviour
{
	/// <summary>
	/// Player (1-2) and slot (1-8) waiting for a unit; both go back to -1 after an assignment.
	/// </summary>
	public int player;
	public int beingAssigned;
	/// <summary>
	/// Row is player - 1, column is slot - 1.
	/// </summary>
	public Transform[,] button;
	private Text tooltipNameText;
	private Text tooltipDescriptionText;
	private Text tooltipCostText;
	private Text tooltipLifeText;
	private Text tooltipDamageText;

	public Transform defaultUnit1;
	public Transform defaultUnit2;
	public Transform defaultUnit3;
	public Transform defaultUnit4;
	public Transform defaultUnit5;
	public Transform defaultUnit6;
	public Transform defaultUnit7;
	public Transform defaultUnit8;

	

	public void setBeingAssigned(int buttonNumber)
	{
		beingAssigned = buttonNumber;
	}

	public void setPlayer(int playerNumber)
	{
		player = playerNumber;
	}

	/// <summary>
	/// Copies the pending player and slot onto the component on the object named LoadoutController,
	/// which may be this one.
	/// </summary>
	public void updateSelf()
	{
		LoadoutController thisController = GameObject.Find("LoadoutController").GetComponent<LoadoutController>();
		thisController.setPlayer(player);
		thisController.setBeingAssigned(beingAssigned);
	}

	public Transform getUnitFromButton(int playerNumber, int buttonNumber)
	{
		// Player 2, slot 8 reads button[1, 7]; numbers outside 1-2 and 1-8 give null.
		if (playerNumber > 0 && playerNumber <= 2 && buttonNumber > 0 && buttonNumber <= 8)
		{
			return button[playerNumber - 1, buttonNumber - 1];
		}
		else
		{
			return null;
		}
	}

	public void assignUnitToButton(int playerNumber, int buttonNumber, Transform unit)
	{
		// Players 1-2 and buttons 1-8, as in getUnitFromButton; anything else assigns nothing.
		if (playerNumber > 0 && playerNumber <= 2 && buttonNumber > 0 && buttonNumber <= 8)
		{
			button[playerNumber - 1, buttonNumber - 1] = unit;
		}
	}
	public void assignDefaults()
	{
		button[0, 0] = defaultUnit1;
		button[1, 0] = defaultUnit1;
		button[0, 1] = defaultUnit2;
		button[1, 1] = defaultUnit2;
		button[0, 2] = defaultUnit3;
		button[1, 2] = defaultUnit3;
		button[0, 3] = defaultUnit4;
		button[1, 3] = defaultUnit4;
		button[0, 4] = defaultUnit5;
		button[1, 4] = defaultUnit5;
		button[0, 5] = defaultUnit6;
		button[1, 5] = defaultUnit6;
		button[0, 6] = defaultUnit7;
		button[1, 6] = defaultUnit7;
		button[0, 7] = defaultUnit8;
		button[1, 7] = defaultUnit8;
	}

	public void assignUnitToButtonBeingAssigned(Transform unit)
	{
		// Both marks must be set; resetting them to -1 afterwards means one selection fills one
		// slot.
		if (player >= 1 && beingAssigned >= 1)
		{
			button[player - 1, beingAssigned - 1] = unit;
			print(button[player - 1, beingAssigned - 1].name);
			//Set assignment values back to default
			player = -1;
			beingAssigned = -1;
		}
	}

	public void updateTooltip(Transform unit)
	{
		UnitInformation unitInfo = null;
		// Text references are found on first use, so the tooltip needs its UI objects to exist by
		// then.
		checkIfFound();
		if (unit != null)
		{
			unitInfo = unit.GetComponent<UnitInformation>();
		}

		// A null unit, or one without UnitInformation, shows placeholder text and zeros.
		if (unitInfo != null)
		{
			tooltipNameText.text = unitInfo.unitName;
			tooltipDescriptionText.text = unitInfo.unitDescription;
			tooltipCostText.text = "Cost: " + unitInfo.cost.ToString();
			tooltipLifeText.text = "Life: " + unitInfo.Life.ToString();
			tooltipDamageText.text = "Damage: " + unitInfo.damage.ToString();
		}
		else
		{
			tooltipNameText.text = "No name available";
			tooltipDescriptionText.text = "No description available.";
			tooltipCostText.text = "Cost: " + 0;
			tooltipLifeText.text = "Life: " + 0;
			tooltipDamageText.text = "Damage: " + 0;
		}


	}

	public void checkIfFound()
	{
		// If any of the five texts is missing, all five are looked up again by object name.
		if (tooltipNameText == null || tooltipDescriptionText == null || tooltipCostText == null || tooltipLifeText == null || tooltipDamageText == null)
		{
			tooltipNameText = GameObject.Find("UnitName").GetComponent<Text>();
			tooltipDescriptionText = GameObject.Find("UnitDescription").GetComponent<Text>();
			tooltipCostText = GameObject.Find("UnitCost").GetComponent<Text>();
			tooltipLifeText = GameObject.Find("UnitLife").GetComponent<Text>();
			tooltipDamageText = GameObject.Find("UnitDamage").GetComponent<Text>();
		}
	}
	// Start is called before the first frame update
	void Start()
	{
		button = new Transform[2, 8];
		assignDefaults();

	}

	// Update is called once per frame
	void Update()
	{

	}
}
