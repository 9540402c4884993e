// Stand-in for the promo server that getAutoPromo calls, an ad service that is not rebuilt: an HTTP
// server on 127.0.0.1 at a free port. /autopromo answers "<market URL>###<URL of the picture on
// itself>" and /picture serves the picture's bytes, both given by its caller.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public sealed class PromoServer : IDisposable
{
    readonly HttpListener listener = new();
    public readonly string Url;

    public PromoServer(string marketUrl, byte[] picture)
    {
        var port = new TcpListener(IPAddress.Loopback, 0);
        port.Start();
        Url = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port;
        port.Stop();
        listener.Prefixes.Add(Url + "/");
        listener.Start();
        Task.Run(async () =>
        {
            while (true)
            {
                var context = await listener.GetContextAsync();
                var path = context.Request.Url.AbsolutePath;
                context.Response.StatusCode = path == "/autopromo" || path == "/picture" ? 200 : 404;
                context.Response.Close(path == "/autopromo" ? Encoding.UTF8.GetBytes(marketUrl + "###" + Url + "/picture") : picture, false);
            }
        });
    }

    public void Dispose() => listener.Close();
}
