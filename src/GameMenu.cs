/*
 * Shows the double-gold icon on enable when the saved doubleGold flag is set, and hides it again
 * on disable.
 */
using UnityEngine;

public class GameMenu : MonoBehaviour {

    public GameObject DoubleIco;
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnEnable()
    {
        if (Global.data.DataReadBool("doubleGold", false))
        {
            NGUITools.SetActive(DoubleIco, true);
        }
    }

    void OnDisable()
    {
        if (NGUITools.GetActive(DoubleIco))
        {
            NGUITools.SetActive(DoubleIco, false);
        }
    }
}
