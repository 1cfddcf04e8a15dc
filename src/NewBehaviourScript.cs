/*
 * Awake stores the latest instance for Instance; BuyActive asks PaySdk to pay for "active" and
 * calls GameActive.Instance.ActiveOver only when the callback reports paid.
 */
using UnityEngine;

// The bridge to the phone's payment SDK.
public class NewBehaviourScript : MonoBehaviour
{
    private static NewBehaviourScript instance;

    public static NewBehaviourScript Instance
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

    public void BuyActive()
    {
        PaySdk.Pay("active", paid =>
        {
            if (paid)
            {
                GameActive.Instance.ActiveOver();
            }
        });
    }
}
