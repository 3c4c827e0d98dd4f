using UnityEngine;

public class AmbientBackGroundMusic : MonoBehaviour {

    // Use this for initialization
    void Start () {
        if (Constants.isAudioOn()) {
            GameObject.Find("SoundHandler").GetComponent<GamePlaySoundHandler>().SoundToPlay("rogerThat");
        }
        // Music comes from the main camera's AudioSource and is set to loop right after it starts.
        if (Constants.isMusicOn()) {
            Camera.main.GetComponent<AudioSource>().Play();
            Camera.main.GetComponent<AudioSource>().loop = true;
        }

    }

    // Update is called once per frame
    void Update () {
		
	}
}
