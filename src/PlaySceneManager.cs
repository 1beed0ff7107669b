/*
 * Holds money and item counts and saves each change to PlayerPrefs at once. On Start it loads the
 * save, seeding 50 points and showing the tutorial on first launch, then deactivates the listed
 * objects. Points won also go to LevelManager as experience.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlaySceneManager : MonoBehaviour {

  private int money;
  public int[] 所持アイテム量;
  public GameObject[] 投入物;
  public GameObject[] specialItems;
  public GameObject[] setActiveFalseObjects;
  public GameObject levelManager;
  public GameObject tutorialPanel;
  public Text スコアテキスト;

  /// <summary>
  /// Every write through this setter refreshes the score text and saves.
  /// </summary>
  public int Money{
    get {
      return money;
    }
    set {
      money = value;
      RefreshScoreText();
      所持ポイントセーブ保存();
    }

  }
  // Use this for initialization
  void Start () {
    セーブ読み込み();
    AllSetActiveFalse ();
  }

  void AllSetActiveFalse () {
    for (int i = 0; i < setActiveFalseObjects.Length; i++) {
      setActiveFalseObjects [i].SetActive (false);
    }
  }

  public void 所持ポイント加算(int value){
    Money += value;
    levelManager.GetComponent<LevelManager>().経験値獲得(value);
  }

  void RefreshScoreText(){
    スコアテキスト.text = "" + Money;
  }

  public void 所持ポイントセーブ保存(){
    PlayerPrefs.SetInt ("所持ポイント",Money);
  }

  void セーブ読み込み(){
    // InitialStart runs before the read below, so its 50 points are what loads on first launch.
    if (PlayerPrefs.GetInt ("InitialStart") == 0) {
      PlayerPrefs.SetInt("InitialStart",1);
      InitialStart();
    }
    // Writes the field directly, so nothing is saved back.
    money = PlayerPrefs.GetInt ("所持ポイント");
    RefreshScoreText();
    for (int i = 0; i < 所持アイテム量.Length; i++) {
      // Keys are Item_Number plus the index, and a missing key reads as 0.
      所持アイテム量 [i] = PlayerPrefs.GetInt ("Item_Number" + i);
    }

  }
  void InitialStart () {
    PlayerPrefs.SetInt ("所持ポイント",50);
    tutorialPanel.SetActive (true);
  }

    public void アイテム消費(int itemNumber)
    {
        // Nothing here stops the count from going below zero.
        所持アイテム量[itemNumber]--;
        PlayerPrefs.SetInt("Item_Number" + itemNumber, 所持アイテム量[itemNumber]);
    }

    public void AddItem(int itemNumber)
    {
        所持アイテム量[itemNumber]++;
        PlayerPrefs.SetInt("Item_Number" + itemNumber, 所持アイテム量[itemNumber]);
    }

    public int GetLevel() {
      return levelManager.GetComponent<LevelManager>().lv;
    }
}
