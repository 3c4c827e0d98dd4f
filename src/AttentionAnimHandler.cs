/*
 * Waits three seconds after the object starts, then finds the object named Cover_Parent, enables
 * its TweenPosition and plays it forward once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AttentionAnimHandler : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(attentionPanelAnim());
    }


    IEnumerator attentionPanelAnim()
    {
        yield return new WaitForSeconds(3f);
        GameObject coverParent = GameObject.Find("Cover_Parent");
        Debug.Log("******************");
        coverParent.GetComponent<TweenPosition>().enabled = true;
        coverParent.GetComponent<TweenPosition>().Play(true);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
