/*
 * Obtains an RFC 3161 time-stamp token for a hash. getTSS builds a request with a fresh random
 * nonce and sends it to the TSA, over HTTP POST or raw TCP depending on TsaUri. It then checks the
 * reply before returning the token as DER bytes. Proxy, Credentials, CertificateTsa, Timeout,
 * ReqPolicy and CertReq must be set before getTSS, because each call reads them while it builds
 * and sends the request. GetTimeStamp wraps this whole sequence in one static call.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using NLog;

using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Asn1.Cmp;
using System.Net.Sockets;


namespace SupportTool.Modules
{
    public class TimeStamp
    {
        private static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Milliseconds; null keeps the default timeouts of HttpWebRequest and TcpClient, while a
        /// value is applied to the HTTP request or to both send and receive on TCP.
        /// </summary>
        public Int32? Timeout = null;

        /// <summary>
        /// Two's-complement bytes of the nonce last sent by getTSS, kept so the reply's nonce can
        /// be compared in the same form.
        /// </summary>
        public byte[] Nonce { get; set; }
        public String TsaUri { get; set; }
        public WebProxy Proxy { get; set; }
        public Byte[] CertificateTsa { get; set; }
        public NetworkCredential Credentials { get; set; }
        public bool CertReq { get; set; }
        public string ReqPolicy { get; set; }

        public TimeStamp()
        {
            _constructor( string.Empty, null );
        }

        public TimeStamp( String pUri )
        {
            _constructor( pUri, null );
        }

        public TimeStamp( String pUri, Byte[] pSslCert )
        {
            _constructor( pUri, pSslCert );
        }

        /// <summary>
        /// An empty or null pUri leaves TsaUri as it was, which is null for a new instance;
        /// pSslCert is stored even when null.
        /// </summary>
        private void _constructor( string pUri, byte[] pSslCert )
        {
            if ( !string.IsNullOrEmpty( pUri ) )
            {
                TsaUri = pUri;
            }
            CertificateTsa = pSslCert;
        }

        #region Communication

        /// <summary>
        /// Posts the DER-encoded request and returns the response body wrapped in a BufferedStream.
        /// When Proxy is null, the request stays on the system default proxy. A client certificate
        /// is attached only when the address starts with "https" and cert is not null.
        /// </summary>
        public Stream getTSResponseHTTP( String pUri, Byte[] TSR, X509Certificate2 cert )
        {

            HttpWebRequest httpRequest = (HttpWebRequest) WebRequest.Create( pUri );

            // Set the proxy.
            if ( Proxy != null )
            {
                httpRequest.Proxy = Proxy;
                if ( Proxy.Address != null )
                    {
                    log.Debug( "Using specific proxy ~ Address = " + Proxy.Address.AbsoluteUri );
                }
            }
            else
            {
                log.Debug( "Using default system proxy" );
            }
            
            //Set credentials if any.
            if ( Credentials != null )
            {
                log.Debug( "Using specific credentials ~ UserName = " + Credentials.UserName );
                httpRequest.Credentials = Credentials;
            }
  
            // Set the method.
            httpRequest.Method = "POST";
            // Set the ContentType property.
            httpRequest.ContentType = "application/timestamp-query";
            // Set the ContentLength property.
            httpRequest.ContentLength = TSR.Length;

            //Add client certificate.
            if ( pUri.IndexOf( "https", StringComparison.OrdinalIgnoreCase ) == 0 && cert != null )
                {
                log.Debug( "Adding client certificate = " + cert.ToString() );
                httpRequest.ClientCertificates.Add( cert );
            }

            if ( Timeout != null )
            {
                log.Debug( "Using specific timeout = " + Timeout );
                httpRequest.Timeout = (Int32) Timeout;
            }
            
            // Get the Stream to write and transfer drop the TSR
            Stream requestStream = httpRequest.GetRequestStream();
            // Write the TSR, after all 
            requestStream.Write( TSR, 0, TSR.Length );
            requestStream.Close();

            // Get the BufferedStream from the HttpWebResponse received from the TSA Web Server
            Stream TSS = new BufferedStream( ( (HttpWebResponse) httpRequest.GetResponse() ).GetResponseStream() );

            return TSS;
        }

        /// <summary>
        /// Frames the request for the time-stamp protocol over TCP: four big-endian length bytes,
        /// then the flag byte left at 0, then the request. For a 300-byte request, l is 301, which
        /// is sent as 00 00 01 2D, followed by 00.
        /// </summary>
        public Stream getTSResponseTCP( String host, int port, Byte[] TSR )
        {
            Stream ts = null;
            byte[] header = new byte[5];
            // The length counts the flag byte (header[4], 0 = tsaMsg) and the request.
            int l = TSR.Length + 1;
            header[0] = (byte) ( l >> 24 ); // Big Endian
            header[1] = (byte) ( l >> 16 & 0xFF );
            header[2] = (byte) ( l >> 8 & 0xFF );
            header[3] = (byte) ( l & 0xFF );

            byte[] full = new byte[TSR.Length + header.Length];
            header.CopyTo( full, 0 );
            TSR.CopyTo( full, header.Length );

            TcpClient myClient = new TcpClient();
            if ( Timeout != null )
            {
                myClient.ReceiveTimeout = (Int32) Timeout;
                myClient.SendTimeout = (Int32) Timeout;
            }
            myClient.Connect( host, port );
            if ( myClient.Connected )
            {
                MemoryStream memStream = new MemoryStream();
                NetworkStream netStream = myClient.GetStream();
                netStream.Write( full, 0, full.Length );

                // Reads until the server closes the connection. The first five bytes of the first
                // chunk are dropped because they are the reply's own length and flag. Later chunks
                // are copied whole because size is reset to 0.
                byte[] buffer = new byte[1024];
                int size = header.Length;
                int read = 0;
                while ( ( read = netStream.Read( buffer, 0, buffer.Length ) ) > 0 )
                {
                    memStream.Write( buffer, size, read - size );
                    size = 0;
                }
                ts = new BufferedStream( memStream );
                myClient.Close();
            }
            // After the writes, the MemoryStream's position sits at its end, so it is rewound for
            // TimeStampResponse to read from the start; when no connection was made, null is
            // returned.
            if ( ts != null )
            {
                ts.Position = 0;
            }
            return ts;
        }
        #endregion Communication

        /// <summary>
        /// Hashes the raw data with SHA-1 and requests a token for that hash, tagged with the SHA-1
        /// OID from Bouncy Castle so the TSA knows the digest algorithm.
        /// </summary>
        public byte[] getTSS( byte[] rawData )
        {
            //Compute hash
            SHA1 sha1 = SHA1.Create();
            byte[] hash = sha1.ComputeHash( rawData );

            //Get OID from Bouncy Castle
            string hash_alg = X509ObjectIdentifiers.IdSha1.Id;
            return getTSS( hash, hash_alg );

        }

        /// <summary>
        /// Builds, sends and checks one request. Every failed check throws, so a token is returned
        /// only when the reply passed validation, reported no failure and carried the same nonce.
        /// </summary>
        public byte[] getTSS( byte[] hashData, string oid )
        {
            //Build the Timestamp Query           
            TimeStampRequestGenerator timestampGenerator = new TimeStampRequestGenerator();
            timestampGenerator.SetCertReq( CertReq );

            if ( !string.IsNullOrEmpty( ReqPolicy ) )
            {
                timestampGenerator.SetReqPolicy( ReqPolicy );
            }
 
            // Eight random bytes are read as a positive BigInteger (sign 1). ToByteArray adds a
            // leading 0x00 when the top bit is set, so a nonce starting with 0x80 is stored as
            // nine bytes. The reply's nonce goes through the same conversion, so the comparison
            // still matches.
            byte[] nonceBytes = new byte[8];
            using ( RandomNumberGenerator rng = RandomNumberGenerator.Create() )
            {
                rng.GetBytes( nonceBytes );
            }
            BigInteger nonce = new BigInteger( 1, nonceBytes ); Nonce = nonce.ToByteArray();
            log.Debug( "Adding nonce to request = " + nonce );

            TimeStampRequest timestampReq = timestampGenerator.Generate( oid, hashData, nonce );
            byte[] TSQ = timestampReq.GetEncoded();

            //Create connection to the signer web server
            //Compose the Timestamp request to send it to the TSA
            Stream TSS = null;
            // Any address starting with "http", including "https", goes over HTTP; anything else
            // is read as host and port for TCP, so a value such as name:318 gives host name and
            // port 318.
            if ( TsaUri.IndexOf( "http", StringComparison.OrdinalIgnoreCase ) == 0 )
            {
                //Check client cert which could be needed for client authentication
                X509Certificate2 cert = null;
                if ( CertificateTsa != null )
                {
                    cert = new X509Certificate2( CertificateTsa );
                }
                TSS = getTSResponseHTTP( TsaUri, TSQ, cert );
            }
            else
            {
                // A scheme in front keeps the host from being read as one.
                UriBuilder tsUri = new UriBuilder( "tcp://" + TsaUri );
                TSS = getTSResponseTCP( tsUri.Host, tsUri.Port, TSQ );
            }

            //Check status and other atributes
            TimeStampResponse tsResponse = new TimeStampResponse( TSS );
            // Validate throws a TspValidationException when the reply does not match the request.
            tsResponse.Validate( timestampReq );

            //Check failures.
            PkiFailureInfo failure = tsResponse.GetFailInfo();
            // A missing failure info counts as 0, so only a non-zero failure code is treated as an
            // error.
            Int32 value = ( failure == null ) ? 0 : failure.IntValue;
            if ( value != 0 )
            {
                log.Error( "Bad TSA response '" + TsaUri + "', code " + value );
                throw new Exception( "Bad TSA response '" + TsaUri + "', code " + value );
            }

            //Check TimeStampToken
            TimeStampToken timeStampToken = tsResponse.TimeStampToken;
            if ( timeStampToken == null )
            {
                log.Error( "TSA '" + TsaUri + "' did not return time stamp token" );
                throw new Exception( "TSA '" + TsaUri + "' did not return time stamp token" );
            }

            //Check nonce.
            if ( !ByteArrayCompare( timeStampToken.TimeStampInfo.Nonce.ToByteArray(), Nonce ) )
            {
                log.Error( "Nonce in TimeStampToken (" + timeStampToken.TimeStampInfo.Nonce + ") differs from one included in the request." );
                throw new Exception( "Nonce in TimeStampToken differs from one included in the request." );
            }

            //Get time stamp token.
            byte[] Tst = timeStampToken.ToCmsSignedData().ContentInfo.GetDerEncoded();

            TSS.Close();
            return Tst;
        }

        /// <summary>
        /// Compares element by element; arrays of different length are unequal at once, so {1, 2}
        /// and {1, 2, 0} do not match.
        /// </summary>
        public static bool ByteArrayCompare( byte[] a1, byte[] a2 )
        {
            if ( a1.Length != a2.Length )
            {
                return false;
            }
            for ( int i = 0; i < a1.Length; i++ )
            {
                if ( a1[i] != a2[i] )
                {
                    return false;
                }
            }

            return true;
        }

        #region Static services

        /// <summary>
        /// One-shot helper that sets up an instance from the arguments and returns the token for an
        /// already computed hash; hashOid must name the algorithm that produced hash.
        /// </summary>
        public static Byte[] GetTimeStamp(
                              String uri,
                              WebProxy proxy,
                              NetworkCredential pCredentials,
                              Byte[] clientCert,
                              Byte[] hash,
                              String hashOid,
                              String policyOid,
                              bool requestCert
                              )
        {
            TimeStamp tss = new TimeStamp( uri, clientCert );
            tss.Proxy = proxy;
            tss.Credentials = pCredentials;
            tss.ReqPolicy = policyOid;
            tss.CertReq = requestCert;
            return tss.getTSS( hash, hashOid );
        }

        #endregion
    }
}
