/*
 * Lists installed programs from the registry uninstall keys, the native one and the 32-bit one on
 * 64-bit systems, as rows with publisher, version, install date and an icon when one can be
 * loaded. Gather clears the rows and the icons added last time, reads both keys, sorts and raises
 * the finished event. defaultGroup is shared state: GetInstalledAppsReg sets it before each key so
 * every row built in that pass lands in the matching group. A WMI-based reader over Win32_Product
 * builds similar rows through SetValue.
 */
using System;
using System.Management;
using Microsoft.Win32;
using System.Management.Instrumentation;

namespace SupportTool.Modules
{
    public class ModuleSoft : ModuleBasic
    {
        private const uint HKEY_LOCAL_MACHINE = 0x80000002;
        private const string SubKeyMain = @"Software\Microsoft\Windows\CurrentVersion\Uninstall\";
        private const string SubKey6432 = @"Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\";

        // wmi
        private static string strComputer = "localhost";

        /// <summary>
        /// Changed by GetInstalledAppsReg, so after a Gather it holds the group set last rather
        /// than this initial value.
        /// </summary>
        private string defaultGroup = "Installed Software";
        
        public ModuleSoft()
        {
            vName = "software";
            vDisplayName = "Software";
            vImages.Images.Add(Soft.Properties.Resources.software);

            // Placeholder row shown before the first Gather, which clears it.
            vItemColl.Add(new InfoItem() { Name = "defaultEmpty", Field = "Empty", Value = "-", State = eInfoItemState.Unchecked, Group = defaultGroup });
        }

        public override void Gather()
        {
            vItemColl.Clear();
            // The program icons of the last Gather go with its items; the module's own image stays.
            while (vImages.Images.Count > 1) vImages.Images.RemoveAt(1);
            GetInstalledAppsReg();
            vItemColl.Sort();
            RiseEventGatherFinished(null);
        }

        #region GatherByWMI
        /// <summary>
        /// Rows are named product0, product1 and so on in query order; any exception adds one Error
        /// row and keeps the rows added before it.
        /// </summary>
        private void GetInstalledAppsWMI()
        {
            try
            {
                // nainstalovaný softvér pomocou WMI
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from Win32_Product");
                int idx = 0;
                foreach (ManagementObject mo in searcher.Get())
                {
                    SetValue("product" + idx.ToString(), mo);
                    idx++;
                }
            }
            catch (Exception ex)
            {
                InfoItem ii = new InfoItem() { Name = "exception_wmi", Field = "Error", Value = "Cannot retrieve software from this computer.", State = eInfoItemState.Error, Group = defaultGroup, Error = ex.ToString() };
                vItemColl.Add(ii);
            }
        }

        /// <summary>
        /// Builds one row from a WMI product: a null Name, Vendor or Version throws into the outer
        /// catch, which keeps the exception on the row, and the row is added either way. An install
        /// date ManagementDateTimeConverter can't convert puts the exception message into the text
        /// instead.
        /// </summary>
        private void SetValue(string pname, ManagementObject pmo)
        {
            InfoItem ii = new InfoItem() { Name = pname, Value = "-", State = eInfoItemState.Info, Group = defaultGroup };
            try
            {
                ii.Field = pmo["Name"].ToString();
                ii.Value = pmo["Vendor"].ToString();
                string info = "Version: " + pmo["Version"].ToString() + Environment.NewLine;
                info += "Version: " + pmo["Version"].ToString() + Environment.NewLine;
                try
                {
                    DateTime idate = System.Management.ManagementDateTimeConverter.ToDateTime(pmo["InstallDate"].ToString());
                    info += "InstallDate: " + idate.ToShortDateString() + Environment.NewLine;
                }
                catch (Exception ex)
                {
                    info += "InstallDate: " + ex.Message + Environment.NewLine;
                }
                ii.Message = info;
            }
            catch (Exception ex)
            {
                ii.Error = ex.ToString();
            }
            vItemColl.Add(ii);
        }
        #endregion

        #region GatherByRegistry

        /// <summary>
        /// A failure on the native key adds one Error row; a failure on the 32-bit key is ignored,
        /// which covers systems without that key, where OpenSubKey returns null and GetSubKeyNames
        /// then throws.
        /// </summary>
        private void GetInstalledAppsReg()
        {
            try
            {
                defaultGroup = "Installled Applications";
                GetApplications(SubKeyMain);
            }
            catch (Exception ex)
            {
                InfoItem ii = new InfoItem() { Name = "exception_reg", Field = "Chyba", Value = "Nie je možné získať zoznam inštalovaného software z tohto počítača.", State = eInfoItemState.Error, Group = defaultGroup, Error = ex.ToString() };
                vItemColl.Add(ii);
            }
            try
            {
                defaultGroup = "32-bit Applications on 64-bit System";
                GetApplications(SubKey6432);
            }
            catch (Exception)
            {
            }
        }

