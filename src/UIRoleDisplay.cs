/*
 * Redraws the wing digits from the saved "wing" value whenever Global.update_wing is set, clearing
 * the flag; SkillButtonCallback shows the skill page.
 */
using UnityEngine;

public class UIRoleDisplay : MonoBehaviour
{
    public GameObject skillPage;
    public NumberSprite wing;

    void Update()
    {
        if (Global.update_wing)
        {
            Global.update_wing = false;
            wing.Refresh(Global.data.DataReadInt("wing", 0));
        }
    }

    public void SkillButtonCallback()
    {
        NGUITools.SetActive(skillPage, true);
    }
}
