/*
 * Throws a medal on tap when money and the limiter's remaining count are both above zero. It
 * spawns the first 投入物 prefab near the pointer under the medal parent, plays a sound and
 * decrements both counts.
 */
using UnityEngine;

public class MedalLauncher : MonoBehaviour
{
    AudioSource audioSource;
    public AudioClip 投入音;

    public GameObject sceneManager;
    public GameObject medalParent;
    public GameObject throwLimitter;

    bool onUi;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void 投入()
    {
        if (sceneManager.GetComponent<PlaySceneManager>().Money > 0 && throwLimitter.GetComponent<ThrowInLimitter>().Residual > 0)
        {
            アイテムを生成して投げる();
            投げる音を鳴らす();
            // Goes through the Money setter, so the score text and the saved points update.
            sceneManager.GetComponent<PlaySceneManager>().Money--;
            throwLimitter.GetComponent<ThrowInLimitter>().Residual--;
        }
    }

    void 投げる音を鳴らす()
    {
        audioSource.PlayOneShot(投入音);
    }

    void アイテムを生成して投げる()
    {
        GameObject item = sceneManager.GetComponent<PlaySceneManager>().投入物[0];
        // Only the pointer's screen x is used, and the fixed y and depth of 3 plus the offsets set
        // the drop height and distance.
        Vector3 createPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, 3, 3)) + Vector3.forward * 2.3f + Vector3.up * 3;
        GameObject obj = Instantiate(item, createPos, Quaternion.identity) as GameObject;
        obj.transform.parent = medalParent.transform;
    }
}
