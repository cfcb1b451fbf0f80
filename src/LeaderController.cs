/*
 * Holds the two player names typed at the start menu, filling them from input fields found by name
 * when none are assigned; updateSelf copies both names onto the component on the object named
 * LeaderController.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderController : MonoBehaviour
{
	public string player1Name;
	public string player2Name;


	public InputField p1InputField;
	public InputField p2InputField;
	public void updateSelf()
	{
		LeaderController thisController = GameObject.Find("LeaderController").GetComponent<LeaderController>();
		thisController.player1Name = player1Name;
		thisController.player2Name = player2Name;
	}

	public void setPlayer1Name(string name)
	{
		player1Name = name;
	}
	public void setPlayer1NameFromField()
	{
		checkIfFound();
		player1Name = p1InputField.text;
	}

	public void setPlayer2Name(string name)
	{
		player2Name = name;
	}
	public void setPlayer2NameFromField()
	{
		checkIfFound();
		player2Name = p2InputField.text;
	}
	
	public void checkIfFound()
	{
		// If either field is missing, both are looked up again by object name.
		if (p1InputField == null || p2InputField == null)
		{
			p1InputField = GameObject.Find("Player1InputField").GetComponent<InputField>();
			p2InputField = GameObject.Find("Player2InputField").GetComponent<InputField>();
		}
	}
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
}
