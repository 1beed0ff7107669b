/*
 * Scores medals that reach this trigger: credits the medal's price, plays a sound, shows a point
 * label at the medal's position and destroys the medal two seconds later.
 */
using UnityEngine;

public class GetZone : MonoBehaviour
{

    public AudioClip ぽこ音;

    public GameObject playSceneManager;
    public GameObject getPointEffect;
    AudioSource audioSource;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    void OnTriggerEnter(Collider col)
    {
        // The tag and the Medal component are read from the collider's parent, so a collider with
        // no parent would throw here.
        if (col.transform.parent.tag == "Item")
        {
            int price = col.transform.parent.GetComponent<Medal>().price;
            playSceneManager.GetComponent<PlaySceneManager>().所持ポイント加算(price);
            audioSource.PlayOneShot(ぽこ音);
            getPointEffect.GetComponent<GetPointEffect>().NewGetPointEffect(price, col.transform.position);
            Destroy(col.transform.parent.gameObject, 2f);
        }
    }
}
