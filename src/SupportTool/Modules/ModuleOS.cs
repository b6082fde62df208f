/*
 * Collects operating-system and current-session facts and shows them as a set of named info items.
 * The constructor registers each item with a "-" placeholder, an Unchecked state and, for most, an
 * icon index. Gather then fills the items from WMI queries of Win32_OperatingSystem and
 * Win32_ComputerSystem, registry reads, the current cultures and the keyboard state, and finally
 * raises the gather-finished event. Items live in vItemColl and are looked up by their Name
 * strings, so any name used in Gather or SetValue must match one added in the constructor. Most
 * reads catch their own failures and record the exception text on the affected item instead of
 * stopping the gather.
 */
using System;
using System.Collections.Generic;
using System.Management;
using System.IO;
using System.Diagnostics;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Globalization;

namespace SupportTool.Modules
{
    public class ModuleOS : ModuleBasic
    {

        #region Constructor
        public ModuleOS()
            : base()
        {
            vName = "osinfo";
            vDisplayName = "Operating System";

            // The order of these additions fixes the ImageIndex values used below: 0 windows, 1
            // clock, 2 date, 3 user, 4 users, 5 computer, 6 browser, 7 keyboard, 8 UAC shield.
            vImages.Images.Add(SupportTool.Modules.OS.Properties.Resources.windows); vImages.Images.Add(SupportTool.Modules.OS.Properties.Resources.clock);
            vImages.Images.Add(SupportTool.Modules.OS.Properties.Resources.date); vImages.Images.Add(SupportTool.Modules.OS.Properties.Resources.user);
            vImages.Images.Add(SupportTool.Modules.OS.Properties.Resources.users); vImages.Images.Add(SupportTool.Modules.OS.Properties.Resources.computer);
            vImages.Images.Add(SupportTool.Modules.OS.Properties.Resources.browser); vImages.Images.Add(SupportTool.Modules.OS.Properties.Resources.keyboard);
            vImages.Images.Add(SupportTool.Modules.OS.Properties.Resources.UAC_shield);

            // Items added before the Current Session block have no Group. Each one keeps "-" and
            // Unchecked until Gather writes a value with state Info.
            vItemColl.Add(new InfoItem() { Name = "osName", Field = "OS Name", Value = "-", State = eInfoItemState.Unchecked, ImageIndex = 0 });
            vItemColl.Add(new InfoItem() { Name = "osArchitecture", Field = "OS Architecture", Value = "-", State = eInfoItemState.Unchecked });
            vItemColl.Add(new InfoItem() { Name = "osLang", Field = "OS Language", Value = "-", State = eInfoItemState.Unchecked });
            vItemColl.Add(new InfoItem() { Name = "osVer", Field = "OS Version", Value = "-", State = eInfoItemState.Unchecked });
            vItemColl.Add(new InfoItem() { Name = "osSPV", Field = "OS Service Pack", Value = "-", State = eInfoItemState.Unchecked });
            vItemColl.Add(new InfoItem() { Name = "osInstallDate", Field = "OS Install Date", Value = "-", State = eInfoItemState.Unchecked, ImageIndex = 2 });
            vItemColl.Add(new InfoItem() { Name = "osRoot", Field = "OS Root", Value = "-", State = eInfoItemState.Unchecked });
            vItemColl.Add(new InfoItem() { Name = "osCulture", Field = "OS Culture", Value = "-", State = eInfoItemState.Unchecked });

            //Current Session
            vItemColl.Add(new InfoItem() { Name = "osComputerName", Field = "Computer Name", Value = "-", State = eInfoItemState.Unchecked, Group = "Current Session", ImageIndex = 5 });
            vItemColl.Add(new InfoItem() { Name = "osUserName", Field = "User Name", Value = "-", State = eInfoItemState.Unchecked, Group = "Current Session", ImageIndex = 3 });
            vItemColl.Add(new InfoItem() { Name = "osLogonDomain", Field = "Logon Domain", Value = "-", State = eInfoItemState.Unchecked, Group = "Current Session", ImageIndex = 4 });
            // Date & Time and UpTime share the clock icon (1). The two browser items share 6, and
            // the three keyboard items share 7.
            vItemColl.Add(new InfoItem() { Name = "osTime", Field = "Date & Time", Value = "-", State = eInfoItemState.Unchecked, Group = "Current Session", ImageIndex = 1 });
            vItemColl.Add(new InfoItem() { Name = "osUpTime", Field = "UpTime", Value = "-", State = eInfoItemState.Unchecked, Group = "Current Session", ImageIndex = 1 });
            vItemColl.Add(new InfoItem() { Name = "osUAC", Field = "UAC Enabled", Value = "-", State = eInfoItemState.Unchecked, Group = "Current Session", ImageIndex = 8 });
            vItemColl.Add(new InfoItem() { Name = "osDefBrowser", Field = "Default Browser", Value = "-", State = eInfoItemState.Unchecked, Group = "Current Session", ImageIndex = 6 });
            vItemColl.Add(new InfoItem() { Name = "osDefBrowserVer", Field = "Default Browser Version", Value = "-", State = eInfoItemState.Unchecked, Group = "Current Session", ImageIndex = 6 });
            vItemColl.Add(new InfoItem() { Name = "osCultureUI", Field = "UI Culture", Value = "-", State = eInfoItemState.Unchecked, Group = "Current Session" });
            vItemColl.Add(new InfoItem() { Name = "osKBLayout", Field = "Default Keyboard Layout", Value = "-", State = eInfoItemState.Unchecked, Group = "Current Session", ImageIndex = 7 });
            vItemColl.Add(new InfoItem() { Name = "osKBCaps", Field = "Caps Lock On", Value = "-", State = eInfoItemState.Unchecked, Group = "Current Session", ImageIndex = 7 });
            vItemColl.Add(new InfoItem() { Name = "osKBNum", Field = "Num Lock On", Value = "-", State = eInfoItemState.Unchecked, Group = "Current Session", ImageIndex = 7 });
        }
        #endregion
        #region Methods
        /// <summary>
        /// Copies one WMI property into the item named pname. A failed read still writes the item,
        /// with the "-" placeholder and state Info, and also stores the exception text in the
        /// item's Error.
        /// </summary>
        private void SetValue(string pname, ManagementObject pmo, string pnameMoAttr)
        {
            string value = "-";
            try
            {
                // A missing property throws, and so does a null property value, because ToString
                // is then called on null. Either way value stays "-".
                value = pmo[pnameMoAttr].ToString();
            }
            catch (Exception e)
            {
                vItemColl.FindItem(pname).Error = e.ToString();
            }
            vItemColl.SetValue(pname, value, eInfoItemState.Info);
        }
        /// <summary>
        /// Maps the numeric OSLanguage value from Win32_OperatingSystem to a readable name. For
        /// example, 1033 returns "English – United States"; any code without a case falls through
        /// to the text below.
        /// </summary>
        private string GetOSLangFromCode(uint code)
        {
            switch (code)
            {
                case 1: return "Arabic";
                case 4: return "Chinese (Simplified)– China";
                case 9: return "English";
                case 1025: return "Arabic – Saudi Arabia";
                case 1026: return "Bulgarian";
                case 1027: return "Catalan";
                case 1028: return "Chinese (Traditional) – Taiwan";
                case 1029: return "Czech";
                case 1030: return "Danish";
                case 1031: return "German – Germany";
                case 1032: return "Greek";
                case 1033: return "English – United States";
                case 1034: return "Spanish – Traditional Sort";
                case 1035: return "Finnish";
                case 1036: return "French – France";
                case 1037: return "Hebrew";
                case 1038: return "Hungarian";
                case 1039: return "Icelandic";
                case 1040: return "Italian – Italy";
                case 1041: return "Japanese";
                case 1042: return "Korean";
                case 1043: return "Dutch – Netherlands";
                case 1044: return "Norwegian – Bokmal";
                case 1045: return "Polish";
                case 1046: return "Portuguese – Brazil";
                case 1047: return "Rhaeto-Romanic";
                case 1048: return "Romanian";
                case 1049: return "Russian";
                case 1050: return "Croatian";
                case 1051: return "Slovak";
                case 1052: return "Albanian";
                case 1053: return "Swedish";
                case 1054: return "Thai";
                case 1055: return "Turkish";
                case 1056: return "Urdu";
                case 1057: return "Indonesian";
                case 1058: return "Ukrainian";
                case 1059: return "Belarusian";
                case 1060: return "Slovenian";
                case 1061: return "Estonian";
                case 1062: return "Latvian";
                case 1063: return "Lithuanian";
                case 1065: return "Persian";
                case 1066: return "Vietnamese";
                case 1069: return "Basque";
                case 1070: return "Serbian";
                case 1071: return "Macedonian (F.Y.R.O. Macedonia)";
                case 1072: return "Sutu";
                case 1073: return "Tsonga";
                case 1074: return "Tswana";
                case 1076: return "Xhosa";
                case 1077: return "Zulu";
                case 1078: return "Afrikaans";
                case 1080: return "Faeroese";
                case 1081: return "Hindi";
                case 1082: return "Maltese";
                case 1084: return "Scottish Gaelic";
                case 1085: return "Yiddish";
                case 1086: return "Malay – Malaysia";
                case 2049: return "Arabic – Iraq";
                case 2052: return "Chinese (Simplified) – PRC";
                case 2055: return "German – Switzerland";
                case 2057: return "English – United Kingdom";
                case 2058: return "Spanish – Mexico";
                case 2060: return "French – Belgium";
                case 2064: return "Italian – Switzerland";
                case 2067: return "Dutch – Belgium";
                case 2068: return "Norwegian – Nynorsk";
                case 2070: return "Portuguese – Portugal";
                case 2072: return "Romanian – Moldova";
                case 2073: return "Russian – Moldova";
                case 2074: return "Serbian – Latin";
                case 2077: return "Swedish – Finland";
                case 3073: return "Arabic – Egypt";
                case 3076: return "Chinese (Traditional) – Hong Kong SAR";
                case 3079: return "German – Austria";
                case 3081: return "English – Australia";
                case 3082: return "Spanish – International Sort";
                case 3084: return "French – Canada";
                case 3098: return "Serbian – Cyrillic";
                case 4097: return "Arabic – Libya";
                case 4100: return "Chinese (Simplified) – Singapore";
                case 4103: return "German – Luxembourg";
                case 4105: return "English – Canada";
                case 4106: return "Spanish – Guatemala";
                case 4108: return "French – Switzerland";
                case 5121: return "Arabic – Algeria";
                case 5127: return "German – Liechtenstein";
                case 5129: return "English – New Zealand";
                case 5130: return "Spanish – Costa Rica";
                case 5132: return "French – Luxembourg";
                case 6145: return "Arabic – Morocco";
                case 6153: return "English – Ireland";
                case 6154: return "Spanish – Panama";
                case 7169: return "Arabic – Tunisia";
                case 7177: return "English – South Africa";
                case 7178: return "Spanish – Dominican Republic";
                case 8193: return "Arabic – Oman";
                case 8201: return "English – Jamaica";
                case 8202: return "Spanish – Venezuela";
                case 9217: return "Arabic – Yemen";
                case 9226: return "Spanish – Colombia";
                case 10241: return "Arabic – Syria";
                case 10249: return "English – Belize";
                case 10250: return "Spanish – Peru";
                case 11265: return "Arabic – Jordan";
                case 11273: return "English – Trinidad";
                case 11274: return "Spanish – Argentina";
                case 12289: return "Arabic – Lebanon";
                case 12298: return "Spanish – Ecuador";
                case 13313: return "Arabic – Kuwait";
                case 13322: return "Spanish – Chile";
                case 14337: return "Arabic – U.A.E.";
                case 14346: return "Spanish – Uruguay";
                case 15361: return "Arabic – Bahrain";
                case 15370: return "Spanish – Paraguay";
                case 16385: return "Arabic – Qatar";
                case 16394: return "Spanish – Bolivia";
                case 17418: return "Spanish – El Salvador";
                case 18442: return "Spanish – Honduras";
                case 19466: return "Spanish – Nicaragua";
                case 20490: return "Spanish – Puerto Rico";
            }
            // For example, code 1064 has no case and yields "unknown code (1064)".
            return "unknown code (" + code.ToString() + ")";
        }

