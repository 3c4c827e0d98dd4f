/*
 * Shows one bullet icon per unit of the equipped gun's clip size and hides them one at a time as
 * shots are used. Start reads the size from the WeaponsController singleton, or uses 2 when there
 * is no gun model, then shows that many icons and backgrounds; decrementBulletClip hides the
 * highest visible icon and resetcurrentBulletClip shows them all again.
 */
using UnityEngine;
using System.Collections;

public class GunClipHandler : MonoBehaviour {

    public GameObject[] bulletClip;
    public GameObject[] bulletBG;
    int maxClip_size_value;
    int currentClipSize;

    GameObject gamePlay;
    // Use this for initialization
    void Start()
    {

       
        if (Singleton<WeaponsController>.Instance.GetGunModel() != null)
        {
            // Integer division truncates, so a clip size of 190 gives 5 icons and 37 gives 0.
            maxClip_size_value = Singleton<WeaponsController>.Instance.GetGunModel().GetGunClipSize() / 38;
            currentClipSize = maxClip_size_value;
            totalVisibleClips();
            totalVisibleClipsBg();
            print("TOM BAIIIIIIIIIIIIIII CLIP SIZE IS " + maxClip_size_value);
        }

        else
        {
            maxClip_size_value = 2;
            totalVisibleClips();
            totalVisibleClipsBg();
            print (" RON CLIP SIZE IS " + maxClip_size_value);
        }




    }

    public void totalVisibleClipsBg()
    {

        for (int a = 0; a < maxClip_size_value; a++)
        {
            bulletBG[a].SetActive(true);
        }
    }

    public void totalVisibleClips()
    {

        for (int a = 0; a < maxClip_size_value; a++)
        {
            bulletClip[a].SetActive(true);
        }
        // Refilling the count makes decrementBulletClip start hiding again from the last shown
        // icon.
        currentClipSize = maxClip_size_value;
    }

    public void decrementBulletClip()
    {
        // At zero nothing is hidden, which keeps the index from going below 0.
        if (currentClipSize > 0)
        {
            bulletClip[currentClipSize - 1].SetActive(false);
            currentClipSize--;

        }
    }

    public void resetcurrentBulletClip()
    {
        totalVisibleClips();
    }

   
   /// <summary>
   /// After a quarter second, it zeroes counterBullet on the GamePlayClickListener and shows the
   /// first clipSize icons, leaving currentClipSize unchanged.
   /// </summary>
   IEnumerator  ResetbulletClips(int clipSize)
    {

        yield return new WaitForSeconds(0.25f);
        gamePlay.GetComponent<GamePlayClickListener>().counterBullet = 0;

        for (int a = 0; a < clipSize ; a++)
        {
                bulletClip[a].SetActive(true);
                Debug.Log("I AM THERE " + bulletClip[a]);
        }
    }

    void Update()
    {

     

    }

}
