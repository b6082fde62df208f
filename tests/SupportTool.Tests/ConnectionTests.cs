/*
 * Connection and time-stamp tests run against ProxyServer.exe, which ProxyFixture starts once
 * under mono on a free loopback port and which ConnectionTests share through IClassFixture. One
 * test routes ModuleConnections through the proxy by setting http_proxy and then expects proxied
 * checks to pass and direct checks to fail. Others request time-stamp tokens over HTTP through the
 * proxy, or over the RFC 3161 TCP protocol from a one-shot listener that TcpTsa builds. The last
 * test checks that an address with nothing listening throws WebException.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using SupportTool.Modules;
using Xunit;

namespace SupportTool.Tests
{
    /// <summary>Runs the proxy stand-in on a free loopback port.</summary>
    public sealed class ProxyFixture : IDisposable
    {
        public readonly int Port;
        private readonly Process server;

        public ProxyFixture()
        {
            // Port 0 makes the system choose a free port. The listener is stopped straight away so
            // the server process can bind that port itself.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            Port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProxyServer.exe");
            server = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + Port) { UseShellExecute = false, RedirectStandardOutput = true });
            // Blocks until the server writes its first line of output, so tests start only after
            // the process has got that far.
            server.StandardOutput.ReadLine();
        }

        public void Dispose()
        {
            // Kill followed by WaitForExit ensures the process has exited before the fixture is
            // gone.
            server.Kill();
            server.WaitForExit();
        }
    }

    public class ConnectionTests : IClassFixture<ProxyFixture>
    {
        private readonly ProxyFixture proxy;

        public ConnectionTests(ProxyFixture proxy)
        {
            this.proxy = proxy;
        }

        [Fact]
        public void ProxiedConnectionsSucceedAndDirectOnesFail()
        {
            string url = "http://127.0.0.1:" + proxy.Port + "/";
            Environment.SetEnvironmentVariable("http_proxy", url);
            // DefaultWebProxy is rebuilt after the variable changes so the new proxy takes effect.
            // The finally block clears the variable and rebuilds the proxy the same way.
            WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
            try
            {
                ModuleConnections module = new ModuleConnections();

                module.Gather();

                // For each check, the plain id is expected Ok and its counterpart with the suffix
                // "No" is expected Error.
                foreach (string id in new[] { "connInternet", "connValrotra", "connTSA", "connOCSP", "connTSATest" })
                {
                    Assert.Equal(eInfoItemState.Ok, module.Items.FindItem(id).State);
                    Assert.Equal(eInfoItemState.Error, module.Items.FindItem(id + "No").State);
                }
                Assert.Equal(url, module.Items.FindItem("connProxy").Value);
                Assert.Contains("WebException", module.Items.FindItem("connInternetNo").Error);
            }
            finally
            {
                Environment.SetEnvironmentVariable("http_proxy", null);
                WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
            }
        }

        [Fact]
        public void TimeStampTokenComesBackFromTheTsa()
        {
            TimeStamp client = new TimeStamp("http://tsa.vendor.example/tsa") { Proxy = new WebProxy("127.0.0.1", proxy.Port) };

            byte[] token = client.getTSS(System.Text.Encoding.ASCII.GetBytes("data"));

            Assert.NotEmpty(token);
            Assert.NotEmpty(client.Nonce);
        }

        /// <summary>
        /// A TSA of the RFC 3161 socket protocol for one request: the length counts the flag and
        /// the message; the reply, in one write, is a finalMsgRep (flag 5) with what answer makes of the request.
        /// </summary>
        private static int TcpTsa(Func<byte[], byte[]> answer)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Task.Run(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                {
                    BinaryReader reader = new BinaryReader(stream);
                    // The frame is a 4-byte big-endian length, a flag byte and the message. The
                    // length counts the flag, so a 300-byte message arrives with length 301 and
                    // length - 1 bytes are read after the flag.
                    int length = IPAddress.NetworkToHostOrder(reader.ReadInt32());
                    reader.ReadByte();
                    byte[] reply = answer(reader.ReadBytes(length - 1));
                    MemoryStream framed = new MemoryStream();
                    BinaryWriter writer = new BinaryWriter(framed);
                    // The reply is framed the same way: length plus one for the flag, flag 5, then
                    // the data. It is built in a MemoryStream so it goes out in a single Write.
                    writer.Write(IPAddress.HostToNetworkOrder(reply.Length + 1));
                    writer.Write((byte)5);
                    writer.Write(reply);
                    stream.Write(framed.ToArray(), 0, (int)framed.Length);
                }
                // The listener is stopped after its one client, so each port serves exactly one
                // request.
                listener.Stop();
            });
            // The port is returned while the accept still waits in the background task; the
            // listener has already started, so a client can connect at once.
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        [Fact]
        public void TimeStampTokenComesBackOverTcp()
        {
            // This TCP server forwards each query over HTTP through the proxy to the HTTP TSA, so
            // the TCP client receives a real token.
            int port = TcpTsa(query =>
            {
                WebClient web = new WebClient { Proxy = new WebProxy("127.0.0.1", proxy.Port) };
                web.Headers[HttpRequestHeader.ContentType] = "application/timestamp-query";
                return web.UploadData("http://tsa.vendor.example/tsa", query);
            });
            // The address carries no http scheme; the test expects this form to go over TCP to the
            // local listener.
            TimeStamp client = new TimeStamp("localhost:" + port) { Timeout = 10000 };

            Assert.NotEmpty(client.getTSS(System.Text.Encoding.ASCII.GetBytes("data")));
        }

        [Fact]
        public void LongTcpRequestArrivesWhole()
        {
            // Bytes 0 to 255 and then 0 to 43 again, because the cast to byte wraps at 256.
            byte[] request = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray();
            int port = TcpTsa(query => query);

            Stream reply = new TimeStamp { Timeout = 10000 }.getTSResponseTCP("127.0.0.1", port, request);

            // The listener echoes the request. Asking for up to 1000 bytes reads to the end of the
            // stream, so equality shows the reply holds exactly the 300 bytes and nothing more.
            Assert.Equal(request, new BinaryReader(reply).ReadBytes(1000));
        }

        [Fact]
        public void TimeStampFromAnAddressThatDoesNotAnswerThrows()
        {
            // A port is taken and released so nothing listens on it. The empty WebProxy connects
            // directly, and the refused connection must surface as a WebException.
            TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            TimeStamp client = new TimeStamp("http://127.0.0.1:" + port + "/tsa") { Proxy = new WebProxy() };

            Assert.Throws<WebException>(() => client.getTSS(new byte[] { 1, 2, 3 }));
        }
    }
}
