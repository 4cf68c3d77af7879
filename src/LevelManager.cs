/*
 * On enable, it turns on the level object that matches the selected mission mode and level number.
 * It then spawns the saved vehicle at that level's spawn point with the saved color.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
public class LevelManager : MonoBehaviour
{
	public GameObject[]  CarsList;
	public Material[] CarMat;
	public GameObject[] LevelList;

	[HideInInspector]
	public Level currlevel;
	int CarIndex;

	void OnEnable()
	{
		CheckLevelToEnable();
	}
	void CarEnable()
	{
		CarIndex = PlayerPrefs.GetInt("SelectedVehicle", 0);
		// The saved index must lie within CarsList, and the saved color index within CarMat.
		GameObject vehicle = Instantiate(CarsList[CarIndex]);
		// Only the local transform values are copied, so the spawn marker's local position becomes
		// the car's position.
		vehicle.transform.localPosition=currlevel.vehiclePos.localPosition;
		vehicle.transform.localEulerAngles=currlevel.vehiclePos.localEulerAngles;
		print("vehicle pos after "+currlevel.vehiclePos.localPosition);

		int colorIndex = PlayerPrefs.GetInt("SelectedVehicleColor",0);
		vehicle.GetComponent<PlayerController>().vehicleBody.GetComponent<MeshRenderer>().material.mainTexture=CarMat[colorIndex].mainTexture;
	}

	void CheckLevelToEnable()
	{
		int levelNo = 0;
		if(UIController.SelectedMissionMode ==1)
		{
			// Each mode covers a block of ten levels. For example, mode 2 with level 3 gives
			// levelNo 13, which is LevelList[12].
			levelNo= UIController.SelectedLevel;
		}
		else if(UIController.SelectedMissionMode ==2)
		{
			levelNo=10+ UIController.SelectedLevel;
		}
		else if(UIController.SelectedMissionMode ==3)
		{
			levelNo=20+ UIController.SelectedLevel;
		}
		// An unknown mode leaves levelNo at 0, and the index of -1 would then throw.
		LevelList[levelNo-1].SetActive(true);
		currlevel =LevelList[levelNo-1].GetComponent<Level>();
		print("vehicle pos "+currlevel.vehiclePos.localPosition );
		// Must run after currlevel is set, because the spawn pose is read from it.
		CarEnable();
	}
}
