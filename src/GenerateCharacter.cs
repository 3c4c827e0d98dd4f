/*
 * On start, spawns one enemy and one VIP, each at the position and rotation of a randomly chosen
 * marker from its own array.
 */
using UnityEngine;
public class GenerateCharacter : MonoBehaviour {
	public GameObject enemy;
	public GameObject vip;
    public GameObject[] vipPos;
    public GameObject[] enemyPos;
    // Use this for initialization
    void Start () {
        // Integer Random.Range excludes its upper bound, so any index from 0 to Length-1 can be
        // picked.
        GameObject ePos = enemyPos[Random.Range(0, enemyPos.Length)];
        GameObject vPos = vipPos[Random.Range(0, vipPos.Length)];
        Instantiate(enemy, ePos.transform.position, ePos.transform.rotation);
        Instantiate(vip, vPos.transform.position, vPos.transform.rotation);
    }
	// Update is called once per frame
	void Update () {
	
	}
}
