/*
 * Scrolls this object's material texture by setting its main texture offset every frame to elapsed
 * time multiplied by the U and V speeds.
 */
using UnityEngine;

/// <summary>
/// 水面のテクスチャを動かすクラス
/// </summary>
public class WaterFlow : MonoBehaviour {

    //U方向の速さ
    public float m_SpeedU = 0.1f;
    //V方向の速さ
    public float m_SpeedV = -0.1f;

    void Update()
    {
        float offsetU = Time.time * m_SpeedU;	// U方向のオフセット値生成
        float offsetV = Time.time * m_SpeedV;	// V方向のオフセット値生成

        if (GetComponent<Renderer>())
        {
            // オフセット値をrendererにセットすることでテクスチャの表示位置をスライドする
            GetComponent<Renderer>().material.mainTextureOffset = new Vector2(offsetU, offsetV);
        }
    }
}
