/*
 * Slides the pusher back and forth along world forward around its start point, by up to 幅, one
 * cycle every 2π/速さ seconds.
 */
using UnityEngine;

public class PusherMovePart : MonoBehaviour {

	private Rigidbody rig;
	private Vector3 最初の位置;
	public float 速さ;
  public float 幅;

	void Start() {
    最初の位置 = transform.position;

    rig = GetComponent<Rigidbody> ();
	}

	void Update() {
    前後に移動();
	}

  void 前後に移動(){
    rig.MovePosition(最初の位置 + Vector3.forward * Mathf.Sin(Time.time * 速さ ) * 幅);
  }
}
