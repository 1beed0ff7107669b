/*
 * Drives the hand's special moves. A table bang shakes the camera and kicks every medal, a lotion
 * rub makes the pusher slippery, and there are lowered gravity and a wall pose. Each public method
 * starts an effect and ends it with a delayed Invoke or a coroutine.
 */
using UnityEngine;
using System.Collections;

public class HandScript : MonoBehaviour
{

    public AudioClip daibanSound;

    Animator anim;

    public PhysicMaterial slipperyPMaterial;
    public PhysicMaterial defaultPMaterial;

    public GameObject pusherPart;
    public GameObject mainCamera; 
    public GameObject メダル達; 

    public float 台バン振幅;
    public float  壁時間;
    /// <summary>
    /// Gravity as it was at Start, which MoonGravity scales and EarthGravity restores.
    /// </summary>
    private float gravity;
    private Vector3 カメラ初期位置;

    void Start()
    {
        anim = GetComponent<Animator>();
        gravity =Physics.gravity.y;
        // The camera's resting place, so a shake that starts during another still returns to it.
        カメラ初期位置 = mainCamera.transform.position;
    }

    public void 台バン()
    {
        anim.SetTrigger("台バン");
        // Both the coroutine and the impulse wait 0.8 s, so the shake begins as the medals are
        // kicked.
        StartCoroutine("カメラを揺らす",1f);
        Invoke("オブジェクトに衝撃を与える",0.8f);
    }

    public void RubLotion(float sec)
    {
        anim.SetTrigger("RubLotion");
        pusherPart.GetComponent<BoxCollider>().material=slipperyPMaterial;
         Invoke("RemoveLotion",sec);
    }
    public void MoonGravity(float sec)
    {
        // Physics.gravity is global, so this changes every rigidbody in the scene. Overlapping
        // calls each schedule their own restore, and the earliest restore ends the effect.
        Physics.gravity = Vector3.up * gravity * 0.6f;
        Invoke("EarthGravity",sec);
    }

    public void 壁化()
    {
        anim.SetBool("壁",true);
        // The wall pose clears after 壁時間 seconds.
        Invoke ("壁から戻る",壁時間);
    }
    public void 壁から戻る(){
        anim.SetBool("壁",false);
    }

    void オブジェクトに衝撃を与える() {
        GetComponent<AudioSource>().PlayOneShot(daibanSound);
        Rigidbody[] 子 = メダル達.GetComponentsInChildren<Rigidbody> ();
        for (int i = 0; i < 子.Length; i++) {
            // Adds a fixed velocity change of one unit up and one along minus z, whatever the
            // mass.
            子 [i].velocity += new Vector3 (0, 1, -1);
        }
    }
    IEnumerator カメラを揺らす(float 揺らす時間){
        // This times the remaining time starts at 台バン振幅 and falls linearly to 0. With 台バン振幅 0.5
        // over 1 s, the peak offset is 0.5 at first and 0.25 halfway.
        float 振り幅 = 1 / 揺らす時間 * 台バン振幅 ;
        float 過ぎた時間  = 0f;
        yield return new WaitForSeconds(0.8f);

        while (過ぎた時間 < 揺らす時間) {
            mainCamera.transform.position = カメラ初期位置 + Vector3.up * Mathf.Sin (過ぎた時間 * 40) * (揺らす時間 - 過ぎた時間) * 振り幅;
            yield return new WaitForEndOfFrame ();
            過ぎた時間 += Time.deltaTime;
        }

        mainCamera.transform.position = カメラ初期位置;
    }

    void RemoveLotion()
    {
        pusherPart.GetComponent<BoxCollider>().material=defaultPMaterial;
    }
    void EarthGravity()
    {
        Physics.gravity = Vector3.up * gravity;
    }
}
