/*
 * Settings actions: wiping all saved data and quitting, and switching hard shadows on a light on
 * or off.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionPanel : MonoBehaviour
{
    public GameObject lightObject;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void DeleteAllData()
    {
        // On the next launch, PlaySceneManager reads InitialStart as 0 and again seeds 50 points
        // and the tutorial.
        PlayerPrefs.DeleteAll();
        Application.Quit();
    }

    public void RenderShadow(bool shadow)
    {
        if (shadow)
        {
            lightObject.GetComponent<Light>().shadows = LightShadows.Hard;
        }
        if (!shadow)
        {
            lightObject.GetComponent<Light>().shadows = LightShadows.None;
        }
    }
}