        private void GetApplications(string subKey)
        {
            string tmp;
            using (RegistryKey localMachineKey = Registry.LocalMachine.OpenSubKey(subKey))
            {
                // The counter restarts on each call, so both passes produce Names product1,
                // product2 and so on; it is raised before an entry may be skipped, so a first
                // subkey without DisplayName makes the next row product2.
                int i = 0;
                foreach (string subKeyName in localMachineKey.GetSubKeyNames())
                {
                    i++;
                    using (RegistryKey tmpKey = localMachineKey.OpenSubKey(subKeyName))
                    {
                        string pname = "product" + i.ToString();
                        InfoItem ii = new InfoItem() { Name = pname, Value = "-", State = eInfoItemState.Info, Group = defaultGroup };
                        try
                        {
                            // DisplayName
                            try
                            {
                                // Entries with no, empty or non-string DisplayName are skipped
                                // entirely; continue bypasses the Add at the end.
                                ii.Field = (string)tmpKey.GetValue("DisplayName");
                                if (string.IsNullOrEmpty(ii.Field))
                                {
                                    continue;
                                }
                            }
                            catch
                            {
                                continue;
                            }

                            // IconMap
                            try
                            {
                                tmp = (string)tmpKey.GetValue("DisplayIcon");
                                // DisplayIcon often has the form "path,index", the path often in
                                // quotes; the index and the quotes are cut off so
                                // ExtractAssociatedIcon gets a plain file path. A comma at
                                // position 0 is left in place.
                                int lastComma = tmp.LastIndexOf(",");
                                // Example: "C:\Tools\app.exe",0 is cut at its last comma and loses
                                // its quotes, leaving C:\Tools\app.exe. A missing value or a file
                                // that can't be read throws, is caught, and no icon is added.
                                if (lastComma > 0)
                                {
                                    tmp = tmp.Substring(0, lastComma);
                                }
                                tmp = tmp.Trim('"');
                                if (!string.IsNullOrEmpty(tmp))
                                {
                                    // Icons go into the shared image list and the item stores the
                                    // new last index, so images must only be appended, never
                                    // removed or reordered, while items refer to them. The list
                                    // keeps its own copy of the icon.
                                    using (System.Drawing.Icon icon = System.Drawing.Icon.ExtractAssociatedIcon(tmp))
                                        Images.Images.Add(icon);
                                    ii.ImageIndex = Images.Images.Count - 1;
                                }
                            }
                            catch
                            {
                            }

                            // Publisher
                            try
                            {
                                // When Publisher is absent GetValue returns null, which replaces
                                // the "-" placeholder.
                                ii.Value = (string)tmpKey.GetValue("Publisher");

                            }
                            catch
                            {
                            }

                            // Message - Version, InstallDate
                            string info = Environment.NewLine;

                            // Version
                            try
                            {
                                // A missing DisplayVersion still adds the line, with nothing after
                                // the label.
                                string version = (string)tmpKey.GetValue("DisplayVersion");
                                info += "Version: " + version + Environment.NewLine;
                            }
                            catch
                            {
                            }

                            // InstallDate
                            try
                            {
                                // Expects eight digits in the order year, month, day (yyyyMMdd); a
                                // missing, short or invalid value throws and the date line is
                                // simply left out.
                                string date = (string)tmpKey.GetValue("InstallDate");
                                int year = int.Parse(date.Substring(0, 4));
                                int month = int.Parse(date.Substring(4, 2));
                                int day = int.Parse(date.Substring(6, 2));
                                DateTime idate = new DateTime(year, month, day);
                                info += "InstallDate: " + idate.ToShortDateString() + Environment.NewLine;
                            }
                            catch
                            {
                            }
                            ii.Message = info;
                        }
                        catch (Exception ex)
                        {
                            // Only errors outside the inner catches reach here; the row is still
                            // added with its Error set.
                            ii.Error = ex.ToString();
                        }
                        vItemColl.Add(ii);
                    }
                }
            }
        }

        #endregion GatherByRegistry





    }
}
