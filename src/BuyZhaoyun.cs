/*
 * Grants a purchase: the buy handler adds wing points, sets two saved values, marks wings for
 * update, refreshes the role panel and hides this dialog.
 */
using UnityEngine;

public class BuyZhaoyun : MonoBehaviour
{
    public UIRoleDisplay roleUI;

    private void Start()
    {
    }

    private void BuyCallback()
    {
        int num = 0;
        num = Global.data.DataReadInt("wing", 0);
        // A stored 30 becomes 80; a missing key reads as 0, giving 50.
        num += 50;
        Global.data.DataWrite("wing", num);
        Global.data.DataWrite("bailong", 100);
        Global.data.DataWrite("zhaoyun", true);
        Global.update_wing = true;
        this.roleUI.SkillButtonCallback();
        this.CloseCallback();
    }

    private void CloseCallback()
    {
        NGUITools.SetActive(base.gameObject, false);
    }
}
