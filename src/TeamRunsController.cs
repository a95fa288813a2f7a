/*
 * Fills one scoreboard row: the country name with underscores as spaces, the total runs, the
 * optional own runs, and a jersey sprite named the same way as in the country chooser.
 */
using UnityEngine;

public class TeamRunsController : MonoBehaviour
{
	public UILabel teamLabel;
	public UILabel totalRunsLabel;
    public UILabel ownRunsLabel;
    public UISprite flagSprite;

    public void SetTeamRuns(Country country, int totalRuns, int ownRuns)
    {
        teamLabel.text = country.ToString().Replace("_"," ");
        totalRunsLabel.text = totalRuns.ToString();
        if(ownRunsLabel != null)
            ownRunsLabel.text = ownRuns.ToString();
        flagSprite.spriteName = country.ToString().ToLower().Replace('_', ' ') + "_Jersey";
    }
}
