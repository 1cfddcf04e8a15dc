/*
 * Controls an activation popup. Enabling it ends the game state, silences action audio and sets
 * the saved teach flag. Closing or finishing it restores Time.timeScale, hides the popup and calls
 * the UI manager's main pause-menu callback. ActiveOver also grants a one-time gold reward.
 */
using UnityEngine;

public class GameActive : MonoBehaviour
{
    public AudioAction audioAction;
    private static GameActive instance = null;
    private int temp;
    private UIManager ui;
    public static GameActive Instance
    {
        get
        {
            return instance;
        }
    }

    // Use this for initialization
    private void Start()
    {
        // Instance and ui are set in Start, so both stay null until this object's first frame.
        instance = this;
        this.ui = GameObject.FindGameObjectWithTag("tag_UIManager").GetComponent<UIManager>();
    }

    private void OnEnable()
    {
        Global.Game = false;
        this.audioAction.StopActionAudio();
        Global.data.DataWrite("teach", true);
    }

    public void ActiveOver()
    {
        Time.timeScale = 1f;
        NGUITools.SetActive(base.gameObject, false);
        this.ui.PauseMenu_mainCallback();
        // The saved gameActive flag makes the reward happen once: the first run adds a fixed
        // amount of gold, records the flag, shows the activeOver panel and clears teach, while
        // later runs skip all of it.
        if (!Global.data.DataReadBool("gameActive", false))
        {
            this.temp = Global.data.DataReadInt("gold", 0);
            this.temp += 0x1318;
            Global.data.DataWrite("gold", this.temp);
            Global.data.DataWrite("gameActive", true);
            NGUITools.SetActive(UIManager.Instance.activeOver, true);
            Global.data.DataWrite("teach", false);
        }
    }

    private void ActiveCallback()
    {
        NewBehaviourScript.Instance.BuyActive();
    }

    private void CloseCallback()
    {
        Time.timeScale = 1f;
        NGUITools.SetActive(base.gameObject, false);
        this.ui.PauseMenu_mainCallback();
    }
}
