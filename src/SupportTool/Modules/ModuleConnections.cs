/*
 * Checks whether a fixed set of web addresses can be reached, once through the default system
 * proxy and once directly, and shows each result as an InfoItem. The constructor creates one item
 * per check, keyed by an id constant and placed in one of two groups. Gather then runs each check
 * through TryGatherInfo, and the check finds its item with FindItem and updates it. The plain
 * checks send an HTTP GET via Start_get, while the TSA checks ask TimeStamp for a real time-stamp
 * token.
 */
using System;
using System.Net;

using SupportTool.Modules.Connections.Properties;

namespace SupportTool.Modules
{
    public class ModuleConnections : ModuleBasic
    {
        private const string grpConn = "With proxy";
        private const string grpNoProxy = "NO proxy";

        /// <summary>
        /// Each id is an item's Name in the constructor and is passed again to FindItem by the
        /// matching check, so both uses must stay identical.
        /// </summary>
        private const string idINET = "connInternet";
        private const string idVALROTRA = "connValrotra";
        private const string idTSA = "connTSA";
        private const string idProxy = "connProxy";
        private const string idOCSP = "connOCSP";
        private const string idTSATest = "connTSATest";
        private const string idINETn = "connInternetNo";
        private const string idDISIGn = "connValrotraNo";
        private const string idTSAn = "connTSANo";
        private const string idOCSPn = "connOCSPNo";
        private const string idTSATestn = "connTSATestNo";

        private const string TSAUrl = "http://tsa.vendor.example/tsa";
        private const string GoogleUrl = "http://www.google.com";
        private const string ValrotraUrl = "http://www.vendor.example";
        private const string OCSPUrl = "http://ocsp.vendor.example";
        private const string TSATestUrl = "http://tsa.vendor.example/tsa";


        /// <summary>
        /// Every item is created here in state Unchecked because Gather never clears vItemColl; the
        /// checks only find existing items and update them.
        /// </summary>
        public ModuleConnections()
        {
            vName = "ConnectionInfo";
            vDisplayName = "Connections";
            vImages.Images.Add( Resources.hwinfo );
            vImages.Images.Add( Resources.ethernet );
            vImages.Images.Add( Resources.firewall );
            vImages.Images.Add( Resources.network_local );

            vItemColl.Add( new InfoItem { Name = idINET, Field = "Internet connection", Value = GoogleUrl, State = eInfoItemState.Unchecked, Group = grpConn } );
            vItemColl.Add( new InfoItem { Name = idVALROTRA, Field = "Valrotra Web", Value = ValrotraUrl, State = eInfoItemState.Unchecked, Group = grpConn } );
            vItemColl.Add( new InfoItem { Name = idTSA, Field = "Valrotra TSA", Value = TSAUrl, State = eInfoItemState.Unchecked, Group = grpConn } );
            vItemColl.Add( new InfoItem { Name = idOCSP, Field = "Valrotra OCSP", Value = OCSPUrl, State = eInfoItemState.Unchecked, Group = grpConn } );
            vItemColl.Add( new InfoItem { Name = idTSATest, Field = "Valrotra TSA Test", Value = TSATestUrl, State = eInfoItemState.Unchecked, Group = grpConn } );
            vItemColl.Add( new InfoItem { Name = idProxy, Field = "Proxy", State = eInfoItemState.Unchecked, Group = grpConn } );

            vItemColl.Add( new InfoItem { Name = idINETn, Field = "Internet connection", Value = GoogleUrl, State = eInfoItemState.Unchecked, Group = grpNoProxy } );
            vItemColl.Add( new InfoItem { Name = idDISIGn, Field = "Valrotra Web", Value = ValrotraUrl, State = eInfoItemState.Unchecked, Group = grpNoProxy } );
            vItemColl.Add( new InfoItem { Name = idTSAn, Field = "Valrotra TSA", Value = TSAUrl, State = eInfoItemState.Unchecked, Group = grpNoProxy } );
            vItemColl.Add( new InfoItem { Name = idOCSPn, Field = "Valrotra OCSP", Value = OCSPUrl, State = eInfoItemState.Unchecked, Group = grpNoProxy } );
            vItemColl.Add( new InfoItem { Name = idTSATestn, Field = "Valrotra TSA Test", Value = TSATestUrl, State = eInfoItemState.Unchecked, Group = grpNoProxy } );
        }

        /// <summary>
        /// Runs the eleven checks in a fixed order, the proxied group first, and raises
        /// RiseEventGatherFinished(null) only after all of them have returned.
        /// </summary>
        public override void Gather()
        {
            TryGatherInfo( new GatherInfoDelegate( TestInet ), grpConn, idINET );
            TryGatherInfo( new GatherInfoDelegate( TestValrotra ), grpConn, idVALROTRA );
            TryGatherInfo( new GatherInfoDelegate( TestTSA ), grpConn, idTSA );
            TryGatherInfo( new GatherInfoDelegate( TestOCSP ), grpConn, idOCSP );
            TryGatherInfo( new GatherInfoDelegate( TestTSATokenProxy ), grpConn, idTSATest );
            TryGatherInfo( new GatherInfoDelegate( DetectProxy ), grpConn, idProxy );

            TryGatherInfo( new GatherInfoDelegate( TestInetNoProxy ), grpNoProxy, idINETn );
            TryGatherInfo( new GatherInfoDelegate( TestValrotraNoProxy ), grpNoProxy, idDISIGn );
            TryGatherInfo( new GatherInfoDelegate( TestTSANoProxy ), grpNoProxy, idTSAn );
            TryGatherInfo( new GatherInfoDelegate( TestOCSPNoProxy ), grpNoProxy , idOCSPn);
            TryGatherInfo( new GatherInfoDelegate( TestTSATokenNoProxy), grpNoProxy, idTSATestn );

            RiseEventGatherFinished( null );
        }

