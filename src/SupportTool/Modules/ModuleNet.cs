/*
 * Collects the machine's network setup for display: one set of items per IP-enabled network
 * adapter, read through WMI, and the current user's proxy settings, read from the registry. Gather
 * clears the item collection and rebuilds it on every run. As a result, the two placeholder items
 * made by the constructor show only until the first gather, and repeated gathers don't pile up
 * duplicates. Adapter items are grouped under each adapter's description, while the proxy items
 * share one group.
 */
using System.Collections.Generic;
using System.Management;
using Microsoft.Win32;
using System.Net;

using SupportTool.Modules.Net.Properties;

namespace SupportTool.Modules
{
    public class ModuleNet : ModuleBasic
    {
        /// <summary>
        /// Registry path, relative to HKEY_CURRENT_USER, that holds the per-user proxy settings.
        /// </summary>
        const string regInternetSettings = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings";

        const string grpNetwork = "Network settings";
        const string grpProxy = "Proxy settings";

        /// <summary>
        /// The order of these image adds sets each image's index: ethernet 0, firewall 1,
        /// network_local 2, hwinfo 3.
        /// </summary>
        public ModuleNet()
        {
            vName = "NetInfo";
            vDisplayName = "Network";
            vImages.Images.Add(Resources.ethernet);
            vImages.Images.Add(Resources.firewall);
            vImages.Images.Add(Resources.network_local);
            vImages.Images.Add(Resources.hwinfo);
            vItemColl.Add(new InfoItem { Name = "netAdapters", Field = "Adapter", Value = "-", State = eInfoItemState.Unchecked, Group = grpNetwork });
            vItemColl.Add(new InfoItem { Name = "netProxy", Field = "Proxy URL", Value = "-", State = eInfoItemState.Unchecked, Group = grpProxy });
        }

        public override void Gather()
        {
            vItemColl.Clear();
            TryGatherInfo(new GatherInfoDelegate(AddNetworkInfo), grpNetwork);
            TryGatherInfo(new GatherInfoDelegate(AddProxyInfo), grpProxy);
            RiseEventGatherFinished(null);
        }

        private void AddNetworkInfo()
        {
            CreateNAIs(NetInfo());
        }

        /// <summary>
        /// Adds four items per adapter and uses the adapter caption as the group, so each adapter
        /// gets its own section; an empty list adds no items at all.
        /// </summary>
        private void CreateNAIs(List<NetworkAdapterInfo> infos)
        {
            foreach (NetworkAdapterInfo i in infos)
            {
                vItemColl.Add(new InfoItem { Name = "netAIP", Field = "Adresses", Value = i.IP, State = eInfoItemState.Info, Group = i.Caption, ImageIndex = 0 });
                vItemColl.Add(new InfoItem { Name = "netAMAC", Field = "MAC Adress", Value = i.MAC, State = eInfoItemState.Info, Group = i.Caption, ImageIndex = 3 });
                vItemColl.Add(new InfoItem { Name = "netASubnet", Field = "Subnet", Value = i.Subnet, State = eInfoItemState.Info, Group = i.Caption, ImageIndex = 3 });
                vItemColl.Add(new InfoItem { Name = "netAGateway", Field = "Gateway", Value = i.Gateway, State = eInfoItemState.Info, Group = i.Caption, ImageIndex = 2 });
            }
        }

        /// <summary>
        /// Queries WMI for adapter configurations whose IPEnabled is true and turns each one into a
        /// NetworkAdapterInfo. The array properties come back null when a value is absent, so IP,
        /// Subnet and Gateway are filled only when present.
        /// </summary>
        private List<NetworkAdapterInfo> NetInfo()
        {
            ManagementObjectSearcher networkAdapters = new ManagementObjectSearcher( "SELECT * FROM Win32_NetworkAdapterConfiguration WHERE IPEnabled = 'TRUE'" );
            ManagementObjectCollection netCollection = networkAdapters.Get();
            List<NetworkAdapterInfo> netInfos = new List<NetworkAdapterInfo>();

            foreach ( ManagementObject objMO in netCollection )
            {
                NetworkAdapterInfo nai = new NetworkAdapterInfo();

                string[] IPAddresses = (string[])objMO[ "IPAddress" ];
                string[] subnets = (string[])objMO[ "IPSubnet" ];
                string[] gateways = (string[])objMO[ "DefaultIPGateway" ];

                nai.Caption = objMO[ "Description" ] as string;
                nai.MAC = objMO[ "MACAddress" ] as string;

                if ( IPAddresses != null )
                {
                    nai.IP = "";
                    foreach ( string ip in IPAddresses )
                    {
                        nai.IP += ip + " ";
                    }
                }
                if ( subnets != null )
                {
                    nai.Subnet = "";
                    foreach ( string subnet in subnets )
                    {
                        nai.Subnet += subnet + "/";
                    }
                    nai.Subnet = nai.Subnet.Substring( 0, nai.Subnet.Length - 1 );
                }
                if ( gateways != null )
                {
                    nai.Gateway = "";
                    foreach ( string gateway in gateways )
                    {
                        nai.Gateway += gateway + " ";
                    }
                }

                netInfos.Add( nai );
            }
            return netInfos;
        }

        /// <summary>
        /// Proxy
        /// </summary>
        /// 
        private void AddProxyInfo()
        {
            // Report general Proxy info
            string PServer = ReadRegistryString( Registry.CurrentUser, regInternetSettings, "ProxyServer" );
            string PExceptions = ReadRegistryString( Registry.CurrentUser, regInternetSettings, "ProxyOverride" );
            // ProxyEnable is a DWORD, which the registry returns as an int; only 1 gives "true",
            // while 0, a missing value or a non-integer value all give "false".
            string PEnabled = ReadRegistryInt( Registry.CurrentUser, regInternetSettings, "ProxyEnable" ) == 1 ? "true" : "false";
            vItemColl.Add( new InfoItem { Name = "proxyUrl", Field = "Proxy URL", Value = PServer, State = eInfoItemState.Info, Group = grpProxy, ImageIndex = 2 } );
            vItemColl.Add( new InfoItem { Name = "proxyUrl", Field = "Proxy exceptions", Value = PExceptions, State = eInfoItemState.Info, Group = grpProxy, ImageIndex = 2 } );
            vItemColl.Add( new InfoItem { Name = "proxyUrl", Field = "Proxy enabled", Value = PEnabled, State = eInfoItemState.Info, Group = grpProxy, ImageIndex = 2 } );
        }

        /// <summary>
        /// Opens the subkey with CreateSubKey, which creates it when absent, and reads one value. A
        /// missing value gives null, and any exception is swallowed so the caller gets null as
        /// well. The subkey is closed in finally on every path.
        /// </summary>
        private static object ReadRegistryObject( RegistryKey rk, string key, string name )
        {
            RegistryKey _SubKey = null;
            object _Value = null;

            try
            {
                _SubKey = rk.CreateSubKey( key );
                if ( _SubKey != null )
                {
                    _Value = _SubKey.GetValue( name );
                }
            }
            catch
            {
            }
            finally
            {
                if ( _SubKey != null )
                {
                    _SubKey.Close();
                }
            }
            return _Value;
        }
        private static string ReadRegistryString( RegistryKey rk, string key, string name )
        {
            // The as cast yields null both for a missing value and for a value that is not a
            // string.
            return ReadRegistryObject( rk, key, name ) as string;
        }
        private static int ReadRegistryInt( RegistryKey rk, string key, string name )
        {
            object value = ReadRegistryObject( rk, key, name );
            return value is int ? (int) value : 0;
        }
    }
}
