// Stand-in for NGUI, the engine's UI kit: only the members that src/ calls. Nothing is drawn.
using UnityEngine;

public class UISprite : MonoBehaviour
{
    public string spriteName;

    // NGUI sizes the widget to its sprite's pixels; the stand-in has no atlas, so the size stays.
    public void MakePixelPerfect() { }
}

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UITexture : MonoBehaviour
{
    public Texture mainTexture;
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1;
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state) { if (go) go.SetActive(state); }
    public static bool GetActive(GameObject go) { return go && go.activeSelf; }
}
