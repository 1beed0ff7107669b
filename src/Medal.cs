/*
 * Holds a medal's point value and id; its methods do nothing.
 */
using UnityEngine;

public class Medal : MonoBehaviour
{

    public int price;
    public int id = 1;

    void Start()
    {

    }

    void Update()
    {

    }
}
