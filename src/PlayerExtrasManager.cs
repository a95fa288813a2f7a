/*
 * Dresses the player model: it sets the jersey texture for a country and, for each kind of extra,
 * activates only the object at a chosen index in that extra's array. When a PlayerData object
 * exists, the choices come from it. Otherwise the jersey is a random country and every extra uses
 * index 0. Gear starts at index 0 in both cases.
 */
using UnityEngine;

public class PlayerExtrasManager : MonoBehaviour
{
    public Texture[] jerseys;
    public Material jerseyMaterial;
    public GameObject[] extraHeads;
    public GameObject[] extraHandsR;
    public GameObject[] extraHandsL;
    public GameObject[] extraCaptain;
    public GameObject[] extraShoesF;
    public GameObject[] extraShoesB;
    public GameObject[] extraGears;

    void Start ()
    {
        PlayerData data = FindObjectOfType<PlayerData>();
        if(data != null)
        {
            SetExtra(Extra_Captain.NO_CAPTAIN, (int)data.ExtraCaptain);
            SetExtra(Extra_Heads.NOTHING, (int)data.ExtraHeads);
            SetExtra(Extra_Hands.HAND, (int)data.ExtraHands);
            SetExtra(Extra_Gears.NO_GEAR, 0);
            SetExtra(Extra_Shoes.SHOES, (int)data.ExtraShoes);

            SetJersey(data.PlayerCountry);
        }
        else
        {
            SetJersey((Country)Random.Range(0, (int)Country.ALL));

            SetExtra(Extra_Captain.NO_CAPTAIN, 0);
            SetExtra(Extra_Heads.NOTHING, 0);
            SetExtra(Extra_Hands.HAND, 0);
            SetExtra(Extra_Gears.NO_GEAR, 0);
            SetExtra(Extra_Shoes.SHOES, 0);
        }
    }

    public void SetJersey(Country country)
    {
        // The country's enum value indexes jerseys, so the array needs one texture per country in
        // enum order.
        jerseyMaterial.mainTexture = jerseys[(int)country];
    }

    /// <summary>
    /// The first argument only chooses the group by its runtime type name, and its value is
    /// ignored. In that group, each object is active only when its position equals index. For
    /// example, index 1 with three heads shows just the second head, and an index past the end
    /// hides them all.
    /// </summary>
    public void SetExtra<T>(T type, int index)
    {
        // A type that matches none of these names falls to default and changes nothing.
        switch(type.GetType().ToString())
        {
            case "Extra_Heads":
                for (int i = 0; i < extraHeads.Length; i++)
                    extraHeads[i].SetActive(i == index);
                break;
            case "Extra_Hands":
                // Right and left hands share one index, as do front and back shoes below.
                for (int i = 0; i < extraHandsR.Length; i++)
                    extraHandsR[i].SetActive(i == index);
                for (int i = 0; i < extraHandsL.Length; i++)
                    extraHandsL[i].SetActive(i == index);
                break;
            case "Extra_Gears":
                for (int i = 0; i < extraGears.Length; i++)
                    extraGears[i].SetActive(i == index);
                break;
            case "Extra_Captain":
                for (int i = 0; i < extraCaptain.Length; i++)
                    extraCaptain[i].SetActive(i == index);
                break;
            case "Extra_Shoes":
                for (int i = 0; i < extraShoesF.Length; i++)
                    extraShoesF[i].SetActive(i == index);
                for (int i = 0; i < extraShoesB.Length; i++)
                    extraShoesB[i].SetActive(i == index);
                break;
            default:
                break;
        }


    }
}
