// Stand-in for the account web server: a small HTTP server on 127.0.0.1 that answers
// accountData.php, findUser.php and findPass.php from a data file of accounts (name and password a line).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Web;

/// <summary>
/// Answers the game's account requests over HTTP on a loopback port. It reads usernamePost from
/// each POST body and rereads the accounts file on every request. It returns all names, the
/// matching name or that name's password, or a 404.
/// </summary>
public class AccountServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly string dataFile;
    public string Url { get; }

    /// <summary>Serves on a free loopback port, or on the port given.</summary>
    public AccountServer(string dataFile, int port = 0)
    {
        this.dataFile = dataFile;
        if (port == 0)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        Url = $"http://127.0.0.1:{port}/";
        listener.Prefixes.Add(Url);
        listener.Start();
        listener.BeginGetContext(Serve, null);
    }

    void Serve(IAsyncResult result)
    {
        HttpListenerContext context;
        try { context = listener.EndGetContext(result); listener.BeginGetContext(Serve, null); }
        catch (Exception) { return; }
        string body = new StreamReader(context.Request.InputStream).ReadToEnd();
        string user = HttpUtility.ParseQueryString(body)["usernamePost"];
        string[][] accounts = File.ReadAllLines(dataFile).Where(l => l.Trim() != "").Select(l => l.Trim().Split(' ', 2)).ToArray();
        string[] account = accounts.FirstOrDefault(a => a[0] == user);
        string path = context.Request.Url.AbsolutePath;
        string answer = path.EndsWith("accountData.php") ? string.Join(";", accounts.Select(a => "Name:" + a[0]))
            : path.EndsWith("findUser.php") ? account?[0] ?? "notfound"
            : path.EndsWith("findPass.php") ? account?[1] ?? ""
            : null;
        context.Response.StatusCode = answer == null ? 404 : 200;
        byte[] bytes = Encoding.UTF8.GetBytes(answer ?? "");
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }

    public void Dispose() => listener.Close();
}
