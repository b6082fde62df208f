/*
 * Drives a small front window over a hidden FMain. The buttons hand gathering, saving and mailing
 * to FMain, and this form only mirrors the progress. A gather disables the three action buttons
 * and shows the bar. FMain's progress and finish events are bounced to this form's thread before
 * they touch controls, and the finish event then hides the bar and re-enables the buttons. The
 * advanced button swaps this window for FMain.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SupportTool
{
    /// <summary>
    /// The basic mode: gathers everything, saves or e-mails the report through FMain, which stays
    /// hidden until the user switches to it.
    /// </summary>
    public class FBasic : Form
    {
        private readonly FMain vMain;
        private Button btnGather;
        private Button btnSave;
        private Button btnSend;
        private Button btnAdvanced;
        private ProgressBar pbGather;

        public FBasic(FMain main)
        {
            vMain = main;
            InitializeComponent();
            // Subscribing here keeps both handlers attached for the form's whole life, and a null
            // main throws at once.
            vMain.EventGatherAllProgressChanged += MainGatherProgressChanged;
            vMain.EventGatherAllFinished += MainGatherFinished;
        }

        private void btnGather_Click(object sender, EventArgs e)
        {
            // FMain is hidden, so its handle may not exist yet; without it FMain could not marshal
            // the modules' finish events to the UI thread.
            vMain.CheckHandle();
            // The reset is needed because a second gather would otherwise briefly show the
            // previous run's final value.
            pbGather.Value = 0;
            pbGather.Visible = true;
            btnGather.Enabled = btnSave.Enabled = btnSend.Enabled = false;
            vMain.GatherAll();
        }

        private void MainGatherProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The modules finish on pool threads, and FMain raises this on theirs.
            if (InvokeRequired)
            {
                // BeginInvoke queues the call without waiting, so the raising thread is not
                // blocked on the UI thread.
                BeginInvoke(new ProgressChangedEventHandler(MainGatherProgressChanged), sender, e);
                return;
            }
            pbGather.Value = e.ProgressPercentage;
        }

        private void MainGatherFinished(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(MainGatherFinished), sender, e);
                return;
            }
            pbGather.Visible = false;
            btnGather.Enabled = btnSave.Enabled = btnSend.Enabled = true;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            vMain.SaveToFile();
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            vMain.SendCurrentReport();
        }

        private void btnAdvanced_Click(object sender, EventArgs e)
        {
            // The form is only hidden: Program runs it with Application.Run, so closing it would
            // end the program.
            this.Hide();
            vMain.Show();
            vMain.BringToFront();
        }

        private void InitializeComponent()
        {
            this.btnGather = new Button() { Text = "Zber informácii", Location = new Point(12, 12), Size = new Size(260, 30) };
            this.btnSave = new Button() { Text = "Uložiť protokol", Location = new Point(12, 48), Size = new Size(260, 30) };
            this.btnSend = new Button() { Text = "Odoslať protokol e-mailom", Location = new Point(12, 84), Size = new Size(260, 30) };
            this.btnAdvanced = new Button() { Text = "Rozšírený mód", Location = new Point(12, 120), Size = new Size(260, 30) };
            this.pbGather = new ProgressBar() { Location = new Point(12, 160), Size = new Size(260, 16), Visible = false };
            this.btnGather.Click += new EventHandler(this.btnGather_Click);
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnSend.Click += new EventHandler(this.btnSend_Click);
            this.btnAdvanced.Click += new EventHandler(this.btnAdvanced_Click);
            this.Controls.AddRange(new Control[] { btnGather, btnSave, btnSend, btnAdvanced, pbGather });
            this.ClientSize = new Size(284, 188);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Support Tool";
        }
    }
}
