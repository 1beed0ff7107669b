/*
 * Spawns a short-lived UI label reading +point under this object, placed from a world position and
 * sized by the points won.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetPointEffect : MonoBehaviour
{

    public GameObject pointGetEffectPrefab;

    public void NewGetPointEffect(int point, Vector3 position)
    {
        // World x is stretched by 220 into local UI x while y stays fixed, so only the horizontal
        // position follows the medal.
        Vector3 effectPos = new Vector3(position.x * 220, -300, 0);
        GameObject obj = Instantiate(pointGetEffectPrefab);
        obj.transform.parent = gameObject.transform;
        obj.GetComponent<RectTransform>().localPosition = effectPos;
        // Scale is 1 plus 0.2 per point, so 5 points gives 2x.
        obj.GetComponent<RectTransform>().localScale = Vector3.one * point * 0.2f + Vector3.one;
        obj.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
        obj.GetComponentInChildren<Text>().text = "+" + point;
        Destroy(obj,1.15f);
    }
}
