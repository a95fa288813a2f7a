/*
 * A shop toggle for a hands extra. A priced item is clickable at start only if it is affordable or
 * already unlocked, and an unlocked item shows the bought label. Selecting a priced, locked item
 * opens the purchase panel and reselects the default; any other selection raises ExtraHandChanged.
 */
using UnityEngine;

public class ExtraHandsItem : MonoBehaviour
{
    public delegate void onExtraHandChanged(Extra_Hands hand);
    public static event onExtraHandChanged ExtraHandChanged;
    public Extra_Hands hand;
    public int cost;
    public UIToggle defaultToggle;

    void Start()
    {
        if (cost == 0)
            return;

        collider.enabled = cost <= WCRUtils.GetCoins() || WCRUtils.IsExtraUnlocked<Extra_Hands>(hand);
        if (WCRUtils.IsExtraUnlocked<Extra_Hands>(hand))
            GetComponentInChildren<UILabel>().text = GameConstants.EXTRA_BOUGHT;
    }

    public void OnExtraHandsChanged(Extra_Hands hands)
    {
        // The unlock check and the purchase use the hand field, while the event forwards the
        // argument passed in.
        if (cost > 0 && !WCRUtils.IsExtraUnlocked<Extra_Hands>(hand))
        {
            FindObjectOfType<MenuGUI>().BuyExtraItem<Extra_Hands>(hand, cost);
            GetComponent<UIToggle>().value = false;
            defaultToggle.value = true;
        }
        else 
        {
            if (ExtraHandChanged != null)
                ExtraHandChanged(hands);
        }
    }
}
