/*
 * A selectable country entry for the team chooser. InitCountryController fills its label and
 * jersey sprite, joins the shared toggle group and starts checked if the country matches the saved
 * default team. OnSelectedCountryChanged broadcasts the pick and saves it as the new default.
 */
using UnityEngine;

[RequireComponent(typeof(UIButton))]
[RequireComponent(typeof(UIToggle))]
public class ChooseCountryController : MonoBehaviour {

    public delegate void onSelectCountryChanged(Country country);
	public static event onSelectCountryChanged SelectCountryChanged;

    public UILabel countryLabel;
    public UISprite backgroundShirt;

    private Country _country;
    public Country Country
    {
        set { _country = value; }
        get { return _country; }
    }

    //use this method to initialize country on instantiation
    public void InitCountryController(Country country)
    {
        this.Country = country;
        UIToggle toggle = GetComponent<UIToggle>();
        toggle.group = GameConstants.CHOOSE_COUNTRY_GROUP;
        countryLabel.text = country.ToString();
        // The sprite name is the lower-cased country with underscores turned to spaces, plus
        // "_Jersey", so A_B becomes "a b_Jersey". The button reuses it as its normal sprite.
        backgroundShirt.spriteName = country.ToString().ToLower().Replace('_', ' ') + "_Jersey";
        GetComponent<UIButton>().normalSprite = backgroundShirt.spriteName;
        if (WCRUtils.GetDefaultTeamSelected().ToString().ToLower().Equals(country.ToString().ToLower()))
            toggle.value = true;
    }

	public void OnSelectedCountryChanged(Country country)
    {
        if (SelectCountryChanged != null)
            SelectCountryChanged(country);
        WCRUtils.SetDefaultTeamSelected(country);
    }

}