        #endregion

        #region ModuleBasic Overrides

        /// <summary>
        /// Fills every item in a fixed order: browser, UAC, cultures, OS properties, computer
        /// properties, then keyboard state. The finished event is raised only after all of them.
        /// </summary>
        public override void Gather()
        {
            GetDefaultBrowser();
            // GetUAC never throws, so this item is always set, to "True" or "False".
            vItemColl.SetValue("osUAC", GetUAC().ToString(), eInfoItemState.Info);
           
            try
            {
                // If the first read succeeds and the second throws, osCulture keeps its value but
                // both items still get the error text.
                vItemColl.SetValue("osCulture", CultureInfo.CurrentCulture.DisplayName, eInfoItemState.Info);
                vItemColl.SetValue("osCultureUI", CultureInfo.CurrentUICulture.DisplayName, eInfoItemState.Info);
            }
            catch (Exception e)
            {
                vItemColl.FindItem("osCulture").Error = e.ToString();
                vItemColl.FindItem("osCultureUI").Error = e.ToString();
            }

            // The WHERE clause limits the query to the primary OS instance.
            ManagementObjectSearcher mos = new System.Management.ManagementObjectSearcher("select * from win32_OperatingSystem WHERE Primary='true'");
            // Each returned instance writes the same items, so if several matched, the last one
            // would win.
            foreach (ManagementObject os in mos.Get())
            {
                SetValue("osName", os, "Caption");
                SetValue("osArchitecture", os, "OSArchitecture");
                SetValue("osRoot", os, "WindowsDirectory");

                // The raw WMI value is unboxed as uint and passed to the lookup. For example, 2057
                // becomes "English – United Kingdom".
                vItemColl.SetValue("osLang", GetOSLangFromCode((uint)os["OSLanguage"]), eInfoItemState.Info);
                try
                {
                    
                    // InstallDate is a WMI (DMTF) datetime string. The converter turns it into a
                    // DateTime, and the short date is formatted with the current culture.
                    DateTime dt = ManagementDateTimeConverter.ToDateTime(os["InstallDate"].ToString());
                    vItemColl.SetValue("osInstallDate", dt.ToShortDateString(), eInfoItemState.Info);
                }
                catch (Exception e)
                {
                    vItemColl.FindItem("osInstallDate").Error = e.ToString();
                }
                SetValue("osSPV", os, "CSDVersion");
                SetValue("osVer", os, "Version");
                try
                {
                    DateTime dt = ManagementDateTimeConverter.ToDateTime(os["LastBootUpTime"].ToString());
                    // TimeSpan components are used, not totals. For a boot 2 days, 2 h, 30 min and
                    // 15 s ago, the text is "2 days, 2 hours, 30 min, 15 sec".
                    TimeSpan uptime = System.DateTime.Now - dt;
                    vItemColl.SetValue("osUpTime", uptime.Days + " days, " + uptime.Hours + " hours, " + uptime.Minutes + " min, " + uptime.Seconds + " sec", eInfoItemState.Info);
                }
                catch (Exception e)
                {
                    vItemColl.FindItem("osUpTime").Error = e.ToString();
                }
                // The timestamp is taken at gather time and formatted as day-month-year with
                // 24-hour hours and minutes, independent of culture.
                vItemColl.SetValue("osTime", System.DateTime.Now.ToString("dd-MM-yyyy HH:mm"), eInfoItemState.Info);
            }
            // Supplies the session items. No WHERE clause is needed because these three properties
            // come from each returned computer-system instance.
            ManagementObjectSearcher mosComputer = new System.Management.ManagementObjectSearcher("select * from win32_ComputerSystem");
            foreach (ManagementObject computer in mosComputer.Get())
            {
                SetValue("osComputerName", computer, "name");
                SetValue("osLogonDomain", computer, "Domain");
                SetValue("osUserName", computer, "UserName");
            }
          
            // All three keyboard reads share one try. If the layout read throws, Caps and Num Lock
            // are skipped too, and these items keep "-" with no Error recorded.
            try
            {
                vItemColl.SetValue("osKBLayout", InputLanguage.DefaultInputLanguage.LayoutName, eInfoItemState.Info);
                vItemColl.SetValue("osKBCaps", System.Console.CapsLock.ToString(), eInfoItemState.Info);
                vItemColl.SetValue("osKBNum", System.Console.NumberLock.ToString(), eInfoItemState.Info);
            }
            catch
            { }
            // Raised last, so listeners see every item in its final state.
            RiseEventGatherFinished(null);
        }

