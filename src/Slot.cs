/*
 * Runs a three-reel slot game. Each AddStock call banks one spin and starts the SpinSlot coroutine
 * unless it is already running. The coroutine spins while stock remains, animating two images per
 * reel and picking a random face from 0 to 3 for each reel. It then awards experience, items or a
 * bonus medal through the level manager, scene manager and pop window, and parents spawned objects
 * under medalParent.
 */
using UnityEngine;
using System.Collections;

public class Slot : MonoBehaviour {


	public AudioClip slotSe;
	public AudioClip medalBonusSe;
	public AudioClip banzaiSe;

	public GameObject medalParent;

	public GameObject levelManager;

	public GameObject sceneManager;

	public GameObject pop;

	public GameObject[] slotLeft;
	public GameObject[] slotCenter;
	public GameObject[] slotRight;

	public GameObject[] slotStock;

	/// <summary>
	/// Banked spins; UpdateStockDisplay clamps this to 7, so AddStock calls past seven are lost.
	/// </summary>
	private int stock = 0;
	
	private bool isSpinning = false;

	// Use this for initialization
	void Start () {
		
	}

    public void AddStock(){
    	stock++;

    	UpdateStockDisplay();

    	// A running spin picks up the raised stock in its while loop, so only one coroutine runs
    	// at a time.
    	if( !isSpinning ){
    		StartCoroutine(SpinSlot());
    	}
    }

    private void UpdateStockDisplay(){

     	// slotStock needs at least seven entries; lamps below stock turn yellow and the rest turn
     	// gray.
     	if( stock > 7 ) stock = 7;

     	for( int i = 0; i < stock ; i++ ){
     		slotStock[i].GetComponent<UnityEngine.UI.Image>().color = Color.yellow;
     	}

     	for( int i = stock; i < 7 ; i++ ){
     		slotStock[i].GetComponent<UnityEngine.UI.Image>().color = Color.gray;
     	}
    }

    IEnumerator SpinSlot(){

    	isSpinning = true;

    	while( stock > 0 ){

	    	GetComponent<AudioSource>().PlayOneShot(slotSe);

    		yield return new WaitForSeconds(0.2f);

    		stock--;

    		UpdateStockDisplay();

    		float slotTime = 1.3f;

    		float spinProgress = 0;
    		while( slotTime > 0 ){

    			for( int i = 0 ; i < 2 ; i++ ){
    				// Each reel's two images sit 200 apart inside a 400-unit cycle; at
    				// spinProgress 0.1 the left reel gives 300%400-200=100, so image 0 is at
    				// y=-100 and image 1 is at y=100.
    				slotLeft[i].GetComponent<RectTransform>().localPosition = -Vector3.up * ((spinProgress * 3000 + i * 200) % 400 - 200  );
	    			slotCenter[i].GetComponent<RectTransform>().localPosition = -Vector3.up * ((spinProgress * 1800 + i * 200) % 400 - 200  );
	    			slotRight[i].GetComponent<RectTransform>().localPosition = -Vector3.up * ((spinProgress * 1440 + i * 200) % 400 - 200  );
    			}

    			spinProgress += Time.deltaTime;
    			slotTime -= Time.deltaTime;
    			yield return new WaitForEndOfFrame();
    		}

    		int left = Random.Range(0,4);
    		int center = Random.Range(0,4);
    		int right = Random.Range(0,4);

    		Debug.Log("" + left + "," +center+ "," + right );

    		for( int i = 0 ; i < 2 ; i++ ){
    			// Snaps each reel to its chosen face; face 2 puts image 0 at y=50 and image 1 at
    			// y=-150.
    			slotLeft[i].GetComponent<RectTransform>().localPosition = Vector3.up * ((left * 100 + i * 200) % 400 - 150 );
    			slotCenter[i].GetComponent<RectTransform>().localPosition = Vector3.up * ((center * 100 + i * 200) % 400 - 150 );
    			slotRight[i].GetComponent<RectTransform>().localPosition = Vector3.up * ((right * 100 + i * 200) % 400 - 150 );
    		}

    		// Three of a kind awards the prize for that face.
    		if( left == center && center == right ){
    			GetComponent<AudioSource>().PlayOneShot(banzaiSe);
    			switch(center){
    				case 0:
    					levelManager.GetComponent<LevelManager>().経験値獲得(300);
    					pop.GetComponent<PopWindow>().SendPopMessage("300経験値獲得 !!");
    					break;
    				case 1:
    					SpawnItem(1);
    					pop.GetComponent<PopWindow>().SendPopMessage("ダイヤゲット(40P)");
    					break;
    				case 2:
    					SpawnItem(2);
    					pop.GetComponent<PopWindow>().SendPopMessage("宝ゲット(55P)");
    					break;
    				case 3:
    					sceneManager.GetComponent<PlaySceneManager>().AddItem(1);
    					pop.GetComponent<PopWindow>().SendPopMessage("横壁ゲット！");
    					break;
    				default:
    					pop.GetComponent<PopWindow>().SendPopMessage("工事中");
    					break;
    			}
    		}else{

    			// After adding one mod 4, all values above 1 means every face was 1 or 2, which
    			// gives medal 2; all values at most 1 means every face was 3 or 0, which gives
    			// medal 3; mixed faces give nothing.
    			left = (left + 1) % 4;
    			center = (center + 1) % 4;
    			right = (right  + 1) % 4;

    			if( left > 1 && center > 1 && right > 1  ){
    				SpawnBonusMedal(2);
    			}else if ( left <= 1 && center <= 1 && right <= 1 ){
    				SpawnBonusMedal(3);
    			}
    		}

    		yield return new WaitForSeconds(2.0f);
    	}

		isSpinning = false;
    }

    void SpawnBonusMedal(int itemId){
 		GameObject newObj = Instantiate(sceneManager.GetComponent<PlaySceneManager>().投入物[itemId], new Vector3(0,2,1), Quaternion.identity) as GameObject;
		
		newObj.transform.parent = medalParent.transform;

		GetComponent<AudioSource>().PlayOneShot(medalBonusSe);
    }

    void SpawnItem(int val){
 		GameObject newObj = Instantiate(sceneManager.GetComponent<PlaySceneManager>().specialItems[val], new Vector3(0,2,1), Quaternion.identity) as GameObject;
		
		newObj.transform.parent = medalParent.transform;
    }
}
