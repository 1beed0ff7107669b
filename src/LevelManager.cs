/*
 * Turns saved experience into a level, where reaching level n needs 5 times n squared points,
 * shows progress toward the next level as a bar offset, and saves experience after each gain.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {

  public Text レベルテキスト;
  public GameObject bar;
  public GameObject ポップウィンドウ;

  public int lv;
  int 経験値;

	// Use this for initialization
	void Start () {
    経験値 = PlayerPrefs.GetInt ("exp");
    // Inverts 5 times lv squared: 50 exp gives floor of the square root of 10, which is 3.
    lv = Mathf.FloorToInt (Mathf.Sqrt (経験値 * 0.2f));
    レベル経験値更新 ();
	}

  void レベル経験値更新 () {
    // Fraction from this level's threshold to the next: with 50 exp, (50 - 45) / (80 - 45) is
    // about 0.14, which puts the bar at x of about -86.
    float 経験値比 = ((float)経験値 - lv * lv * 5) / ((lv + 1) * (lv + 1) * 5 - lv * lv * 5);
    while (経験値比 >= 1) {
      lv++;
      経験値比 = ((float)経験値 - lv * lv * 5) / ((lv + 1) * (lv + 1) * 5 - lv * lv * 5);
      ポップウィンドウ.SendMessage("SendPopMessage","レベルアップ");
    }
    bar.GetComponent<RectTransform>().localPosition = new Vector3((-100 + 経験値比 * 100),0,0);
    レベルテキスト.text = "" + lv;
  }

  public void 経験値獲得(int 獲得する経験値) {
    経験値 += 獲得する経験値;
    レベル経験値更新 ();
    PlayerPrefs.SetInt ("exp",経験値);
  }
}
