/*
 * A shop toggle for a captain extra. On start, a priced item is clickable only when the player can
 * afford it or has already unlocked it, and an unlocked item shows the bought label. Selecting a
 * priced, locked captain opens the MenuGUI purchase panel and moves the selection back to the
 * default toggle; any other selection is broadcast.
 */
using UnityEngine;

public class ExtraCaptainItem : MonoBehaviour
{
    public delegate void onExtraCaptainChanged(Extra_Captain captain);
    public static event onExtraCaptainChanged ExtraCaptainChanged;
    public Extra_Captain captain;
    public int cost;
    public UIToggle defaultToggle;

    void Start()
    {
        if (cost == 0)
            return;
        
        collider.enabled = cost <= WCRUtils.GetCoins() || WCRUtils.IsExtraUnlocked<Extra_Captain>(captain);
        if (WCRUtils.IsExtraUnlocked<Extra_Captain>(captain))
            GetComponentInChildren<UILabel>().text = GameConstants.EXTRA_BOUGHT;
    }

    public void OnExtraCaptainChanged(Extra_Captain captain)
    {
        if (cost > 0 && !WCRUtils.IsExtraUnlocked<Extra_Captain>(captain))
        {
            FindObjectOfType<MenuGUI>().BuyExtraItem<Extra_Captain>(captain, cost);
            GetComponent<UIToggle>().value = false;
            defaultToggle.value = true;
        }
        else
        {
            if(ExtraCaptainChanged != null)
                ExtraCaptainChanged(captain);
        }
    }
}
