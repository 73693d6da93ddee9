/*
 * Checks that publicfunction.LoadXML reads its links from the network and blanks them all on
 * failure. The default web proxy is pointed at a local listener that answers one HTTP request with
 * a fixed link file, whatever address is asked for. After the parsed values are checked, the
 * listener is stopped so that a second load cannot connect, and all nine fields must then come
 * back empty.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using client;
using Xunit;

public class LoadXmlTests
{
    /// <summary>
    /// The | in the cut buy link is expected back as &amp;, and dataurl has no entry at all.
    /// </summary>
    private const string LinkFile = "<?xml version='1.0' encoding='utf-8'?><urls>"
        + "<url name='cuturl'><buy>http://127.0.0.1/buy?id=1|from=cut</buy><view></view></url>"
        + "<url name='mapurl'><buy>http://127.0.0.1/buymap</buy><view>http://127.0.0.1/map</view></url>"
        + "<url name='version'><buy>http://127.0.0.1/setup</buy><view>20180101</view></url></urls>";

    /// <summary>
    /// Answers one request, as a proxy, with the link file.
    /// </summary>
    private static async Task Serve(TcpListener listener)
    {
        using (TcpClient client = await listener.AcceptTcpClientAsync())
        using (NetworkStream stream = client.GetStream())
        {
            StreamReader reader = new StreamReader(stream);
            // Headers are read up to the blank line so the whole request is consumed before the
            // reply is sent.
            while (reader.ReadLine() != "")
            {
            }
            byte[] body = Encoding.UTF8.GetBytes(LinkFile);
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/xml\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(body, 0, body.Length);
        }
    }

    [Fact]
    public void ReadsTheLinksOrBlanksThemAll()
    {
        IWebProxy proxy = WebRequest.DefaultWebProxy;
        // Port 0 lets the system pick a free port.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        string address = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
        try
        {
            WebRequest.DefaultWebProxy = new WebProxy(address);
            Task served = Serve(listener);
            ParamMain param = publicfunction.LoadXML();
            served.Wait();
            Assert.Equal("http://127.0.0.1/buy?id=1&from=cut", param.BuyCutSetupUrl);
            Assert.Equal("http://127.0.0.1/map", param.ViewMapUrl);
            Assert.Equal("20180101", param.NewVersionNo);
            // A link absent from the file stays null; only a failed load sets empty strings.
            Assert.Null(param.ViewDataUrl);

            listener.Stop();
            param = publicfunction.LoadXML();
            Assert.Equal(new[] { "", "", "", "", "", "", "", "", "" }, new[] { param.BuyCutSetupUrl, param.BuyMapUrl, param.ViewMapUrl, param.BuyDataUrl, param.ViewDataUrl, param.BuyWpUrl, param.ViewWpUrl, param.VersionUrl, param.NewVersionNo });
        }
        finally
        {
            listener.Stop();
            WebRequest.DefaultWebProxy = proxy;
        }
    }
}
