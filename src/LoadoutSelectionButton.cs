/*
 * A loadout menu button bound to one unit prefab: clicking puts that unit into the slot being
 * assigned and shows its details in the tooltip.
 */
using UnityEngine;
using UnityEngine.UI;
public class LoadoutSelectionButton : MonoBehaviour
{

	public Transform selection;
	private UnitInformation selectionInformation;
	LoadoutController LC;

	Button ourButton;
	private void doSelection()
	{
		LC.assignUnitToButtonBeingAssigned(selection);
		selectionInformation = selection.GetComponent<UnitInformation>();
		LC.updateTooltip(selection);
	}


	void Start()
	{
		LC = GameObject.Find("LoadoutController").GetComponent<LoadoutController>();
		selectionInformation = selection.GetComponent<UnitInformation>();
		ourButton = transform.GetComponent<Button>();

		ourButton.onClick.AddListener(doSelection);
		updateText();
	}

	public void updateText()
	{
		if (selectionInformation != null)
		{
			// The label lives on a child named Text and is set only when the prefab has
			// UnitInformation.
			transform.Find("Text").GetComponent<Text>().text = selectionInformation.unitName;
		}
	}
	// Update is called once per frame
	void Update()
	{

	}
}
