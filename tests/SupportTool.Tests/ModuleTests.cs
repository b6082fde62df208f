/*
 * Unit tests that run each info module's Gather and check the rows it builds. WMI-backed modules
 * get their data from an XML file whose path goes in the SUPPORTTOOL_WMI_FILE environment
 * variable. The software test writes real uninstall registry keys instead. Each test points the
 * variable at its own file before calling Gather, since the variable is process-wide and later
 * tests replace it. Assertions then look rows up by name through FindItem or by Group or Field.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using SupportTool.Modules;
using Xunit;

namespace SupportTool.Tests
{
    public class ModuleTests
    {
        /// <summary>Points the WMI stand-in at a file that holds these instances.</summary>
        internal static void Wmi(string instances)
        {
            // A GUID in the file name gives every call a new file, so a file written by one test
            // is never read by another.
            string path = Path.Combine(Path.GetTempPath(), "wmi-" + Guid.NewGuid() + ".xml");
            // Turns single quotes into double quotes so instance XML can be written inside
            // verbatim strings, which means test values cannot contain an apostrophe.
            File.WriteAllText(path, "<wmi>" + instances.Replace('\'', '"') + "</wmi>");
            Environment.SetEnvironmentVariable("SUPPORTTOOL_WMI_FILE", path);
        }

        /// <summary>
        /// Builds a WMI datetime string: local-style digits, six fractional digits, then a signed
        /// offset in minutes, here +000 because the input is UTC.
        /// </summary>
        private static string Dmtf(DateTime utc)
        {
            return utc.ToString("yyyyMMddHHmmss.ffffff") + "+000";
        }

        [Fact]
        public void ComputerRowsComeFromWmi()
        {
            // The processor instance carries no core-count-free rows; TotalPhysicalMemory
            // 8589934592 bytes divided by 1048576 gives the expected 8192 MB.
            Wmi(@"<instance class='Win32_ComputerSystem'><property name='Name'>PC1</property><property name='Manufacturer'>M</property>
                <property name='TotalPhysicalMemory' type='uint64'>8589934592</property></instance>
                <instance class='Win32_Processor'><property name='Name'>CPU</property><property name='Manufacturer'>V</property><property name='Description'>D</property>
                <property name='NumberOfCores' type='uint32'>4</property><property name='NumberOfLogicalProcessors' type='uint32'>8</property><property name='AddressWidth' type='uint16'>64</property></instance>");
            ModuleComputer module = new ModuleComputer();

            module.Gather();

            Assert.Equal("PC1", module.Items.FindItem("computerName").Value);
            Assert.Equal("8192 MB", module.Items.FindItem("computerRAM").Value);
            Assert.Equal("4", module.Items.FindItem("cpuCores").Value);
            // No instance in the file supplies this row's data, so the test expects "-" with Info
            // state and error text naming ManagementException rather than a failed Gather.
            InfoItem type = module.Items.FindItem("computerType");
            Assert.Equal("-", type.Value);
            Assert.Equal(eInfoItemState.Info, type.State);
            Assert.Contains("System.Management.ManagementException", type.Error);
            // Nothing in the file feeds this row, so it is expected to keep its initial Unchecked
            // state.
            Assert.Equal(eInfoItemState.Unchecked, module.Items.FindItem("mbName").State);
        }

        [Fact]
        public void OperatingSystemRowsConvertLanguageAndDates()
        {
            // Booting 51 hours and 1 minute ago should render as 2 days, 3 hours, 1 min;
            // StartsWith allows for seconds added while the test runs.
            DateTime boot = DateTime.UtcNow.AddHours(-51).AddMinutes(-1);
            // The first instance is not primary and the second uses a lower-case class name, so
            // osName being "Windows 7" shows that only the primary instance is used and that class
            // matching ignores case.
            Wmi(@"<instance class='Win32_OperatingSystem'><property name='Primary' type='boolean'>false</property><property name='Caption'>Other</property></instance>
                <instance class='win32_operatingsystem'><property name='Primary' type='boolean'>true</property><property name='Caption'>Windows 7</property>
                <property name='OSLanguage' type='uint32'>1051</property><property name='InstallDate' type='datetime'>20110315233000.000000+060</property>
                <property name='LastBootUpTime' type='datetime'>" + Dmtf(boot) + @"</property><property name='CSDVersion' /></instance>
                <instance class='Win32_ComputerSystem'><property name='Name'>PC1</property></instance>");
            ModuleOS module = new ModuleOS();

            module.Gather();

            Assert.Equal("Windows 7", module.Items.FindItem("osName").Value);
            Assert.Equal("Slovak", module.Items.FindItem("osLang").Value);
            // The install time 23:30 carries a +060 minute offset, so it is 22:30 UTC before
            // conversion to local time.
            Assert.Equal(new DateTime(2011, 3, 15, 22, 30, 0, DateTimeKind.Utc).ToLocalTime().ToShortDateString(), module.Items.FindItem("osInstallDate").Value);
            Assert.StartsWith("2 days, 3 hours, 1 min", module.Items.FindItem("osUpTime").Value);
            Assert.Equal("PC1", module.Items.FindItem("osComputerName").Value);
            // An empty CSDVersion property is expected to show as "-".
            Assert.Equal("-", module.Items.FindItem("osSPV").Value);
        }

        [Fact]
        public void NetworkListsEachEnabledAdapterAsAGroup()
        {
            // The adapter with IPEnabled false must produce no group, and the WLAN adapter has
            // empty address and subnet arrays.
            Wmi(@"<instance class='Win32_NetworkAdapterConfiguration'><property name='IPEnabled' type='boolean'>true</property><property name='Description'>LAN</property>
                <property name='MACAddress'>00:11</property><property name='IPAddress' type='string[]'><item>10.0.0.5</item><item>fe80::1</item></property>
                <property name='IPSubnet' type='string[]'><item>255.255.255.0</item><item>64</item></property><property name='DefaultIPGateway' type='string[]' /></instance>
                <instance class='Win32_NetworkAdapterConfiguration'><property name='IPEnabled' type='boolean'>false</property><property name='Description'>Off</property></instance>
                <instance class='Win32_NetworkAdapterConfiguration'><property name='IPEnabled' type='boolean'>true</property><property name='Description'>WLAN</property>
                <property name='MACAddress'>00:22</property><property name='IPAddress' type='string[]' /><property name='IPSubnet' type='string[]' /><property name='DefaultIPGateway' type='string[]'><item>10.0.0.1</item></property></instance>");
            ModuleNet module = new ModuleNet();

            module.Gather();

            InfoItem[] lan = module.Items.Where(i => i.Group == "LAN").ToArray();
            // Addresses are expected joined with a trailing space, subnets joined with "/", and an
            // empty gateway array shown as "No gateway".
            Assert.Equal(new[] { "10.0.0.5 fe80::1 ", "00:11", "255.255.255.0/64", "No gateway" }, lan.Select(i => i.Value));
            // Empty address and subnet arrays are expected as "?.?.?.?", while a gateway list
            // keeps the same trailing space as addresses.
            Assert.Equal(new[] { "?.?.?.?", "00:22", "?.?.?.?", "10.0.0.1 " }, module.Items.Where(i => i.Group == "WLAN").Select(i => i.Value));
            Assert.DoesNotContain(module.Items, i => i.Group == "Off");
            // Proxy rows come to three whether or not any adapter is listed.
            Assert.Equal(3, module.Items.Count(i => i.Group == "Proxy settings"));
        }

        [Fact]
        public void FailedSectionBecomesAnErrorItemAndTheRestGoesOn()
        {
            // Pointing at a file that does not exist makes the network section fail.
            Environment.SetEnvironmentVariable("SUPPORTTOOL_WMI_FILE", Path.Combine(Path.GetTempPath(), "missing-wmi.xml"));
            ModuleNet module = new ModuleNet();

            module.Gather();

            // Single proves the whole failed section collapses into one error item carrying the
            // exception text, and the proxy check below shows the later section still ran.
            InfoItem error = module.Items.Single(i => i.Group == "Network settings");
            Assert.Equal(eInfoItemState.Error, error.State);
            Assert.Contains("FileNotFoundException", error.Error);
            Assert.Equal(3, module.Items.Count(i => i.Group == "Proxy settings"));
        }

        [Fact]
        public void ItemCollectionFindsSetsAndSortsByField()
        {
            InfoItemCollection items = new InfoItemCollection();
            items.Add(new InfoItem { Name = "b", Field = "Zeta" });
            items.Add(new InfoItem { Name = "a", Field = "Alpha" });

            // Setting a name that is not in the collection adds nothing, so FindItem returns null
            // for it.
            items.SetValue("missing", "x", eInfoItemState.Ok);
            items.SetValue("b", "1", eInfoItemState.Ok);
            // Sort orders by Field, not by Name, which is why Alpha comes before Zeta though its
            // Name "a" was added second.
            items.Sort();

            Assert.Null(items.FindItem("missing"));
            Assert.Equal(new[] { "Alpha", "Zeta" }, items.Select(i => i.Field));
            Assert.Equal(eInfoItemState.Ok, items.FindItem("b").State);
            Assert.Equal("1", items.FindItem("b").Value);
        }

        [Fact]
        public void SoftwareRowsComeFromUninstallKeys()
        {
            const string uninstall = @"Software\Microsoft\Windows\CurrentVersion\Uninstall\";
            string[] names = { "SupportToolTestB", "SupportToolTestA", "SupportToolTestHidden" };
            // Writing under HKEY_LOCAL_MACHINE needs administrative rights, so the test must run
            // elevated.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(uninstall + names[0]))
            {
                key.SetValue("DisplayName", "Zeta Viewer");
                key.SetValue("Publisher", "Zeta Soft");
                key.SetValue("DisplayVersion", "2.1");
                key.SetValue("InstallDate", "20130415");
            }
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(uninstall + names[1]))
                key.SetValue("DisplayName", "Alpha Editor");
            // A key with no DisplayName is expected to be skipped, checked by the "No name"
            // assertion.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(uninstall + names[2]))
                key.SetValue("Publisher", "No name");
            try
            {
                ModuleSoft module = new ModuleSoft();

                module.Gather();

                InfoItem[] mine = module.Items.Where(i => i.Field == "Zeta Viewer" || i.Field == "Alpha Editor").ToArray();
                Assert.Equal(new[] { "Alpha Editor", "Zeta Viewer" }, mine.Select(i => i.Field));
                Assert.Equal("Zeta Soft", mine[1].Value);
                Assert.Contains("Version: 2.1", mine[1].Message);
                // The registry InstallDate "20130415" is read as year, month, day and shown as a
                // short date.
                Assert.Contains("InstallDate: " + new DateTime(2013, 4, 15).ToShortDateString(), mine[1].Message);
                Assert.DoesNotContain(module.Items, i => i.Value == "No name");
                // With installed software present, the row named defaultEmpty is expected not to
                // be added.
                Assert.Null(module.Items.FindItem("defaultEmpty"));
            }
            finally
            {
                // Deleting in finally removes the test keys even when an assertion fails, so later
                // runs start clean.
                foreach (string name in names)
                    Registry.LocalMachine.DeleteSubKeyTree(uninstall + name);
            }
        }

        [Fact]
        public void CommonNameIsCutFromTheSubject()
        {
            // The value runs from "CN=" up to the next comma.
            Assert.Equal("Jan Novak", ModuleCertificates.parseCnFromSubject("CN=Jan Novak, O=Firma, C=SK"));
            // The CN prefix is matched without regard to case and may appear anywhere in the
            // subject.
            Assert.Equal("Firma", ModuleCertificates.parseCnFromSubject("C=SK, O=X, cn=Firma"));
            // Without a CN part the trimmed subject is returned.
            Assert.Equal("O=X", ModuleCertificates.parseCnFromSubject(" O=X "));
            // An empty CN value is expected to return the text after "CN=", comma included.
            Assert.Equal(", O=X", ModuleCertificates.parseCnFromSubject("CN=, O=X"));
        }
    }
}
