/*
 * Collects basic facts about the local machine (system, motherboard, processor and memory) from
 * WMI and the browser version from the registry, and shows them as rows. The constructor creates
 * every row with a "-" placeholder. Gather then fills the rows by Name, mostly through SetValue,
 * which reads one WMI property and keeps the error text on the row when that fails. GetStuff is a
 * separate helper that returns every property of every instance of a WMI class.
 */
using System;
using System.Collections.Generic;

namespace SupportTool.Modules
{
    using System;
    using System.Net.NetworkInformation;
    using System.Management;
    using System.Windows.Forms;
    using SupportTool;
    using Microsoft.Win32;
    using SupportTool.Modules.Computer;
    

    public class ModuleComputer : ModuleBasic
    {

        public ModuleComputer()
        {
            vName = "Computer";
            vDisplayName = "Computer";

            // Image order sets the indices used below: 0 computer, 1 browser, 2 processor, 3
            // memory, 4 motherboard.
            vImages.Images.Add(Computer.Properties.Resources.computer);
            vImages.Images.Add(Computer.Properties.Resources.iexplorer);
            vImages.Images.Add(Computer.Properties.Resources.cpu);
            vImages.Images.Add(Computer.Properties.Resources.SystemMemory);
            vImages.Images.Add(Computer.Properties.Resources.motherboard);

            // initializing listview items, so that old items will be cleaned after new retrieve
            vItemColl.Add(new InfoItem() { Name = "computerName", Field = "Computer Name", Value = "-", State = eInfoItemState.Unchecked });
            vItemColl.Add(new InfoItem() { Name = "computerType", Field = "Computer Type", Value = "-", State = eInfoItemState.Unchecked });
            vItemColl.Add(new InfoItem() { Name = "computerIE", Field = "Internet Explorer", Value = "-", State = eInfoItemState.Unchecked, ImageIndex = 1 });
            vItemColl.Add(new InfoItem() { Name = "computerRAM", Field = "System Memory", Value = "-", State = eInfoItemState.Unchecked, ImageIndex = 3 });

            vItemColl.Add(new InfoItem() { Name = "mbName", Field = "Motherboard Name", Value = "-", State = eInfoItemState.Unchecked, Group="Motherboard", ImageIndex = 4 });
            vItemColl.Add(new InfoItem() { Name = "mbManufacturer", Field = "Motherboard Manufacturer", Value = "-", State = eInfoItemState.Unchecked, Group = "Motherboard", ImageIndex = 4 });

            vItemColl.Add(new InfoItem() { Name = "cpuName", Field = "CPU Name", Value = "-", State = eInfoItemState.Unchecked, Group = "Processor", ImageIndex = 2 });
            vItemColl.Add(new InfoItem() { Name = "cpuManufacturer", Field = "CPU Manufacturer", Value = "-", State = eInfoItemState.Unchecked, Group = "Processor", ImageIndex = 2 });
            vItemColl.Add(new InfoItem() { Name = "cpuDesc", Field = "Description", Value = "-", State = eInfoItemState.Unchecked, Group = "Processor" });
            vItemColl.Add(new InfoItem() { Name = "cpuCores", Field = "Number Of Cores", Value = "-", State = eInfoItemState.Unchecked, Group = "Processor" });
            vItemColl.Add(new InfoItem() { Name = "cpuLProcessors", Field = "Number Of Logical Processors", Value = "-", State = eInfoItemState.Unchecked, Group = "Processor"});
            vItemColl.Add(new InfoItem() { Name = "cpuAddressWidth", Field = "Address Width", Value = "-", State = eInfoItemState.Unchecked, Group = "Processor"});

        }

        /// <summary>
        /// Writes the WMI property pnameMoAttr into the row pname. A missing property or null value
        /// throws on read; the exception text goes to the row's Error and the value falls back to
        /// "-", still with state Info, so a failure shows only through Error.
        /// </summary>
        private void SetValue(string pname, ManagementObject pmo, string pnameMoAttr)
        {
            string pval = "-";
            try
            {
                pval = pmo[pnameMoAttr].ToString();
            }
            catch (Exception ex)
            {
                InfoItem ii = vItemColl.FindItem(pname);
                if (ii != null)
                    ii.Error = ex.ToString();
            }
            vItemColl.SetValue(pname, pval, eInfoItemState.Info);
        }

