// Stand-in for the game's server: answers the daily challenge's time on 127.0.0.1 only.
// A POST to /YOUR_APP_ID/DailyChallenge signed with the MD5 of its URL and the sign key gets
// {"timestamp": <Unix seconds now>}; a wrong sign 403, any other path 404.
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;

public class GameServer : IDisposable
{
    const string SignKey = "YOUR_SIGN_KEY";
    readonly HttpListener listener = new HttpListener();

    public GameServer(int port)
    {
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        listener.BeginGetContext(Answer, null);
    }

    void Answer(IAsyncResult result)
    {
        HttpListenerContext context;
        try { context = listener.EndGetContext(result); listener.BeginGetContext(Answer, null); }
        catch (Exception) { return; }
        var request = context.Request;
        string body = new StreamReader(request.InputStream).ReadToEnd();
        string url = request.Url.GetLeftPart(UriPartial.Path);
        string sign = Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(url + SignKey)));
        var response = context.Response;
        if (request.HttpMethod != "POST" || request.Url.AbsolutePath != "/YOUR_APP_ID/DailyChallenge") response.StatusCode = 404;
        else if (System.Web.HttpUtility.ParseQueryString(body)["sign"] != sign) response.StatusCode = 403;
        else
        {
            byte[] json = Encoding.UTF8.GetBytes("{\"timestamp\": " + DateTimeOffset.UtcNow.ToUnixTimeSeconds() + "}");
            response.OutputStream.Write(json, 0, json.Length);
        }
        response.Close();
    }

    public void Dispose() { listener.Close(); }
}
