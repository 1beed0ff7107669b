using UnityEngine;

public class WaterSurface : MonoBehaviour {

	public GameObject 水しぶきパーティクル;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter(Collider col){
		// Only objects tagged Item splash; the parent is removed, so an Item collider must have a
		// parent.
		if( col.tag == "Item" ){
			GameObject newObj = Instantiate(水しぶきパーティクル,col.transform.position,Quaternion.identity) as GameObject;
			// The one second delay lets the item sink visibly while the splash plays.
			Destroy(col.transform.parent.gameObject,1.0f);
			Destroy(newObj,1.0f);
		}
	}
}