        /// <summary>
        /// queryObject is placed straight after SELECT * FROM, so it must be a WMI class name.
        /// Properties of all instances are flattened into one list, so two processors give two runs
        /// of the same property names. Any exception ends the search and returns what was collected
        /// so far, possibly nothing.
        /// </summary>
        public List<System.Management.PropertyData> GetStuff(string queryObject)
        {
            List<System.Management.PropertyData> ret = new List<System.Management.PropertyData>();
            try
            {
                System.Management.ManagementObjectSearcher mos = new System.Management.ManagementObjectSearcher("SELECT * FROM " + queryObject);
                foreach (ManagementBaseObject mo in mos.Get())
                {
                    foreach (PropertyData pr in mo.Properties)
                    {
                        ret.Add(pr);
                    }
                }
            }
            catch { }
            return ret;
        }

        public override void Gather()
        {
            getInternetExplorerVersion();

            
            System.Management.ManagementObjectSearcher mosc = new System.Management.ManagementObjectSearcher("select * from win32_ComputerSystem");
            // Every matching instance writes to the same rows, so with several instances the last
            // one's values remain; the same holds for the board and processor loops below.
            foreach (ManagementObject moc in mosc.Get())
            {
                SetValue("computerName", moc, "Name");
                SetValue("computerManufacturer", moc, "Manufacturer");
                SetValue("computerModel", moc, "Model");
                SetValue("computerType", moc, "SystemType");
                SetValue("computerRAM", moc, "TotalPhysicalMemory");
                try
                {
                    // preformat computerRAM
                    ulong tpm = (ulong)moc["TotalPhysicalMemory"];
                    // SetValue has already stored the raw byte count; this overwrites it in whole
                    // megabytes, and if the value is not a ulong the raw count stays. Example:
                    // 8589934592 / 1024 / 1024 = 8192 MB; the division truncates any fraction.
                    tpm = tpm / 1024 / 1024;
                    vItemColl.SetValue("computerRAM", tpm.ToString() + " MB", eInfoItemState.Info);
                }
                catch { }
            }


            System.Management.ManagementObjectSearcher mosm = new System.Management.ManagementObjectSearcher("select * from win32_BaseBoard");
            foreach (ManagementObject moc in mosm.Get())
            {
                SetValue("mbName", moc, "Product");
                SetValue("mbManufacturer", moc, "Manufacturer");
            }

            System.Management.ManagementObjectSearcher mosCpu = new System.Management.ManagementObjectSearcher("select * from win32_Processor");
            foreach (ManagementObject moCpu in mosCpu.Get())
            {
                SetValue("cpuName", moCpu, "Name");
                SetValue("cpuManufacturer", moCpu, "Manufacturer");
                SetValue("cpuDesc", moCpu, "Description");
                SetValue("cpuCores", moCpu, "NumberOfCores");
                SetValue("cpuLProcessors", moCpu, "NumberOfLogicalProcessors");
                SetValue("cpuAddressWidth", moCpu, "AddressWidth");
            }

            RiseEventGatherFinished(null);
        }

        /// <summary>
        /// Does nothing when the row is missing. Reads the Version string under the browser's HKLM
        /// key, parses it and flags a major version below 8 as a Warning with a message;
        /// "9.11.19041.0" has major 9 and stays Info. A missing key, non-string value or
        /// unparseable version ends in the catch, which puts the exception message in Value and
        /// marks the row Error.
        /// </summary>
        private void getInternetExplorerVersion()
        {
            InfoItem rii = vItemColl.FindItem("computerIE");
            if (rii == null)
            {
                return;
            }

            try
            {
                // get the Internet Explorer version from registry
                using (RegistryKey tmpKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Internet Explorer\"))
                {
                    rii.Value = (string)tmpKey.GetValue("Version");
                    Version ver = new Version(rii.Value);
                    rii.State = eInfoItemState.Info;
                    if (ver.Major < 8)
                    {
                        rii.State = eInfoItemState.Warning;
                        rii.Message = "Mali by ste aktualizovať vašu kópiu aplikácie Internet Explorer.";
                    }
                }
            }
            catch (Exception ex)
            {
                rii.Value = ex.Message;
                rii.Error = ex.ToString();
                rii.State = eInfoItemState.Error;
            }
        }

 
    }

    /// <summary>
    /// Holds display text for one network adapter; the constructor fills every field with a
    /// placeholder so unread fields still show something readable.
    /// </summary>
    class NetworkAdapterInfo
    {
        public string Caption;
        public string IP;
        public string Subnet;
        public string Gateway;
        public string MAC;

        public NetworkAdapterInfo()
        {
            Caption = "Unidentified";
            IP = "?.?.?.?";
            Subnet = "?.?.?.?";
            MAC = "Unidentified";
            Gateway = "No gateway";
        }
    }
    
}
