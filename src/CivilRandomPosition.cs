using UnityEngine;
using System.Collections;

public class CivilRandomPosition : MonoBehaviour {

    public GameObject[] bornPos;
    public int ReqCivils;
    public int civilsInStock;

    void Start()
    {
        bornPos = GameObject.FindGameObjectsWithTag("CivilBornPos");
        StartCoroutine("bornCivil");
    }

    IEnumerator bornCivil()
    {
        yield return new WaitForSeconds(1);
        for (int a = 0; a < ReqCivils; a++) {
            // Int Range excludes the max, so prefabs Civil1..Civil(civilsInStock-1) are picked.
            Instantiate(Resources.Load("Civilions/Civil" + Random.Range(1, civilsInStock)), bornPos[Random.Range(0, bornPos.Length)].transform.position, transform.rotation);

        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
