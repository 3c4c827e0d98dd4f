/*
 * Picks a sound by name, maps it to a fixed slot in the audioClip array and plays that clip on
 * this object's AudioSource, but only while Constants.isAudioOn() reports audio as on.
 */
using System.Collections.Generic;
using UnityEngine;
public class GamePlaySoundHandler : MonoBehaviour {
	
	/// <summary>
	/// Clips are chosen by position, and the switch below reads indices 0 through 12, so the array
	/// needs at least 13 entries in that order.
	/// </summary>
	public AudioClip[] audioClip;                    
   
	static Dictionary<string, int> eg;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    /// <summary>
    /// A name that matches no case plays nothing; PlayOneShot lets clips overlap instead of cutting
    /// each other off.
    /// </summary>
    public void SoundToPlay(string sound)
    {
        if (Constants.isAudioOn())
        {
            switch (sound)
            {
                case "enemyDie":
                    // enemyDie layers two clips at once, index 0 plus index 8, the clip civilDie
                    // plays on its own.
                    GetComponent<AudioSource>().PlayOneShot(audioClip[0]);
                    GetComponent<AudioSource>().PlayOneShot(audioClip[8]);
                    break;
                case "rogerThat":
                    GetComponent<AudioSource>().PlayOneShot(audioClip[1]);
                    break;
                case "zoom":
                    GetComponent<AudioSource>().PlayOneShot(audioClip[2]);
                    break;
                case "LevelUp":
                    GetComponent<AudioSource>().PlayOneShot(audioClip[3]);
                    break;
                case "Fire":
                    GetComponent<AudioSource>().PlayOneShot(audioClip[4]);
                    break;
                case "missionFailed":
                    GetComponent<AudioSource>().PlayOneShot(audioClip[5]);
                    break;
                // femaleShout and femaleDie share clip 6.
                case "femaleShout":
                    GetComponent<AudioSource>().PlayOneShot(audioClip[6]);
                    break;

                case "btnClick":
                    GetComponent<AudioSource>().PlayOneShot(audioClip[7]);
                    break;
                case "blast":
                    GetComponent<AudioSource>().PlayOneShot(audioClip[9]);
                    break;

                case "enemyFire":
                    GetComponent<AudioSource>().PlayOneShot(audioClip[10]);
                    break;
                case "civilDie":
                    GetComponent<AudioSource>().PlayOneShot(audioClip[8]);
                    break;
                case "magic":
                    GetComponent<AudioSource>().PlayOneShot(audioClip[11]);
                    break;
                case "femaleDie":
                    GetComponent<AudioSource>().PlayOneShot(audioClip[6]);
                    break;
                 case "maleHelp":
                    GetComponent<AudioSource>().PlayOneShot(audioClip[12]);
                    break;
            }

        }
    }
}
