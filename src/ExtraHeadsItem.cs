/*
 * A shop toggle for a heads extra. A priced item is enabled only if the player can afford it or
 * already owns it, and an owned item shows the bought label. Choosing a locked, priced head starts
 * a purchase through MenuGUI and reselects the default; any other choice raises ExtraHeadChanged.
 */
using UnityEngine;

public class ExtraHeadsItem : MonoBehaviour
{
    public delegate void onExtraHeadChanged(Extra_Heads head);
    public static event onExtraHeadChanged ExtraHeadChanged;
    public Extra_Heads head;
    public int cost;
    public UIToggle defaultToggle;

    void Start()
    {
        // Free items skip both checks and keep their collider as it was set in the scene.
        if (cost == 0)
            return;

        collider.enabled = cost <= WCRUtils.GetCoins() || WCRUtils.IsExtraUnlocked<Extra_Heads>(head);
        if (WCRUtils.IsExtraUnlocked<Extra_Heads>(head))
            GetComponentInChildren<UILabel>().text = GameConstants.EXTRA_BOUGHT;
    }

    public void OnExtraHeadChanged(Extra_Heads head)
    {
        if (cost > 0 && !WCRUtils.IsExtraUnlocked<Extra_Heads>(head))
        {
            FindObjectOfType<MenuGUI>().BuyExtraItem<Extra_Heads>(head, cost);
            GetComponent<UIToggle>().value = false;
            defaultToggle.value = true;
        }
        else
        {
            if (ExtraHeadChanged != null)
                ExtraHeadChanged(head);
        }
    }
}