        /// <summary>
        /// Runs "SELECT * FROM" plus the given WMI class name and flattens the properties of every
        /// returned object into one list, instance after instance, with no separator. On any
        /// failure it returns whatever was gathered before the exception, which may be an empty
        /// list.
        /// </summary>
        public List<PropertyData> GetStuff(string queryObject)
        {
            List<PropertyData> result = new List<PropertyData>();
            try
            {
                // queryObject is concatenated unchanged into the query text, so it must be a bare
                // class name, such as Win32_Processor.
                ManagementObjectSearcher mos = new System.Management.ManagementObjectSearcher("SELECT * FROM " + queryObject);
                foreach (ManagementBaseObject o in mos.Get())
                {
                    foreach (PropertyData pd in o.Properties)
                    {
                        result.Add(pd);
                    }
                }
            }
            catch { }

            return result;
        }

        /// <summary>
        /// Reads EnableLUA under the system policies key of HKEY_LOCAL_MACHINE. It returns true
        /// only when that value exists and unboxes as int 1. A missing key, a key with no values, a
        /// missing value, another value or type, or an access error all yield false.
        /// </summary>
        private bool GetUAC()
        {
            try
            {
                using (RegistryKey rPolicies = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System\"))
                if ((rPolicies != null) && (rPolicies.ValueCount > 0) && (rPolicies.GetValue("EnableLUA") != null))
                {
                    // A value that is not a boxed int throws InvalidCastException here, which the
                    // empty catch turns into false.
                    if ((int)rPolicies.GetValue("EnableLUA") == 1)
                    {
                        return true;
                    }
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Derives the default browser's product name and version from the http open command. The
        /// raw command is always stored as the item's Message, and any exception goes to the item's
        /// Error.
        /// </summary>
        public void GetDefaultBrowser()
        {
            try
            {
                string URLAssociation = GetDefaultBrowserReg();

                // Surrounding quotes are trimmed, then the text is cut just after the last ".exe".
                // For example, "C:\App\b.exe" -- "%1" becomes C:\App\b.exe" -- "%1 after the trim,
                // and C:\App\b.exe after the Substring.
                String path = URLAssociation.Trim(new char[] { '"' });
                int exeAt = path.LastIndexOf(".exe");
                // An empty association or one without ".exe" gives -1. A match at index 0 also
                // fails this test, so in those cases the raw command text is shown as the browser
                // name.
                if (exeAt > 0)
                {
                    path = path.Substring(0, exeAt + 4);
                    String filename = Path.GetFileNameWithoutExtension(path);
                    // If the executable path does not exist, the name and version items are left
                    // untouched at "-".
                    if (File.Exists(path))
                    {
                        FileVersionInfo ffi = FileVersionInfo.GetVersionInfo(path);
                        vItemColl.SetValue("osDefBrowser", ffi.ProductName, eInfoItemState.Info);
                        vItemColl.SetValue("osDefBrowserVer", ffi.ProductVersion, eInfoItemState.Info);
                    }
                }
                else
                {
                    vItemColl.SetValue("osDefBrowser", URLAssociation, eInfoItemState.Info);
                }
                // Set in every path that does not throw, so the full command line stays visible
                // even when only the name was extracted.
                vItemColl.FindItem("osDefBrowser").Message = URLAssociation;
            }
            catch (Exception e)
            {
                vItemColl.FindItem("osDefBrowser").Error = e.ToString();
            }
        }

        /// <summary>
        /// Returns the default (unnamed) value of HKEY_CLASSES_ROOT\http\shell\open\command. The
        /// result is an empty string when the key is absent, has no values, or has no default
        /// value.
        /// </summary>
        private string GetDefaultBrowserReg()
        {
            using (RegistryKey rHttp = Registry.ClassesRoot.OpenSubKey(@"http\shell\open\command"))
            if ((rHttp != null) && (rHttp.ValueCount > 0) && (rHttp.GetValue("") != null))
            {
                // A default value that is not a string throws InvalidCastException.
                // GetDefaultBrowser catches it and records it as the browser item's error.
                return (string)rHttp.GetValue("");
            }
            return string.Empty;
        }
        /// <summary>
        /// Asks the shell's application association registration for the effective default handler
        /// of the http URL protocol. It returns that handler's ProgID rather than an executable
        /// path.
        /// </summary>
        private string GetDefaultBrowserVista()
        {
            string progId;
            IApplicationAssociationRegistration appAssoc = (IApplicationAssociationRegistration)new ApplicationAssociationRegistration();
            appAssoc.QueryCurrentDefault("http", ASSOCIATIONTYPE.AT_URLPROTOCOL, ASSOCIATIONLEVEL.AL_EFFECTIVE, out progId);
            return progId;
        }


        #endregion
    }
}
