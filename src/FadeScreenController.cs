/*
 * Plays the stage-transition fade. Fade-in shows the stage name, with underscores as spaces, at
 * full opacity; fade-out hides the label at once before animating.
 */
using UnityEngine;

public class FadeScreenController : MonoBehaviour
{
    public UILabel levelLabel;
    public AnimationClip fadeIn;
    public AnimationClip fadeOut;

    public void PlayFadeIn(Stage stage)
    {
        animation.clip = fadeIn;
        animation.Play();
        levelLabel.text = stage.ToString().Replace('_', ' ');
        levelLabel.alpha = 1f;
    }

    public void PlayFadeOut()
    {
        animation.clip = fadeOut;
        levelLabel.alpha = 0;
        animation.Play();
    }
}
