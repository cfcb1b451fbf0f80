/*
 * Holds the FPS-label, pointer and map-size options read from UI controls found by name;
 * updateSelf pulls all three into the component on the object named OptionsController.
 */
using UnityEngine;
using UnityEngine.UI;
public class OptionsController : MonoBehaviour
{
	public bool showFPSVersionLabel = true;
	public bool showPointer = true;
	public int mapSize = 1;


	public void updateSelf()
	{
		OptionsController thisController = GameObject.Find("OptionsController").GetComponent<OptionsController>();
		thisController.setPointer();
		thisController.setShowFPSVersionLabel();
		thisController.setMapSize();
	}
	public void setShowFPSVersionLabel()
	{
		showFPSVersionLabel = GameObject.Find("FPSVersionToggle").GetComponent<Toggle>().isOn;
	}
	public void setPointer()
	{
		showPointer = GameObject.Find("PointerToggle").GetComponent<Toggle>().isOn;
	}

	public void setMapSize()
	{
		// The slider value is truncated, so 2.7 gives map size 2.
		mapSize = (int)GameObject.Find("MapSizeSlider").GetComponent<Slider>().value;
	}

	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}
}
