using UnityEngine;
using UnityEngine.UIElements;
public class MenuScript : MonoBehaviour
{
	ScrollView menu;
	public VisualElement addme;
	// Start is called before the first frame update
	void Start()
	{
		// Looks up a ScrollView component on this object; addObject depends on it being found.
		menu = this.transform.GetComponent<ScrollView>();
	}

	public void addObject()
	{
		menu.Add(addme);
	}
	// Update is called once per frame
	void Update()
	{

	}
}
