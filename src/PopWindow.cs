/*
 * Queues pop-up messages in a ten-slot ring and shows one every two seconds through an animator
 * trigger. The loop starts only if it is not already running.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PopWindow : MonoBehaviour {

  bool isPopping;
  int counter = 0;
  int remaining = 0 ;
  string[] popText = new string[10];

  public void SendPopMessage(string text){
    // Writes after the pending messages: counter 3 with 2 waiting stores to slot 5, and an
    // eleventh pending message overwrites one not yet shown.
    popText [(counter + remaining)%popText.Length] = text;
    remaining++;
    if (!isPopping) {
      StartCoroutine ("Pop");
    }
  }

  IEnumerator Pop(){
    isPopping = true;
    while (remaining > 0) {
        GetComponentInChildren<Text>().text = popText[(counter) % popText.Length];
        GetComponent<Animator>().SetTrigger("pop");
        remaining--;
        counter++;
        yield return new WaitForSeconds(2.0f);
    }
    isPopping = false;
  }
}