        /// <summary>
        /// Value is set before the request so the item shows the address even if Start_get throws;
        /// true marks the item Ok, false marks it Error.
        /// </summary>
        private void TestConnection( string id, string url, bool proxy )
        {
            InfoItem ii = vItemColl.FindItem( id );
            ii.Value = url;
            if ( Start_get( url, proxy ) )
            {
                ii.Message = "OK";
                ii.State = eInfoItemState.Ok;
            }
            else
            {
                ii.Message = "Can not connect";
                ii.State = eInfoItemState.Error;
            }
        }

        /// <summary>
        /// Address is null when no default proxy is configured; then Message is emptied and Value
        /// gets a fixed placeholder text. The state is Info in both cases because the proxy is only
        /// reported, not tested.
        /// </summary>
        private void DetectProxy()
        {
            InfoItem ii = vItemColl.FindItem( idProxy );
            Uri proxy = System.Net.WebProxy.GetDefaultProxy().Address;


            if ( proxy != null )
            {
                ii.Message = proxy.AbsoluteUri;
                ii.Value = proxy.AbsoluteUri;
                ii.State = eInfoItemState.Info;
            }
            else
            {
                ii.Message = string.Empty;
                ii.Value = "Nenastavené";
                ii.State = eInfoItemState.Info;
            }
        }

        /// <summary>
        /// Each wrapper binds an id, an address and the proxy flag into the parameterless form that
        /// GatherInfoDelegate takes; true uses the default proxy, false goes direct.
        /// </summary>
        private void TestInet()
        {
            TestConnection( idINET, GoogleUrl, true );
        }

        private void TestInetNoProxy()
        {
            TestConnection( idINETn, GoogleUrl, false );
        }

        private void TestValrotra()
        {
            TestConnection( idVALROTRA, ValrotraUrl, true );
        }
        private void TestValrotraNoProxy()
        {
            TestConnection( idDISIGn, ValrotraUrl, false );
        }

        private void TestTSA()
        {
            TestConnection( idTSA, TSAUrl, true );
        }

        private void TestOCSP()
        {
            TestConnection( idOCSP, OCSPUrl, true );
        }

        private void TestOCSPNoProxy()
        {
            TestConnection( idOCSPn, OCSPUrl, false );
        }

        private void TestTSANoProxy()
        {
            TestConnection( idTSAn, TSAUrl, false );
        }

        /// <summary>
        /// Returns true only for status 200 OK and uses a 5000 ms timeout. Setting Proxy to null
        /// sends the request straight to the host rather than through the default proxy. A timeout
        /// or an error status comes out of GetResponse as a WebException, not as a false return.
        /// </summary>
        private static bool Start_get( string strPage, bool proxy )
        {
            WebRequest HttpRequest = WebRequest.Create( strPage );
            HttpRequest.Timeout = 5000;
            HttpRequest.Method = "GET";
            if ( !proxy )
            {
                HttpRequest.Proxy = null;
            }

            HttpWebResponse HttpResponse = (HttpWebResponse) HttpRequest.GetResponse();
            HttpResponse.Close();
            return ( System.Net.HttpStatusCode.OK == HttpResponse.StatusCode );
        }

        private void TestTSATokenProxy()
        {
            testTSAToken( idTSATest, TSATestUrl, true );
        }

        private void TestTSATokenNoProxy()
        {
            testTSAToken( idTSATestn, TSATestUrl, false );
        }

        /// <summary>
        /// Asks the TSA for an actual token over a fixed ASCII text, so the check covers the
        /// time-stamp service itself and not only whether it can be reached.
        /// </summary>
        private void testTSAToken( string id, string url, bool proxy )
        {
            TimeStamp tsClient = new TimeStamp( url );
            //Clear proxy
            if ( !proxy )
            {
                // An empty WebProxy has no address, so TimeStamp's request goes direct; leaving
                // Proxy null would keep the system default proxy.
                tsClient.Proxy = new WebProxy();
            }

            string text = "doktor traktor";
            byte[] stm = System.Text.Encoding.ASCII.GetBytes( text );
            byte[] tsaResponse = tsClient.getTSS( stm );

            // The item is looked up only after getTSS returns, so when getTSS throws, Value and
            // State keep what they had before.
            InfoItem ii = vItemColl.FindItem( id );
            ii.Value = url;
            if ( tsaResponse != null )
            {
                ii.Message = "OK";
                ii.State = eInfoItemState.Ok;
            }
            else
            {
                ii.Message = "Could not get time stamp token from TSA";
                ii.State = eInfoItemState.Error;
            }
        }
    }
}
