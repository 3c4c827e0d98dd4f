using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AttentionAnimHandler : UnityEngine.MonoBehaviour
{
    void Start()
    {
        StartCoroutine(attentionPanelAnim());
    }


    IEnumerator attentionPanelAnim()
    {
        // Waits three seconds of scaled time, then slides in the alert panel on Cover_Parent.
        yield return new WaitForSeconds(3f);
        GameObject an = GameObject.Find("Cover_Parent");
        Debug.Log("******************");
        an.GetComponent<TweenPosition>().enabled = true;
        an.GetComponent<TweenPosition>().Play(true);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
