/*
 * Slides a trigger zone from side to side around its start point. When a medal falls in, the zone
 * credits the medal's price, adds one slot stock and destroys the medal half a second later.
 */
using UnityEngine;

public class BonusZone : MonoBehaviour
{

    public AudioClip ボーナス音;

    public GameObject playSceneManager;
    public GameObject メダル達;
    public GameObject slotMachine;

    public float 振幅 = 4f;
    public float 速さ = 1f;

    private Vector3 初期位置;

    void Start()
    {
        初期位置 = transform.position;
    }

    void OnTriggerEnter(Collider col)
    {
        // The collider sits on a child of the medal, and its parent carries the Item tag and the
        // Medal component, so every collider that enters needs a parent.
        if (col.transform.parent.tag == "Item")
        {
            int price = col.transform.parent.GetComponent<Medal>().price;
            playSceneManager.GetComponent<PlaySceneManager>().所持ポイント加算(price);
            slotMachine.GetComponent<Slot>().AddStock();
            Destroy(col.transform.parent.gameObject, 0.5f);
        }
    }

    void Update()
    {
        GetComponent<Rigidbody>().MovePosition(初期位置 + Vector3.right * Mathf.Sin(Time.time * 速さ) * 振幅);
    }
}
