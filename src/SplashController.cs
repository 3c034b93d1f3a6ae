/*
 * Fades a full-screen sprite out and back in over about a second each, with a one-second pause
 * between, then loads the world-selection level; Start also limits autorotation to the two
 * landscape orientations.
 */
using UnityEngine;
using System.Collections;

public class SplashController : MonoBehaviour
{
    private Transform fundo;
    private Transform melvito;
    private Transform fade;
    private tk2dBaseSprite fadeSprite;

    // Use this for initialization
    void Start()
    {
        var middleCenter = this.transform.FindChild("MiddleCenter");
        this.fade = middleCenter.FindChild("Fade");
        this.melvito = middleCenter.FindChild("Melvito");
        this.fundo = middleCenter.FindChild("Fundo");
        this.fadeSprite = this.fade.GetComponent<tk2dBaseSprite>();

        this.StartCoroutine(this.FadeAndLoad());

        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.orientation = ScreenOrientation.AutoRotation;
    }

    /// <summary>
    /// Make the logo fade in and fade out an then load the world selection scene
    /// </summary>
    /// <returns></returns>
    private IEnumerator FadeAndLoad()
    {
        var currentApha = 1f;
        var finalAlpha = 0f;

        var color = this.fadeSprite.color;

        // Alpha drops by deltaTime per frame, so speed is independent of frame rate; the loop
        // stops at or below 0, and the fade-in climbs from that value until it is at least 1.
        while (currentApha > finalAlpha)
        {
            color.a -= Time.deltaTime;
            this.fadeSprite.color = color;

            currentApha = color.a;
            yield return null;
        }

        yield return new WaitForSeconds(1f);

        finalAlpha = 1f;

        while (currentApha < finalAlpha)
        {
            color.a += Time.deltaTime;
            this.fadeSprite.color = color;

            currentApha = color.a;
            yield return null;
        }

        // The level is loaded by name, so a level with that name must be in the build.
        Application.LoadLevel("SeletorFasesMundial");
    }
}
