using UnityEngine;

/// <summary>
/// Vehicle selection: its select button leads on to level selection.
/// </summary>
public class VehicleSelectionScript : MonoBehaviour {

	public GameObject vehicleSelectionPanel;
	public GameObject city;
	public GameObject bus;
	public GameObject levelSelectionPanel;
	public GameObject levelSelectionScript;

	public void Next () {
		vehicleSelectionPanel.SetActive (false);
		city.SetActive (false);
		bus.SetActive (false);
		levelSelectionPanel.SetActive (true);
		levelSelectionScript.SetActive (true);
	}
}
