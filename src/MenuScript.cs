using UnityEngine;
using UnityEngine.UIElements;
public class MenuScript : MonoBehaviour
{
	ScrollView menu;
	public VisualElement addme;
	// Start is called before the first frame update
	void Start()
	{
		// A ScrollView is a UI Toolkit element, not a component: it is found in this object's
		// UIDocument; addObject depends on it being found.
		menu = this.transform.GetComponent<UIDocument>().rootVisualElement.Q<ScrollView>();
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
