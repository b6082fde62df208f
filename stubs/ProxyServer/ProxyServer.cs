// Stand-in for the Internet and the vendor's web, OCSP and TSA servers, which this machine cannot
// reach: an HTTP proxy on loopback that SupportTool uses as its system proxy (http_proxy).
// A GET for one of the addresses that ModuleConnections tests answers 200; a POST of
// application/timestamp-query answers with an RFC 3161 time-stamp response signed by a TSA key
// and certificate made at start; anything else answers 404.
// Usage: mono ProxyServer.exe [port]   (default 8888)
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Store;

namespace ProxyServer
{
    public static class Program
    {
        private static readonly HashSet<string> KnownAddresses = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "http://www.google.com/", "http://www.vendor.example/", "http://ocsp.vendor.example/", "http://tsa.vendor.example/tsa"
        };

        private static TimeStampResponseGenerator tsa;
        private static long serial;

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8888;
            tsa = CreateTsa();
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("Proxy stand-in listening on 127.0.0.1:" + port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                ThreadPool.QueueUserWorkItem(delegate { Serve(client); });
            }
        }

        private static TimeStampResponseGenerator CreateTsa()
        {
            RsaKeyPairGenerator keys = new RsaKeyPairGenerator();
            keys.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
            AsymmetricCipherKeyPair pair = keys.GenerateKeyPair();

            X509V3CertificateGenerator cg = new X509V3CertificateGenerator();
            X509Name name = new X509Name("CN=TSA stand-in");
            cg.SetSerialNumber(BigInteger.One);
            cg.SetIssuerDN(name);
            cg.SetSubjectDN(name);
            cg.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            cg.SetNotAfter(DateTime.UtcNow.AddYears(1));
            cg.SetPublicKey(pair.Public);
            cg.AddExtension(X509Extensions.ExtendedKeyUsage, true, new ExtendedKeyUsage(KeyPurposeID.IdKPTimeStamping));
            X509Certificate cert = cg.Generate(new Asn1SignatureFactory("SHA256WithRSA", pair.Private));

            TimeStampTokenGenerator tokens = new TimeStampTokenGenerator(pair.Private, cert, TspAlgorithms.Sha256, "1.2.3.4.1");
            tokens.SetCertificates(X509StoreFactory.Create("Certificate/Collection", new X509CollectionStoreParameters(new[] { cert })));
            return new TimeStampResponseGenerator(tokens, TspAlgorithms.Allowed);
        }

        private static void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    string[] request = ReadLine(stream).Split(' ');
                    Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    for (string line = ReadLine(stream); line.Length > 0; line = ReadLine(stream))
                    {
                        int colon = line.IndexOf(':');
                        headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                    }
                    string length;
                    byte[] body = new byte[headers.TryGetValue("Content-Length", out length) ? int.Parse(length) : 0];
                    for (int read = 0; read < body.Length; )
                        read += stream.Read(body, read, body.Length - read);

                    string type;
                    headers.TryGetValue("Content-Type", out type);
                    Console.WriteLine(request[0] + " " + request[1]);
                    // A real HTTP proxy forwards each request to its server and relays the answer,
                    // but this stub contacts nothing and answers itself. A CONNECT, which a real
                    // proxy turns into an HTTPS tunnel, falls through to 404.
                    if (request[0] == "POST" && type == "application/timestamp-query")
                        Answer(stream, "200 OK", "application/timestamp-reply", TimeStampReply(body));
                    else if (request[0] == "GET" && KnownAddresses.Contains(request[1]))
                        Answer(stream, "200 OK", "text/html", Encoding.ASCII.GetBytes("<html><body>OK</body></html>"));
                    else
                        Answer(stream, "404 Not Found", "text/html", Encoding.ASCII.GetBytes("<html><body>Not Found</body></html>"));
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            }
        }

        private static byte[] TimeStampReply(byte[] query)
        {
            TimeStampRequest request = new TimeStampRequest(query);
            lock (tsa)
            {
                return tsa.Generate(request, BigInteger.ValueOf(++serial), DateTime.UtcNow).GetEncoded();
            }
        }

        private static void Answer(Stream stream, string status, string type, byte[] body)
        {
            // Every answer says Connection: close, and the client is disposed after one request,
            // whereas a real HTTP/1.1 proxy can keep the connection open for further requests.
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + type + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(body, 0, body.Length);
        }

        private static string ReadLine(Stream stream)
        {
            StringBuilder line = new StringBuilder();
            for (int b = stream.ReadByte(); b != -1 && b != '\n'; b = stream.ReadByte())
                if (b != '\r') line.Append((char)b);
            return line.ToString();
        }
    }
}
