/*
 * Runs the main window: it gathers diagnostic information from a fixed list of modules, shows the
 * items of the module picked in the tree in a grouped list, and saves, loads or mails the gathered
 * data as an XML report. The tree nodes carry their module in Tag, so selection, repair and
 * refresh all act on the module behind the selected node. A full gather queues every module's
 * Gather on the thread pool; each module's finished event bumps a shared counter, which drives the
 * progress bar and, on the last module, refreshes the view on the UI thread. Showing the progress
 * bar disables mailing the report until it is hidden again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Security.Cryptography.Pkcs;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Valrotra.Common.Net;
using Valrotra.Common.Xml;
using SupportTool.Modules;
using SupportTool.Properties;

namespace SupportTool {

    public partial class FMain : Form {

        /// <summary>
        /// Mask and message code sent through OAKListView.SendMessage in ChangeView, so a state
        /// icon can be put into a subitem column, which ListViewItem alone cannot do.
        /// </summary>
        private const uint LvifImage = 2;
        private const int LvmSetItem = 4102;

        /// <summary>
        /// The order of this list sets the order of the tree nodes and of the modules in a saved
        /// report, and its count is the total the gather progress is measured against.
        /// </summary>
        private List<iInfoModule> vModules;
        /// <summary>
        /// Both flags are written only by CheckRepairPossibilities and read right after by
        /// cmsInfo_Opening to enable the two repair menu items.
        /// </summary>
        private bool repairEnabledSelected = false;
        private bool repairEnabledAny = false;

        /// <summary>
        /// Inicializácia objektu typu FMain (konštruktor)
        /// </summary>
        public FMain()
        {
            // Must run before fillModuleList, which replaces the designer's tree nodes and uses
            // tspbGather.
            InitializeComponent();

            // Inicializujeme zoznam modulov
            vModules = new List<iInfoModule>();
            vModules.Add(new ModuleComputer());
            vModules.Add(new ModuleOS());
            vModules.Add(new ModuleNet());
            vModules.Add(new ModuleConnections());
            vModules.Add(new ModuleSoft());
            vModules.Add(new ModuleCertificates());

            // Also subscribes ModuleGatherFinished to every module, so the events wired below fire
            // once per gather.
            fillModuleList();

            //event
            EventGatherAllStarted += new EventHandler(GatherAllStart);
            EventGatherAllProgressChanged += GatherAllProgressed;
            EventGatherAllFinished += new EventHandler(GatherAllFinished);
        }

        public List<iInfoModule> Modules
        {
            get { return vModules; }
        }

        /// <summary>
        /// Guard for ListView_SizeChanged: a call that arrives while it is set clears it and
        /// returns without resizing.
        /// </summary>
        private bool Resizing = false;

        /// <summary>
        /// Reading Handle forces the window handle to exist, which InvokeRequired and Invoke in the
        /// gather handlers depend on when modules finish before the form has been shown.
        /// </summary>
        public void CheckHandle() {
            IntPtr tmp = this.Handle;
        }

        /// <summary>
        /// Module carried in the Tag of the selected tree node, or null when nothing is selected or
        /// the tag is not a module.
        /// </summary>
        public iInfoModule SelectedModule
        {
            get
            {
                if (tvCat != null && tvCat.SelectedNode != null)
                {
                    return tvCat.SelectedNode.Tag as iInfoModule;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Naplní zoznam dostupnými modulmi.
        /// </summary>
        private void fillModuleList()
        {
            // Vyčistíme zoznam modulov
            tvCat.Nodes.Clear();

            // Inizializujeme odložiště pre ikony
            tvCat.ImageList = new ImageList();

            // Každý modul vytvorí svoj node.
            foreach (iInfoModule module in vModules)
            {
                // Node Name is the module's Name, DisplayName is its text, and Tag holds the
                // module itself for SelectedModule.
                TreeNode mNode = new TreeNode(module.DisplayName);
                mNode.Name = module.Name;
                mNode.Tag = module;
                // Only the module's first image goes into the tree list; its index is the list
                // count minus one, so with two earlier modules having icons the third one gets
                // index 2.
                if (module.Images.Images.Count > 0)
                {
                    tvCat.ImageList.Images.Add(module.Images.Images[0]);
                    mNode.ImageIndex = tvCat.ImageList.Images.Count - 1;
                    mNode.SelectedImageIndex = tvCat.ImageList.Images.Count - 1;
                }
                tvCat.Nodes.Add(mNode);

                module.EventGatherFinished += new EventHandler(ModuleGatherFinished);
            }

            // Together with tvCat_BeforeCollapse this keeps every node expanded for the life of
            // the form.
            tvCat.ExpandAll();
            tspbGather.Visible = false;
        }

        /// <summary>
        /// Prepočíta šírky stĺpcov ListView pre vyplnenie plochy
        /// </summary>
        private void ListView_SizeChanged(object sender, EventArgs e)
        {
            if (Resizing)
            {
                Resizing = false;
                return;
            }
            Resizing = true;
            // Column widths share the client width minus 25 in proportion to the number stored in
            // each column's Tag. With tags 40, 40 and 10 (sum 90) and a client width of 386, the
            // usable 361 gives 160, 160 and 40 after truncation.
            ListView tList = sender as ListView;
            if (tList != null)
            {
                float width = 0;
                for (int i = 0; i < tList.Columns.Count; i++)
                {
                    width += Convert.ToInt32(tList.Columns[i].Tag);
                }

                for (int i = 0; i < tList.Columns.Count; i++)
                {
                    float scaleD = Convert.ToInt32(tList.Columns[i].Tag) / width;
                    tList.Columns[i].Width = (int)(scaleD * (tList.ClientRectangle.Width - 25));
                }
            }
            Resizing = false;
        }

        /// <summary>
        /// Zabráni zabaleniu Root node
        /// </summary>
        private void tvCat_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            // Every collapse is cancelled, not only the root's.
            e.Cancel = true;
        }

        /// <summary>
        /// Zmení zobrazovacie informácie podľa vybraného modulu (dal. tab, ListView, Message)
        /// </summary>
        private void tvCat_AfterSelect(object sender, TreeViewEventArgs e)
        {
            ChangeView(SelectedModule);
        }

        private void tsmiGather_Click(object sender, EventArgs e)
        {
            GatherAll();
        }

        /// <summary>
        /// Raises the start event first, which shows the progress bar and through
        /// tspbGather_VisibleChanged disables mailing the report.
        /// </summary>
        public void GatherAll()
        {
            if (EventGatherAllStarted != null) EventGatherAllStarted(this, null);
            rtbMessage.Clear();

            // The counter must be reset before any module is queued, because ModuleGatherFinished
            // may run as soon as the first work item starts.
            progressCount = 0;
            foreach (iInfoModule m in vModules)
            {
                try
                {
                    // Returns at once; results arrive later through each module's
                    // EventGatherFinished and ModuleGatherFinished.
                    ThreadPool.QueueUserWorkItem(GatherModule, m);
                }
                catch (Exception ex) {
                    rtbMessage.AppendText("Chyba: " + ex.Message + Environment.NewLine);
                }
            }
        }

        private void GatherModule(object pmodule)
        {
            ((iInfoModule)pmodule).Gather();
        }

        private int progressCount;
        public void ModuleGatherFinished(object sender, EventArgs e) {

            try {

                // Modules finish on pool threads at the same time, so the count is taken atomically
                // and each finish works with its own value.
                int count = Interlocked.Increment(ref progressCount);
                // Percentage is the rounded share of finished modules: with six modules, the first
                // finish reports round(16.67) = 17 and the sixth reports 100 and raises the
                // finished event.
                OnGatherAllProgressChanged(new ProgressChangedEventArgs((int)Math.Round(((double)count / vModules.Count) * 100), null));
                System.Console.WriteLine("Update bar = " + count);
                if (count == vModules.Count) {
                    OnGatherAllFinished(null);
                }
            }
            catch (Exception ex) {
                System.Console.WriteLine(ex.ToString());
            }
        }

        public event EventHandler EventGatherAllStarted;

        public event EventHandler EventGatherAllFinished;
        protected virtual void OnGatherAllFinished(EventArgs e) {
            if (EventGatherAllFinished != null)
                EventGatherAllFinished(this, e);
        }

        public event ProgressChangedEventHandler EventGatherAllProgressChanged;
        protected virtual void OnGatherAllProgressChanged(ProgressChangedEventArgs e) {
            if (EventGatherAllProgressChanged != null)
                EventGatherAllProgressChanged(this, e);
        }

        /// <summary>
        /// Runs on the UI thread only; it is reached directly or through Invoke from
        /// GatherAllProgressed.
        /// </summary>
        void UpdateBar(Object o) {
            tspbGather.Value = (int)o;
        }

        public delegate void ProgDelegate(object o);

        void GatherAllProgressed(object sender, System.ComponentModel.ProgressChangedEventArgs e) {

            // Progress is raised on pool threads, so the bar update is marshalled to the UI thread
            // with a blocking Invoke.
            if (this.InvokeRequired) {
                this.Invoke(new ProgDelegate(UpdateBar), e.ProgressPercentage);
            }
            else {
                UpdateBar(e.ProgressPercentage);
            }
        }

        /// <summary>
        /// Redraws the selected module with its new items, then hides the bar, which re-enables
        /// mailing the report.
        /// </summary>
        void FinishedGather(Object o) {
            ChangeView(SelectedModule);
            tspbGather.Visible = false;
        }

        void GatherAllFinished(object sender, EventArgs e) {
            if (this.InvokeRequired) {
                this.Invoke(new ProgDelegate(FinishedGather), 0);
            }
            else {
                FinishedGather(null);
            }
        }

        void GatherAllStart(object sender, EventArgs e) {
            tspbGather.Visible = true;
        }

        /// <summary>
        /// Groups are matched by exact header text, so two items whose group names differ only in
        /// case land in separate groups.
        /// </summary>
        private ListViewGroup FindGroupByHeader(string pheader)
        {
            foreach(ListViewGroup g in lvInfo.Groups)
            {
                if (g.Header.Equals(pheader))
                    return g;
            }
            return null;
        }

        /// <summary>
        /// Aktualizuje obsah ListView podľa vybraného modulu
        /// </summary>
        /// <param name="pinfomodule"></param>
        public void ChangeView(iInfoModule pinfomodule)
        {
            if (pinfomodule == null)
                return;

            // Items, image list and groups are rebuilt from scratch for every call, so nothing
            // from a previously shown module remains.
            lvInfo.Items.Clear();
            lvInfo.SmallImageList = new ImageList();
            // Module images come first and the shared imageListBase icons follow, so a state
            // icon's index in this list is the module image count plus its index in imageListBase.
            foreach (System.Drawing.Image img in pinfomodule.Images.Images) {
                lvInfo.SmallImageList.Images.Add(img);
            }
            foreach (System.Drawing.Image img in imageListBase.Images) {
                lvInfo.SmallImageList.Images.Add(img);
            }

            tsslModule.Text = pinfomodule.DisplayName;

            lvInfo.Groups.Clear();

            int i = 0;
            foreach (InfoItem item in pinfomodule.Items)
            {
                // Items with no Group fall into a group named after the module.
                string groupName = pinfomodule.DisplayName;
                if (item.Group != null)
                    groupName = item.Group;
                ListViewGroup lvg = FindGroupByHeader(groupName);

                if(lvg == null)
                {
                    lvg = new ListViewGroup(groupName);
                    lvInfo.Groups.Add(lvg);
                }

                ListViewItem lvitem = new ListViewItem();
                lvitem.Name = item.Name;
                lvitem.Text = item.Field;
                // An index past the module's own images would point into the shared state icons,
                // so it falls back to the module's first image.
                if (item.ImageIndex < pinfomodule.Images.Images.Count) {
                    lvitem.ImageIndex = item.ImageIndex;
                } else {
                    lvitem.ImageIndex = 0;
                }
                lvitem.Group = lvg;
                lvitem.ToolTipText = item.Message;
                ListViewItem.ListViewSubItem sub = new ListViewItem.ListViewSubItem();
                sub.Name = item.Name;
                sub.Text = item.Value;
                lvitem.SubItems.Add(sub);
                lvitem.Tag = item;
                lvInfo.Items.Add(lvitem);

                // setting the image to the last column in LvInfo
                OAKListView.LV_ITEM lviPar;
                lviPar = new OAKListView.LV_ITEM();
                // i counts items in the order they were added after the clear, matching their
                // index in lvInfo.Items; subitem 2 is the Stav column.
                lviPar.iItem = i;
                lviPar.iSubItem = 2;
                lviPar.pszText = "";
                lviPar.mask = LvifImage; //Image mask
                // For a module with 2 images and state Ok, index 2 gives iImage 2 + 2 = 4. A state
                // with no icon (-1) leaves the column without an image.
                int imageIndex = GetImageIndexFromState(item.State);
                if (imageIndex >= 0) {
                    lviPar.iImage = pinfomodule.Images.Images.Count + imageIndex;
                    OAKListView.SendMessage(lvInfo.Handle, LvmSetItem, 0, ref lviPar);
                }
                i++;
            }
        }

        /// <summary>
        /// Returned indices follow the key order of imageListBase set in the designer (delete,
        /// warning, accept, info, process, help).
        /// </summary>
        public int GetImageIndexFromState(eInfoItemState eistate) {
            switch (eistate) {
                case eInfoItemState.Unchecked: return 5;
                case eInfoItemState.Info: return 3;
                case eInfoItemState.Ok: return 2;
                case eInfoItemState.Error: return 0;
                case eInfoItemState.Repair: return 4;
                case eInfoItemState.Warning: return 1;
                default: return -1;
            }
        }

        private void tsmiExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Vypíše podrobnosti o vybranej položke
        /// </summary>
        private void lvInfo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one item is selected and index 0 is it.
            if (lvInfo.SelectedItems.Count == 0)
                return;
            InfoItem ii = (InfoItem)lvInfo.SelectedItems[0].Tag;
            if (ii == null)
                return;

            rtbMessage.Clear();
            rtbMessage.AppendText("Pole: ");
            // The bold font applies to the text appended after it, so only the field name is shown
            // in bold; the font is set back before the rest.
            System.Drawing.Font regular = rtbMessage.SelectionFont;
            rtbMessage.SelectionFont = new System.Drawing.Font(regular, regular.Style | System.Drawing.FontStyle.Bold);
            rtbMessage.AppendText(ii.Field + Environment.NewLine);
            rtbMessage.SelectionFont = regular;

            rtbMessage.AppendText("Hodnota: " + ii.Value + Environment.NewLine);

            if (!String.IsNullOrEmpty(ii.Message))
                rtbMessage.AppendText("Ďalšie informácie: " + ii.Message + Environment.NewLine);
            if (ii.State == eInfoItemState.Error)
                rtbMessage.AppendText("Chyba: " + Environment.NewLine + ii.Error);
        }

        /// <summary>
        /// Expects a root whose children each have a Name attribute and, as inner text, a
        /// serialized InfoItemCollection, as built by GetInfoXml. A child without Name throws, and
        /// the exception reaches the caller's catch.
        /// </summary>
        private void LoadFromXml(string pxml)
        {
            XmlDocument xdoc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by a loaded report are not
            // fetched.
            xdoc.XmlResolver = null;
            xdoc.LoadXml(pxml);
            foreach (XmlNode xnode in xdoc.DocumentElement.ChildNodes)
            {
                string modName = xnode.Attributes["Name"].Value;
                InfoItemCollection ic = cSerializer.DeserializeObject<InfoItemCollection>(xnode.InnerText);
                // Module names match case-insensitively; entries for unknown names are skipped and
                // modules absent from the file keep their current items.
                iInfoModule module = vModules.Find((iInfoModule im) => { return im.Name.Equals(modName, StringComparison.InvariantCultureIgnoreCase); });
                if (module != null)
                {
                    module.Items = ic;
                }
            }
            ChangeView(this.SelectedModule);
        }

        /// <summary>
        /// Each module's items are serialized to a string and stored as element text, so the XML
        /// escapes them and LoadFromXml reads them back with InnerText.
        /// </summary>
        private string GetInfoXml()
        {
            XmlDocument xdoc = new XmlDocument();
            XmlDeclaration xdeclare = xdoc.CreateXmlDeclaration("1.0", "utf-8", null);
            XmlElement xele = xdoc.CreateElement("ModuleList");
            xdoc.InsertBefore(xdeclare, xdoc.DocumentElement);
            xdoc.AppendChild(xele);

            foreach (iInfoModule module in vModules)
            {
                XmlElement xmodule = xdoc.CreateElement("Module");
                xmodule.SetAttribute("Name", module.Name);
                string ser = cSerializer.SerializeObject<InfoItemCollection>(module.Items);
                xmodule.InnerText = ser;
                xdoc.DocumentElement.AppendChild(xmodule);
            }
            return xdoc.OuterXml;
        }

        public void SaveToFile()
        {

            try
            {
                // The report is built before the dialog opens, so it holds the data as it was when
                // the menu item was clicked.
                string report = GetInfoXml();

                SaveFileDialog sfd = new SaveFileDialog();
                sfd.DefaultExt = "xml";
                sfd.Filter = "Xml report (*.xml)|*.xml";
                sfd.CheckPathExists = true;

                if (sfd.ShowDialog(this) == DialogResult.OK)
                {
                    File.WriteAllText(sfd.FileName, report, Encoding.UTF8);
                    Configuration.Show("Protokol bol úspešne uložený.", null, eMsgSeverity.Info);
                }
            }
            catch (Exception ex)
            {
                Configuration.Show("Nastala neočakávaná chyba pri ukladaní protokolu.", ex, eMsgSeverity.Error);
            }

        }

        private void tsmiSaveReport_Click(object sender, EventArgs e)
        {
            SaveToFile();
        }

        private void loadReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Filter = "Xml report (*.xml)|*.xml";
                ofd.Multiselect = false;
                ofd.CheckFileExists = true;

                if (ofd.ShowDialog(this) == DialogResult.OK)
                {
                    string report = File.ReadAllText(ofd.FileName, Encoding.UTF8);
                    this.Text = "Support Tool " + ofd.FileName;
                    LoadFromXml(report);
                }
            }
            catch (Exception ex)
            {
                Configuration.Show("Chyba pri čítaní protokolu.", ex, eMsgSeverity.Error);
            }
        }

        /// <summary>
        /// Test či funguje podpisovanie
        /// </summary>
        /// <returns></returns>
        public bool SignTest() {
            // A detached CMS signature is computed over fixed bytes with a CmsSigner that has no
            // certificate set; since silent is false, the platform may ask the user to pick one.
            ContentInfo sg = new ContentInfo(System.Text.Encoding.ASCII.GetBytes("this is sparta"));

            SignedCms msg = new SignedCms(sg, true);

            msg.ComputeSignature(new CmsSigner(), false);

            // Reached only when signing did not throw; a failed signing shows up as an exception,
            // which tsmiSignTest_Click reports.
            return true;
        }

        private void sendEMail(string Attachment)
        {
            cMAPI mapi = new cMAPI();
            // An empty or null path sends the message with no attachment.
            if (!string.IsNullOrEmpty(Attachment))
                mapi.AddAttachment(Attachment);
            mapi.AddRecipientTo(Resources.emailto);

            try
            {
                // Errors from the mail client are shown here and not rethrown, so
                // SendCurrentReport goes on to delete its temporary file.
                mapi.SendMailPopup(Resources.emailsubject, Resources.emailbody);
            }
            catch (Exception ex)
            {
                Configuration.Show("Nastala neočakávaná chyba, nebolo možné otvoriť emailového klienta.", ex, eMsgSeverity.Error);
                return;
            }

            return;
        }

        private void CheckRepairPossibilities()
        {
            bool selected = false;
            bool any = false;

            try
            {
                // any is set when some item is in the Repair state, selected only when such an
                // item is also selected. An exception part way leaves both with what was found so
                // far.
                foreach (ListViewItem item in lvInfo.Items)
                {
                    InfoItem iitem = null;
                    if (item.Tag is InfoItem)
                    {
                        iitem = item.Tag as InfoItem;
                    }
                    if (iitem != null && iitem.State == eInfoItemState.Repair)
                    {
                        any = true;
                        selected |= item.Selected;
                    }
                }
            }
            catch (Exception ex)
            {
                Configuration.Show("Nastala neočakávaná chyba pri kontrole možností opravy.", ex, eMsgSeverity.Error);
            }
            repairEnabledAny = any;
            repairEnabledSelected = selected;

            return;
        }

        private void cmsInfo_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            CheckRepairPossibilities();
            tsmiRepairAll.Enabled = repairEnabledAny;
            tsmiRepairSelected.Enabled = repairEnabledSelected;
        }

        public void SendCurrentReport()
        {
            try
            {
                string report = GetInfoXml();

                // Report is written under the temp folder with a second-resolution timestamp in
                // its name and deleted once sendEMail returns.
                string tempPath = System.IO.Path.GetTempPath();
                string f = System.IO.Path.Combine(tempPath, "report_" + DateTime.Now.ToString("yyyyMMdd-HHmmss") + ".xml" );
                File.WriteAllText(f, report, Encoding.UTF8);

                sendEMail(f);

                File.Delete(f);

            }
            catch (Exception ex)
            {
                Configuration.Show("Nastala neočakávaná chyba pri odosielaní protokolu.", ex, eMsgSeverity.Error);
            }

            return;
        }

        private void sendReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SendCurrentReport();
        }

        private void tspbGather_VisibleChanged(object sender, EventArgs e)
        {
            // Mailing is allowed only while no gather is running, since the bar is visible from
            // start to finish of GatherAll.
            tsmiSendReport.Enabled = !tspbGather.Visible;
        }

        private void tsmiAbout_Click(object sender, EventArgs e)
        {
            AboutBox1 aboutBox = new AboutBox1();
            aboutBox.ShowDialog();
        }

        private void tsmiSignTest_Click(object sender, EventArgs e)
        {
            try
            {
                if (SignTest())
                {
                    Configuration.Show(Resources.workingSignSuccess, null, eMsgSeverity.Info);
                }
                else
                {
                    Configuration.Show(Resources.workingSignFail, null, eMsgSeverity.Warning);
                }
            }
            catch (Exception ex)
            {
                Configuration.Show(Resources.workingSignFail, ex, eMsgSeverity.Error);
            }
        }

        private void tsmiRepairSelected_Click(object sender, EventArgs e)
        {
            try
            {
                // Passes only the selected item's Name to the module, which needs a selected row
                // and a selected module.
                SelectedModule.Fix(new string[] { ((InfoItem)(lvInfo.SelectedItems[0].Tag)).Name });
            }
            catch (Exception ex)
            {
                Configuration.Show("Oprava chyby zlyhala.", ex, eMsgSeverity.Error);
            }

            // The module is gathered again synchronously on the UI thread even when the fix
            // failed, so the view shows its current state.
            SelectedModule.Gather();
            ChangeView(SelectedModule);
        }

        private void tsmiRepairAll_Click(object sender, EventArgs e)
        {

            try
            {
                // Fix with no names is the module's repair-everything call.
                SelectedModule.Fix();
            }
            catch (Exception ex)
            {
                Configuration.Show("Oprava chyby zlyhala.", ex, eMsgSeverity.Error);
            }
            SelectedModule.Gather();
            ChangeView(SelectedModule);
        }

        private void tsmiRefresh_Click(object sender, EventArgs e)
        {
            // Unlike GatherAll, this gather runs on the UI thread and blocks the window until the
            // module finishes.
            SelectedModule.Gather();
            ChangeView(SelectedModule);
        }

        private void tsmiBasic_Click(object sender, EventArgs e)
        {
            // Hides rather than closes this form, so it and its gathered data stay alive while
            // Program.noobForm is shown.
            this.Hide();
            Program.noobForm.Show();
            Program.noobForm.BringToFront();
        }
    }
}
