/*
 * Runs a three-second on-screen countdown that grows the digit every frame and resets its size
 * each second; after the last second it hides itself, sets Time.timeScale back to 1 and re-enables
 * player control.
 */
using UnityEngine;

public class CountDown : MonoBehaviour {
    public	NumberSprite gsv_count;
    public	Vector3 gvv_initSize = Vector3.zero;
    public	float gfv_scalseSpeed;
    float timeLast;
    float timeCount;
    int liv_count = 3;
    bool lbv_init;
	// Use this for initialization
	
    void OnEnable()
    {
       
        lbv_init = true;
    }
	// Update is called once per frame
	void Update () {
        // Setup happens on the first Update after each enable, so every activation restarts from 3
        // at the initial size.
        if (lbv_init)
        {
            lbv_init = false;
            // Real time since startup is used because it keeps advancing while Time.timeScale is
            // 0.
            timeLast = Time.realtimeSinceStartup;
            timeCount = Time.realtimeSinceStartup;
            liv_count = 3;
            gsv_count.Refresh(liv_count);
            gsv_count.transform.localScale = gvv_initSize;
        }
        float time = Time.realtimeSinceStartup;

        gsv_count.transform.localScale += new Vector3(gfv_scalseSpeed * (time - timeLast), gfv_scalseSpeed * (time - timeLast), 0);

        timeLast = time;
        if (time - timeCount >= 1.0f)
        {
            // The count shows 3, 2, 1; on the tick that finds 1 the object is hidden, and the
            // lines below still run, leaving the count at 0.
            if (liv_count == 1)
            {
                NGUITools.SetActive(gameObject, false);
                Time.timeScale = 1.0f;
                Global.ControlIsAvtive = true;

            }
            timeCount = time;
            liv_count--;
            gsv_count.Refresh(liv_count);
            gsv_count.transform.localScale = gvv_initSize;
        }
	}
}
