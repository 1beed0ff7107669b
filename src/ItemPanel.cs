/*
 * Shop entry for one item. Each time it is enabled, it shows the lock panel if the level is below
 * openLevel. Otherwise it shows the owned count on the use button and enables buying only when
 * Money covers the price.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemPanel : MonoBehaviour
{

    public PlaySceneManager playSceneManager;
    public GameObject lockedPanel;

    public int itemId;
    public int itemPrice;
    public int openLevel;

    public Text 使うボタンテキスト;
    public Button 使うボタン;

    public Button buyButton;

    void OnEnable()
    {
        if (openLevel > playSceneManager.GetLevel())
        {
            lockedPanel.SetActive(true);
        } else
        {
            lockedPanel.SetActive(false);

            int itemNum = playSceneManager.所持アイテム量[itemId];

            if (itemNum > 0)
            {
                使うボタンテキスト.text = "使う(" + itemNum + ")";
                使うボタン.interactable = true;
            } else
            {
                使うボタンテキスト.text = "使う(0)";
                使うボタン.interactable = false;
            }

            BuyButtonRefresh();
        }
    }

    public void BuyItem()
    {
        // Nothing here checks money; the buy button is interactable only when Money is at least
        // itemPrice, so 30 against a price of 50 leaves it disabled.
        playSceneManager.Money -= itemPrice;
        playSceneManager.AddItem(itemId);
        // Re-runs the enable logic so both buttons reflect the purchase.
        OnEnable();
    }

    void BuyButtonRefresh()
    {
        if (playSceneManager.Money < itemPrice)
        {
            buyButton.interactable = false;
        } else
        {
            buyButton.interactable = true;
        }
    }
}
