/*
 * Shows a countdown to the next day boundary. On enable it posts a signed request and takes the
 * server's timestamp as the current time. It then advances that time by one second each real
 * second and displays the remaining hours, minutes and seconds. Until the reply arrives, the clock
 * runs from the default DateTime.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class EveryChallenge : MonoBehaviour
{
    public NumberSprite hour;
    public NumberSprite minute;
    public NumberSprite second;
    private DateTime time;
    private float tempTime;
    public string urlServer = "http://203.0.113.10/Clump/index.php/serviceconf/getModelConf/";
    private string idApplication = "YOUR_APP_ID";
    private string moduleNameDailyLogIn = "/DailyChallenge";
    private string url = string.Empty;
    private TimeSpan ts = new TimeSpan();

    void Start()
    {

    }

    void OnEnable()
    {
        StartCoroutine("TimeDisplay");

        print("xxxxxx");
    }


    public void NumberSprite(int val)
    {
    }

    void Update()
    {
        tempTime += Time.deltaTime;
        // Resetting to 0 drops any fraction past one second, so an accumulated 1.02 s still
        // advances the clock by exactly one second.
        if (tempTime >= 1.0f)
        {
            tempTime = 0.0f;
            print("xxxx");
            time = time.AddSeconds(1);

            // Time to the next midnight of the clock shifted eight hours ahead: at 15:30:00 the
            // shifted time is 23:30:00, so the span is 00:30:00 and the digits show 0, 30, 0.
            ts = time.AddHours(8).Date.AddDays(1) - time.AddHours(8);

            hour.Refresh(ts.Hours);
            minute.Refresh(ts.Minutes);
            second.Refresh(ts.Seconds);


        }
    }

    IEnumerator TimeDisplay()
    {
        WWWForm form = new WWWForm();
       
        url = urlServer + idApplication+ moduleNameDailyLogIn;
        // The sign field is UIChallenge.Md5Sum of the full URL followed by a fixed suffix.
        form.AddField("sign", UIChallenge.Md5Sum(url + "YOUR_SIGN_KEY"));

        WWW www = new WWW(url, form);
        yield return www;            
         if (www.error != null)
        {
            hour.Refresh(0);
            minute.Refresh(0);
            second.Refresh(0);
            Debug.Log(www.error);
        }
        else
        {
            JsonData jd = LitJson.JsonMapper.ToObject(www.text);
           
            // The reply's timestamp is parsed as a long and turned into a DateTime by
            // UIChallenge.GetDate; non-numeric text makes long.Parse throw here.
            time = UIChallenge.GetDate(long.Parse(jd["timestamp"].ToString()));

        }
        
    }
}
