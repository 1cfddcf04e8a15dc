/*
 * When shown, fills a challenge result panel from saved data (rank, player label, score) and
 * downloads the player's icon from a saved URL into a texture; disabling the panel stops that
 * download.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class ChallengeOver : MonoBehaviour
{
    public NumberSprite level;
    public UILabel userName;
    public NumberSprite score;
    public UITexture ico;
    private void OnEnable()
    {
        level.Refresh(Global.data.DataReadInt("challengeRank", 0));
        userName.text = "玩家" + Global.data.DataReadString("challengeUser", string.Empty);
        score.Refresh(Global.data.DataReadInt("challengeScore", 0));
        // Started by name so that StopAllCoroutines in OnDisable can cancel it if the panel closes
        // mid-download.
        StartCoroutine("LoadIco");
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    // Update is called once per frame
    void Update()
    {

    }
    IEnumerator LoadIco()
    {
        WWW wwwIco = new WWW(Global.data.DataReadString("challengeIco", string.Empty));

        yield return wwwIco;

        // On failure the error is only logged, and the texture keeps whatever it showed before.
        if (wwwIco.error != null)
        {

            Debug.Log(wwwIco.error);
        }
        else
        {
            ico.mainTexture = wwwIco.texture;
        }
    }
}
