/*
 * A shop toggle for a shoes extra. At start, a priced item is clickable only when it is affordable
 * or unlocked, and an unlocked item shows the bought label. Choosing a priced, locked pair starts
 * a MenuGUI purchase and resets the selection to the default; any other choice raises
 * ExtraShoesChanged.
 */
using UnityEngine;

public class ExtraShoesItem : MonoBehaviour
{
    public delegate void onExtraShoesChanged(Extra_Shoes shoe);
    public static event onExtraShoesChanged ExtraShoesChanged;
    public Extra_Shoes shoe;
    public int cost;
    public UIToggle defaultToggle;

    void Start()
    {
        if (cost == 0)
            return;
        
        collider.enabled = cost <= WCRUtils.GetCoins() || WCRUtils.IsExtraUnlocked<Extra_Shoes>(shoe);
        if (WCRUtils.IsExtraUnlocked<Extra_Shoes>(shoe))
            GetComponentInChildren<UILabel>().text = GameConstants.EXTRA_BOUGHT;
    }

    public void OnExtraShoesChanged(Extra_Shoes shoes)
    {
        if (cost > 0 && !WCRUtils.IsExtraUnlocked<Extra_Shoes>(shoe))
        {
            FindObjectOfType<MenuGUI>().BuyExtraItem<Extra_Shoes>(shoe, cost);
            // Coins and unlock state change later, in MenuGUI.ConfirmPurchase. Until then the
            // default toggle is selected again.
            GetComponent<UIToggle>().value = false;
            defaultToggle.value = true;
        }
        else
        {
            if (ExtraShoesChanged != null)
                ExtraShoesChanged(shoes);
        }
    }
}
