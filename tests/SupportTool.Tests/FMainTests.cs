/*
 * UI tests for the main form FMain and the simple form FBasic, driven through private members by
 * reflection. Call invokes a method by name, Field reads a private field, Select picks a module in
 * the tree and WaitFor pumps the message loop until a condition holds. The tests cover a full
 * gather started from FBasic, the single finish event when modules complete at the same time,
 * saving and loading the XML report, mailing a report to the outbox directory, and repairing
 * missing certificates. Environment variables and the current user's certificate stores are
 * changed along the way.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;
using SupportTool.Modules;
using Xunit;

namespace SupportTool.Tests
{
    public class FMainTests
    {
        private static object Call(object target, string method, params object[] args)
        {
            // Looks the method up by name alone among public and non-public instance methods.
            // Exceptions thrown by the method arrive wrapped in TargetInvocationException.
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        private static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        private static void Select(FMain main, string module)
        {
            TreeView tree = Field<TreeView>(main, "tvCat");
            // The node is looked up by its key, such as "Computer", and becomes the selected node.
            tree.SelectedNode = tree.Nodes[module];
        }

        private static void WaitFor(Func<bool> done)
        {
            Stopwatch sw = Stopwatch.StartNew();
            // DoEvents runs pending window messages on the test thread while waiting, so the
            // form's handlers can work. After 60 seconds the loop gives up and the final assert
            // fails.
            while (!done() && sw.Elapsed < TimeSpan.FromSeconds(60))
                Application.DoEvents();
            Assert.True(done());
        }

        [Fact]
        public void BasicFormGathersAllAndShowsTheSelectedModule()
        {
            // WMI instances in the stub's XML format: a computer system named PC1, and an
            // operating system whose OSLanguage 9 is expected to show as "English".
            ModuleTests.Wmi(@"<instance class='Win32_ComputerSystem'><property name='Name'>PC1</property><property name='Manufacturer'>M</property><property name='Model'>X</property></instance>
                <instance class='Win32_OperatingSystem'><property name='Primary' type='boolean'>true</property><property name='OSLanguage' type='uint32'>9</property></instance>");
            using (FMain main = new FMain())
            using (FBasic basic = new FBasic(main))
            {
                bool finished = false;
                main.EventGatherAllFinished += delegate { finished = true; };
                Button gather = Field<Button>(basic, "btnGather");

                // Calling the click handler disables the button at once. WaitFor then waits for
                // both the finish event and the button being enabled again.
                Call(basic, "btnGather_Click", gather, EventArgs.Empty);
                Assert.False(gather.Enabled);
                WaitFor(() => finished && gather.Enabled);

                Assert.Equal(100, Field<ToolStripProgressBar>(main, "tspbGather").Value);
                Assert.Equal("PC1", main.Modules[0].Items.FindItem("computerName").Value);
                Assert.Equal("English", main.Modules[1].Items.FindItem("osLang").Value);
                // The first four items of module 5 must have been checked, whatever their result.
                Assert.All(main.Modules[5].Items.Take(4), i => Assert.NotEqual(eInfoItemState.Unchecked, i.State));

                Call(basic, "btnAdvanced_Click", null, EventArgs.Empty);
                Assert.True(main.Visible);
                Assert.False(basic.Visible);
                Select(main, "Computer");
                ListView list = Field<ListView>(main, "lvInfo");
                Assert.Equal(main.Modules[0].Items.Count, list.Items.Count);
                Assert.Equal(new[] { "Computer", "Motherboard", "Processor" }, list.Groups.Cast<ListViewGroup>().Select(g => g.Header));

                list.Items[0].Selected = true;
                // Selecting the first row writes that item's details into the message box; the
                // label and the value PC1 must appear there.
                Assert.Contains("Hodnota: PC1", Field<RichTextBox>(main, "rtbMessage").Text);
            }
        }

        [Fact]
        public void ModulesFinishingTogetherEndTheGatherOnce()
        {
            using (FMain main = new FMain())
            {
                int finished = 0;
                main.EventGatherAllFinished += delegate { Interlocked.Increment(ref finished); };
                for (int round = 1; round <= 100; round++)
                {
                    // progressCount is reset each round so every round counts its modules from
                    // zero. The barrier releases all threads together so the finish calls overlap,
                    // and the finish event must fire exactly once per round.
                    typeof(FMain).GetField("progressCount", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(main, 0);
                    Barrier together = new Barrier(main.Modules.Count);
                    Thread[] modules = main.Modules.Select(m => new Thread(() => { together.SignalAndWait(); main.ModuleGatherFinished(m, EventArgs.Empty); })).ToArray();
                    Array.ForEach(modules, t => t.Start());
                    Array.ForEach(modules, t => t.Join());

                    Assert.Equal(round, finished);
                }
            }
        }

        [Fact]
        public void SavedReportLoadsBack()
        {
            using (FMain main = new FMain())
            {
                InfoItemCollection computer = main.Modules[0].Items;
                computer.SetValue("computerName", "Saved PC", eInfoItemState.Warning);
                string report = (string)Call(main, "GetInfoXml");

                // Modules[0] is emptied to show that loading restores every item. Renaming the
                // osinfo block to an unknown module makes the loader skip it, so the value set
                // after saving, "Kept", must survive.
                main.Modules[0].Items = new InfoItemCollection();
                main.Modules[1].Items.SetValue("osName", "Kept", eInfoItemState.Info);
                Call(main, "LoadFromXml", report.Replace("<Module Name=\"osinfo\">", "<Module Name=\"unknown\">"));

                InfoItem loaded = main.Modules[0].Items.FindItem("computerName");
                Assert.Equal("Saved PC", loaded.Value);
                Assert.Equal(eInfoItemState.Warning, loaded.State);
                Assert.Equal(computer.Count, main.Modules[0].Items.Count);
                Assert.Equal("Kept", main.Modules[1].Items.FindItem("osName").Value);
            }
        }

        [Fact]
        public void ReportIsMailedWithItsAttachment()
        {
            // A fresh outbox directory per run is passed through SUPPORTTOOL_OUTBOX. The single
            // message directory under it must hold message.txt and one report_*.xml file.
            string outbox = Path.Combine(Path.GetTempPath(), "outbox-" + Guid.NewGuid());
            Environment.SetEnvironmentVariable("SUPPORTTOOL_OUTBOX", outbox);
            using (FMain main = new FMain())
            {
                main.Modules[0].Items.SetValue("computerName", "Mailed PC", eInfoItemState.Info);

                main.SendCurrentReport();

                string message = Directory.GetDirectories(outbox).Single();
                string text = File.ReadAllText(Path.Combine(message, "message.txt"));
                Assert.Contains("To: podpora@vendor.example <SMTP:podpora@vendor.example>", text);
                Assert.Contains("Subject: " + SupportTool.Properties.Resources.emailsubject, text);
                string report = Directory.GetFiles(message, "report_*.xml").Single();
                Assert.Contains("Mailed PC", File.ReadAllText(report));
                // The report attachment must not be left behind under the same name in the temp
                // directory.
                Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), Path.GetFileName(report))));
            }
        }

        [Fact]
        public void RepairAllInstallsTheMissingCertificates()
        {
            string[] ids = { "certNBU", "certValrotraCA", "certValrotraACA", "certValrotraACA2" };
            byte[][] certs = { Modules.Certificates.Properties.Resources.kcanbusr3_der, Modules.Certificates.Properties.Resources.disigca,
                Modules.Certificates.Properties.Resources.aca_valrotra, Modules.Certificates.Properties.Resources.aca2_valrotra };
            // The three arrays are parallel: id i, certificate i and store i describe the same
            // certificate.
            StoreName[] stores = { StoreName.Root, StoreName.Root, StoreName.CertificateAuthority, StoreName.CertificateAuthority };
            Action<bool, int> install = (add, count) =>
            {
                for (int i = 0; i < count; i++)
                {
                    X509Store store = new X509Store(stores[i], StoreLocation.CurrentUser);
                    store.Open(OpenFlags.ReadWrite);
                    if (add) store.Add(new X509Certificate2(certs[i])); else store.Remove(new X509Certificate2(certs[i]));
                    store.Close();
                }
            };
            install(false, certs.Length);
            // Every certificate is removed, then only the first is installed, so the gather must
            // report the first as Ok and the other three as Repair.
            install(true, 1);
            try
            {
                using (FMain main = new FMain())
                {
                    Select(main, "CertificateInfo");
                    iInfoModule module = main.SelectedModule;
                    module.Gather();
                    Assert.Equal(new[] { eInfoItemState.Ok, eInfoItemState.Repair, eInfoItemState.Repair, eInfoItemState.Repair }, ids.Select(id => module.Items.FindItem(id).State).ToArray());

                    // Repair all must install the missing three and refresh the list, which then
                    // shows every item of the module.
                    Call(main, "tsmiRepairAll_Click", null, EventArgs.Empty);

                    Assert.All(ids, id => Assert.Equal(eInfoItemState.Ok, module.Items.FindItem(id).State));
                    Assert.Equal(module.Items.Count, Field<ListView>(main, "lvInfo").Items.Count);
                }
            }
            finally
            {
                // Removes all four certificates again, including the ones the repair installed.
                install(false, certs.Length);
            }
        }
    }
}
