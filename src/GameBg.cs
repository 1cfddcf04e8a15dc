/*
 * Swaps the background object's material texture between a dark and a bright image, reached
 * through a static instance.
 */
using UnityEngine;

public class GameBg : MonoBehaviour {

    public GameObject bg;
    public Texture darkBg;
    public Texture brightBg;
    private static GameBg instance;

    public static GameBg Instance
    {
        get
        {
            return instance;
        }
    }

    // Use this for initialization
    void Awake()
    {
        // Set in Awake so that other scripts can use Instance in their Start.
        instance = this;
    }

    public void Dark()
    {

        bg.renderer.material.mainTexture = darkBg;
    }

    public void Bright()
    {
        bg.renderer.material.mainTexture = brightBg;
    }
}
