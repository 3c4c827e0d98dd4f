/*
 * Runs the pause menu. On start it mutes the main camera's audio, fills the title and tip labels
 * from the selected level's description and, unless RemoveAdsStatus is set, asks the object tagged
 * Ads to show an ad. Each button handler plays the click sound, unmutes the camera and sets the
 * time scale to 1, then destroys the menu, reloads the current scene or loads scene 0.
 */
using UnityEngine;

public class PauseClick : MonoBehaviour {

	private GameObject rootUI;
	
	// Link
	public UILabel pausetitle;
	public UILabel pausetip;

	
	// Use this for initialization
	void Start () {
		
		rootUI = GameObject.Find("UI Root");
		Camera.main.GetComponent<AudioSource>().mute = true;
		textOnPause();
		
		// A missing key reads as 0, so ads show until the flag is stored as nonzero.
		if(PlayerPrefs.GetInt("RemoveAdsStatus",0) == 0)
		{
			GameObject adsObj = GameObject.FindGameObjectWithTag("Ads");
			if(adsObj != null)
			{
				adsObj.SendMessage("showheyzAdds");
			}
		}
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void textOnPause()
	{
		DescriptionModel desc = DescriptionController.Instance.getDescModel (MissionController.Instance.selectedLevel);
		pausetitle.text = desc.title;
		pausetip.text = desc.tip;
	}

	public void ResumeLevel()
	{
		
		
	
		
		GameObject.Find ("SoundHandler").GetComponent <GamePlaySoundHandler>().SoundToPlay("btnClick");
		
		Camera.main.GetComponent<AudioSource>().mute = false;
		
		// Destroy takes effect at the end of the frame, so the time-scale reset below still runs.
		GameObject.Destroy (gameObject,0.0f);
		Time.timeScale = 1.0f;
	}
	
	public void QuitToMenu()
	{		
		
		if(AdsManager.Instance)
		{
			AdsManager.Instance.OnHomeButton();
		}
		
		
		Time.timeScale = 1.0f;
		GameObject.Find ("SoundHandler").GetComponent <GamePlaySoundHandler>().SoundToPlay("btnClick");
		Camera.main.GetComponent<AudioSource>().mute = false;

		Application.LoadLevel (0);
	}
	public void restartLevel()
	{
		if(AdsManager.Instance)
		{
			AdsManager.Instance.OnReplayButton();
		}

		GameObject.Find ("SoundHandler").GetComponent <GamePlaySoundHandler>().SoundToPlay("btnClick");
		Camera.main.GetComponent<AudioSource>().mute = false;
		Time.timeScale = 1.0f;
		Application.LoadLevel (Application.loadedLevel);
	}
}
