/*
 * Destroys its own GameObject timeToDestroy seconds after it starts.
 */
using UnityEngine;

public class DestroyWithTime : MonoBehaviour
{

    public float timeToDestroy;

    void Start()
    {
        Destroy(gameObject, timeToDestroy);
    }
}
