/*
 * Tracks up to four throws left, shows them as four images, and adds one each second after a
 * two-second delay.
 */
using UnityEngine;

public class ThrowInLimitter : MonoBehaviour {


	public GameObject[] residualImage;

	private int residual = 4;

	public int Residual{
		get{
			return residual;
		}
		set{
			residual = value;
			RefreshDisplay();
		}
	}


	void RefreshDisplay(){
		
		for( int i = 0 ; i < residual ; i++){
			residualImage[i].SetActive(true);
		}
		// residualImage needs four entries and residual must stay between 0 and 4.
		for( int i = 3 ; i > residual - 1 ; i--){
			residualImage[i].SetActive(false);
		}
	}

	// Use this for initialization
	void Start () {
		InvokeRepeating("AddResidual",2.0f,1.0f);
	}

	void AddResidual(){
		if( Residual >= 4 ){
			return;
		}
		Residual++;
	}
	
}
