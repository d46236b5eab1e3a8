/*
 * Switches which model of a building is active when that building reaches a new threshold. A
 * normal change stores the target array and index and raises the camera. When the camera reports
 * it is up, ShowNewBuilding locks camera movement, plays particles and a sound, waits half a
 * second, activates the new model and raises the events. A custom change applies at once, with no
 * camera move or effects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BuildingModelController : MonoBehaviour {
	public GameObject garageLeft;
	public GameObject[] garages;
	public GameObject[] paintGarages;
	public GameObject[] dynoGarages;
	public GameObject[] windTunnels;
	public GameObject[] offices;

	// This class uses singleton pattern
	private static BuildingModelController _instance;
	public static BuildingModelController Instance {
		get {
			if (!_instance)
				_instance = (BuildingModelController)FindObjectOfType (typeof(BuildingModelController));
			return _instance;
		}
	}

	public delegate void OnBuildingChangeEvent();

	/// <summary>
	/// Start fires before the effects; Shown fires after the new model is active and the camera can
	/// move again.
	/// </summary>
	public event OnBuildingChangeEvent OnBuildingChangeStart;
	public event OnBuildingChangeEvent OnBuildingShown;

	/// <summary>
	/// Set only by a non-custom change; while it is false, camera-up notifications are ignored.
	/// </summary>
	public bool modelChanging = false;

	GameObject[] buildingsToChange;
	int modelIndex;
	Buildings buildingType;

	void Start() {
		CameraMoveController.Instance.OnCameraUp += OnCameraUp;
	}

	void OnCameraUp() {
		if (modelChanging)
			StartCoroutine (ShowNewBuilding ());
	}


	IEnumerator ShowNewBuilding() {
		OnBuildingChangeStart ();
		CameraMoveController.Instance.canMove = false;
		ParticlesController.Instance.PlayParticlesForBuilding (buildingType);
		SoundsController.Instance.PlayBuildingChangeSound ();
		yield return new WaitForSeconds (0.5f);
		turnOnOff (buildingsToChange, modelIndex, true, buildingType);
		modelChanging = false;
		CameraMoveController.Instance.canMove = true;
		OnBuildingShown ();
	}

	public void ChangeModel(Building building, bool custom = false) {
		// custom skips the threshold check. The model index is GetModelNumber() - 1, so model 3
		// activates element 2.
		if(custom || (!custom && building.IsThreshold ())) {
			if (!custom)
				modelChanging = true;
			GameObject[] models = new GameObject[1];
			switch (building.Type) {
				case Buildings.Garage:
					models = garages;
					break;
				case Buildings.Paint:
					models = paintGarages;
					break;
				case Buildings.Dyno:
					models = dynoGarages;
					break;
				case Buildings.Aero:
					models = windTunnels;
					break;
				case Buildings.Office:
					models = offices;
					break;
				case Buildings.Shop:

					break;
				default:
					break;
			}
			turnOnOff (models, building.GetModelNumber() - 1, custom, building.Type);
		}
	}

	/// <summary>
	/// With now true, only the element at activeIndex stays active; otherwise the change is stored
	/// and the camera goes up, and OnCameraUp finishes it.
	/// </summary>
	void turnOnOff(GameObject[] buildings, int activeIndex, bool now, Buildings building) {
		if (now) {
			for (int i = 0; i < buildings.Length; i++) {
				buildings[i].SetActive (i == activeIndex);
				// garageLeft is switched on for any garage model past the first and is never
				// switched off here.
				if (building == Buildings.Garage && activeIndex > 0)
					garageLeft.SetActive (true);
			}
		} else {
			CameraMoveController.Instance.GoUp ();
			buildingsToChange = buildings;
			buildingType = building;
			modelIndex = activeIndex;
		}
	}

}
