using UnityEngine;

public class SelectedEnemyImage : MonoBehaviour {

	public enum Type{
		Terroisttype1=0,
		Terroisttype2=1,
		Terroisttype3=2,
		None=3
	}
	private UITexture tex;
	public Texture2D[] texArray;
	public Type terroristType;

	// Use this for initialization
	void Start () {

		// The UITexture comes from this GameObject and is fetched only if still unset.
		if (tex == null) {
				
				tex = gameObject.GetComponent<UITexture>();

			}
		

	}

	
	// Update is called once per frame
	void Update () {
	
	
	}
}
