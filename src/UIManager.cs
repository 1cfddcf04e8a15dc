/*
 * Holds the pause, main and activeOver menu objects, exposes the latest awoken instance through
 * Instance, and has PauseMenu_mainCallback swap the pause menu for the main menu through
 * NGUITools.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public GameObject pauseMenu;
    public GameObject mainMenu;
    public GameObject activeOver;
    private static UIManager instance;

    public static UIManager Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
    }

    public void PauseMenu_mainCallback()
    {
        NGUITools.SetActive(pauseMenu, false);
        NGUITools.SetActive(mainMenu, true);
    }
}
