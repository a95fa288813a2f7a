// Replacement for the game's PHP scores backend: GetMenuMessage.php, RetrieveCountryRuns.php and UpdateCountryRuns.php over HTTP on 127.0.0.1.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

/// <summary>
/// Adds each posted run to its country's total, lists the totals in Country order and answers the
/// menu message it was started with.
/// </summary>
public class ScoresServer
{
    readonly HttpListener listener = new HttpListener();
    readonly int[] totals = new int[(int)Country.ALL];
    readonly string menuMessage;

    public ScoresServer(int port, string menuMessage)
    {
        this.menuMessage = menuMessage;
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    // Usage: ScoresServer PORT "flag|message"
    public static void Main(string[] args)
    {
        new ScoresServer(int.Parse(args[0]), args[1]);
        Console.WriteLine("Scores server on http://127.0.0.1:" + args[0] + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    public void Stop()
    {
        listener.Close();
    }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (HttpListenerException)
            {
                return;
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            int status = 200;
            string answer = Answer(context.Request, ref status);
            byte[] body = Encoding.UTF8.GetBytes(answer);
            context.Response.StatusCode = status;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    string Answer(HttpListenerRequest request, ref int status)
    {
        string script = request.Url.AbsolutePath.Substring(request.Url.AbsolutePath.LastIndexOf('/') + 1);
        lock (totals)
        {
            if (script == "GetMenuMessage.php")
                return menuMessage;
            if (script == "RetrieveCountryRuns.php")
                return string.Join(";", totals);
            if (script == "UpdateCountryRuns.php" && request.HttpMethod == "POST")
            {
                NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd());
                Country country;
                int runs;
                if (Enum.TryParse(form["country"], true, out country) && country != Country.ALL && int.TryParse(form["runs"], out runs))
                {
                    totals[(int)country] += runs;
                    return form["country"] + " " + totals[(int)country];
                }
                status = 400;
                return "country and runs wanted";
            }
        }
        status = 404;
        return "no such script";
    }
}
