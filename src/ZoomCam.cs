using UnityEngine;


public class ZoomCam : MonoBehaviour
{
	public GameObject disableSwitcher;	
	public GameObject disablePoliceCounter;
	public GameObject scope;
	public GameObject Gun;
	public GameObject NormalCoursor;
	public GameObject zoomBar;
	/// <summary>
	/// Static, so every ZoomCam shares one state; true means normal view, so the next click enters
	/// scope view.
	/// </summary>
	public static bool zoom;
	void Start()
	{
		zoom = true;// camera is not zoom in
		disablePoliceCounter.SetActive(true);// this is the counter of killed civlas and police enemies
	}
	void Update()
	{
	}

	/// <summary>
	/// Each call flips the view; the else branch only runs when zoom is true, so exactly one branch
	/// runs per click.
	/// </summary>
	public void zoomClick()
	{
		if (zoom == false)	//if zoom is false then display normal scene
		{
			disablePoliceCounter.SetActive(true);
			Gun.SetActive(true);
			NormalCoursor.SetActive(true);
			scope.SetActive(false);			
			zoomBar.SetActive(false);
			print("asdasd");
			zoom = true;// set zoom is true
		}

		else if (zoom == true) // if zoom is equal to true then activate the scope mode
		{
			print("Zoom is true");//print t check it is working or not
			
			disablePoliceCounter.SetActive(false);//disbale counter
			// Only the scope branch sets the field of view; returning to normal view leaves it at
			// 60.
			Camera.main.fieldOfView = 60f;// its a feild of view of the camera it set to 60 in default
			Gun.SetActive(false);// disbale the gun so that we can display our scope on the center of screen
			NormalCoursor.SetActive(false);//disable our crousor
			scope.SetActive(true);// enable the image that we are using to show the scope
			
			zoomBar.SetActive(true);// enable the bar at the left side of scope which tells us our target enemy health percentage		
			
			zoom = false;// after completing all these define steps then set zoom to false
		}
	}
}
