/*
 * Shows a borderless, topmost wait dialog on its own thread while the calling thread keeps
 * working. Execute places it over the owner, marks the owner busy and starts the thread that runs
 * ShowDialog. SetText and ShowCancel pass their work onto that thread. CloseForm keeps the dialog
 * up for at least MinShowTime, closes it on its thread, waits for the thread to end, then restores
 * the owner. The thread is built once in the constructor, so each instance supports a single
 * Execute.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Diagnostics;

namespace Valrotra.Common.Forms {
    public class cFormWait : Form {
        private delegate void SetTextCallback(string ptext); //delegat pouzity na nastavovanie textu v labeli z ineho thredu.
        private delegate void VoidCallback(); //delegat pouzity na volanie metod formu z ineho thredu.

        /// <summary>
        /// CloseForm sleeps for whatever remains of this time: closing after 120 ms sleeps 380 ms,
        /// and closing after 800 ms does not sleep at all.
        /// </summary>
        public int MinShowTime = 500; //minimalny cas zobrazenia v milisekundach            
        public eWindowLocation WindowLocation = eWindowLocation.center; //pozicia okna
        /// <summary>
        /// Both Execute and CloseForm read this flag, so it must not change between the two calls
        /// or the owner stays disabled.
        /// </summary>
        public bool DisableOwner = false; //nastavit enabled formu, !DO NOT USE WITH MDI CHILD!. Pri MDI childoch sem musi ist parameter inicializacie formu false!

        private Thread t = null;
        private Form vOwner;
        /// <summary>
        /// Started on the worker thread just before ShowDialog and stopped in CloseForm, so it
        /// measures how long the dialog has been up.
        /// </summary>
        private Stopwatch vStopWatch;


        #region EVENTS

        /* ******************************************************** */
        /// <summary>event ktory je vyvolany ked stlacim cancel - tlacidlo cancel sa skryje defaultne</summary>
        public event EventHandler CancelClicked;
        #endregion

        /* ************************************************************* */
        #region KONSTRUKTORY
        public cFormWait() {
            InitializeComponent();
            t = new Thread(new ThreadStart(ShowForm));
            vStopWatch = new Stopwatch();
        }
        #endregion

        /* ************************************************************* */
        #region FUNKCIE
        public void Execute(Form owner, string Message) {
            lblWait.Text = Message;
            vOwner = owner;
            // The placement below uses the owner's outer bounds. In the centered case, an owner at
            // (100,100) sized 400x300 and this 190x120 form give (100+200-95, 100+150-60) =
            // (205,190).
            StartPosition = FormStartPosition.Manual; //po zmene nastavenia sa to zmeni na default!

            //zistim polohu formu
            if (WindowLocation == eWindowLocation.topRight)
                this.Location = new Point(vOwner.Location.X + vOwner.Size.Width - this.Size.Width, vOwner.Location.Y);
            else if (WindowLocation == eWindowLocation.bottomLeft)
                this.Location = new Point(vOwner.Location.X + 2, vOwner.Location.Y + vOwner.Size.Height - this.Size.Height - 19 - 2); //title okna je 19 px..musim davat oken z title lebo sa prerusi thread
            else
                this.Location = new Point(vOwner.Location.X + (vOwner.Size.Width / 2) - (this.Size.Width / 2), vOwner.Location.Y + (vOwner.Size.Height / 2) - (this.Size.Height / 2));

            vOwner.UseWaitCursor = true;

            if (DisableOwner)
                vOwner.Enabled = false; //vypnem enabled owner!                 

            // Execute returns at once while ShowForm runs on the worker thread.
            t.Start();
        }

        /// <summary>
        /// When called off the label's thread, it calls itself again through Invoke, which waits
        /// until the dialog's thread has set the text.
        /// </summary>
        public void SetText(string ptext) {
            if (this.lblWait.InvokeRequired) {
                SetTextCallback d = new SetTextCallback(SetText);
                this.Invoke(d, new object[] { ptext });
            }
            else {
                this.lblWait.Text = ptext;
            }
        }

        /// <summary>
        /// ShowDialog blocks the worker thread until the form closes. Exceptions from it are caught
        /// and dropped, so the thread simply ends.
        /// </summary>
        private void ShowForm() {
            try {
                vStopWatch.Start();
                ShowDialog();
            }
            catch {
            }
        }

        /// <summary>
        /// Close has to run on the dialog's own thread, so calls from elsewhere are routed there
        /// through Invoke.
        /// </summary>
        private void InvokeCloseForm() {
            if (this.InvokeRequired) {
                VoidCallback d = new VoidCallback(InvokeCloseForm);
                this.Invoke(d);
            }
            else {
                this.Close();
            }
        }

        public void CloseForm() {
            try {
                vStopWatch.Stop();
                // Whole milliseconds left of MinShowTime; zero or negative means the dialog has
                // already been shown long enough.
                int r = this.MinShowTime - (int)vStopWatch.ElapsedMilliseconds; //musim pockat v milisekundach
                if (r > 0)
                    Thread.Sleep(r);

                // A dialog that was closed otherwise has ended its thread and is not closed again;
                // invoking on it would throw and leave the owner disabled.
                if (t.IsAlive)
                    InvokeCloseForm();
                // Waiting for the worker thread means ShowDialog has returned before the owner is
                // touched.
                t.Join();

                vOwner.UseWaitCursor = false;
                if (DisableOwner)
                    vOwner.Enabled = true;

                vOwner.Activate(); //po zavreti teraz nechce focusnut na mastera                
            }
            catch {
            }
        }

        public void ShowCancel() {
            if (this.InvokeRequired) {
                VoidCallback d = new VoidCallback(ShowCancel);
                this.Invoke(d);
            }
            else {
                btnCancel.Visible = true;
            }
        }
        #endregion

        /* *************************************************************
        * CUSTOMIZOVANE KOMPONENTY                    
        * ************************************************************* */

        private void btnCancel_Click(object sender, EventArgs e) {
            // Raised on the dialog's thread, so handlers run there rather than on the thread that
            // called Execute; with no subscribers the click does nothing.
            if (CancelClicked != null) CancelClicked(sender, e);
        }


        /* *************************************************************
        * GENEROVANE KOMPONENTY                    
        * ************************************************************* */
        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label lblWait;
        private System.Windows.Forms.Panel panelWaitMain;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button btnCancel;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.lblWait = new System.Windows.Forms.Label();
            this.panelWaitMain = new System.Windows.Forms.Panel();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panelWaitMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblWait
            // 
            this.lblWait.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblWait.Location = new System.Drawing.Point(5, 8);
            this.lblWait.Name = "lblWait";
            this.lblWait.Size = new System.Drawing.Size(178, 51);
            this.lblWait.TabIndex = 0;
            this.lblWait.Text = "Čakajte prosím ...";
            this.lblWait.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblWait.UseWaitCursor = true;
            // 
            // panelWaitMain
            // 
            this.panelWaitMain.BackColor = System.Drawing.Color.Transparent;
            this.panelWaitMain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panelWaitMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelWaitMain.Controls.Add(this.btnCancel);
            this.panelWaitMain.Controls.Add(this.progressBar1);
            this.panelWaitMain.Controls.Add(this.lblWait);
            this.panelWaitMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelWaitMain.Location = new System.Drawing.Point(0, 0);
            this.panelWaitMain.Name = "panelWaitMain";
            this.panelWaitMain.Size = new System.Drawing.Size(190, 120);
            this.panelWaitMain.TabIndex = 1;
            this.panelWaitMain.UseWaitCursor = true;
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.BackColor = System.Drawing.Color.White;
            this.progressBar1.ForeColor = System.Drawing.Color.Firebrick;
            this.progressBar1.Location = new System.Drawing.Point(5, 67);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(180, 15);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 1;
            this.progressBar1.UseWaitCursor = true;
            this.progressBar1.Value = 20;
            // 
            // btnCancel
            // 
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(57, 88);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // cFormWait
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(190, 120);
            this.ControlBox = false;
            this.Controls.Add(this.panelWaitMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "cFormWait";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Wait";
            this.TopMost = true;
            this.UseWaitCursor = true;
            this.panelWaitMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
