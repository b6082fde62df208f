/*
 * Runs a supplied delegate on a worker thread while a small borderless modal wait dialog sits over
 * an owner form, then returns the delegate's result. Execute places the dialog, starts the thread,
 * stopwatch and timer together, and blocks in ShowDialog. Each timer tick reads ShouldWait: once
 * MaxWaitTime has passed Cancel is enabled, and when the thread ends CloseForm closes the dialog.
 * The thread is built once in the constructor, so each instance can run Execute only once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace Valrotra.Common.Forms
{
	public class cFormWork<T> : Form
	{
        public delegate T del();

		private Form vOwner;
		System.Diagnostics.Stopwatch vStopWatch;
		
		private T vResult = default(T);
		public T Result { get { return vResult; } }

		Thread vWorkerThread;
		public Thread WorkerThread { get { return vWorkerThread; } }

		/// <summary>
		/// Minimum milliseconds the dialog stays up, counted from the start of the work; CloseForm
		/// sleeps off whatever remains.
		/// </summary>
		private int MinShowTime = 500;
		public eWindowLocation WindowLocation = eWindowLocation.center;
		public int MaxWaitTime = 0;
		
		public bool CancelAllowed { get { return btnCancel.Visible; } set { btnCancel.Visible = value; } }
		public string CancelText { get { return btnCancel.Text; } set { btnCancel.Text = value; } }
		
		private System.Windows.Forms.Label lblWait;
		private System.Windows.Forms.Panel panelWaitMain;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Timer timerCheck;

		public cFormWork(del x)
		{
			_construct(x, 0);
		}

		public cFormWork(del x, int ms)
		{
			_construct(x, ms);
		}
		
		public cFormWork(del x, int ms, string cancelText)
		{
			_construct(x, ms);
			btnCancel.Text = cancelText;
		}

		private void _construct(del x, int ms)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			MaxWaitTime = ms;
			// The delegate stores x's return value from the worker thread; if the work is aborted
			// before x returns, Result stays default(T).
			ThreadStart vStart = new ThreadStart(delegate { vResult = x(); });
			vWorkerThread = new Thread(vStart);
			vStopWatch = new System.Diagnostics.Stopwatch();
		}

		public T Execute(Form owner, string Message)
		{
			return Execute(owner, Message, MaxWaitTime);
		}
		
		public T Execute(Form owner, string Message, int ms)
		{
			vOwner = owner;
			lblWait.Text = Message;
			MaxWaitTime = ms;
			// A positive wait keeps Cancel disabled until a timer tick sees the elapsed time pass
			// ms; with 0 it keeps its enabled state.
			if (MaxWaitTime > 0)
			{
				btnCancel.Enabled = false;
			}
			if (WindowLocation == eWindowLocation.topRight)
			{
				StartPosition = FormStartPosition.Manual;
				// Aligns the dialog's right edge with the owner's: owner at X 100, width 800,
				// dialog width 190 gives X 710.
				Location = new Point(vOwner.Location.X + vOwner.Size.Width - Size.Width, vOwner.Location.Y);
			}
			else if (WindowLocation == eWindowLocation.bottomLeft)
			{
				StartPosition = FormStartPosition.Manual;
				// Sits 2 px in from the owner's left edge and a further 19 + 2 px above its bottom
				// edge.
				Location = new Point(vOwner.Location.X + 2, vOwner.Location.Y + vOwner.Size.Height - Size.Height - 19 - 2);
			}
			else
			{
				StartPosition = FormStartPosition.CenterParent;
			}
			MaxWaitTime = ms;
			vWorkerThread.Start();
		    vStopWatch.Start();
		    timerCheck.Start();
			// Blocks until CloseForm calls Close; timer ticks and Cancel clicks run on this UI
			// thread meanwhile.
			ShowDialog(vOwner);

			return Result;
		}
		
		private eWaitState ShouldWait
		{
			get
			{
				eWaitState vState = eWaitState.running;

				// A dead worker counts as finished whatever the elapsed time, so finishing wins
				// over timeout.
				if (vWorkerThread.IsAlive)
				{
					vState = eWaitState.running;
					// With MaxWaitTime 0 this is timeout at once; it only enables Cancel, which is
					// then enabled already.
					if (MaxWaitTime < vStopWatch.ElapsedMilliseconds)
					{
						vState = eWaitState.timeout;
					}
				}
				else
				{
					vState = eWaitState.finished;
				}

				return vState;
			}
		}

		public void CloseForm()
		{
			try
			{
				vStopWatch.Stop();
				timerCheck.Stop();
				// The stopwatch started with the work: if it ran 200 ms, 300 ms remain; after 500 ms
				// or more nothing is slept.
				int MinShowTimeLeft = MinShowTime - (int)vStopWatch.ElapsedMilliseconds;
				if (MinShowTimeLeft > 0)
				{
					Thread.Sleep(MinShowTimeLeft);
				}
				vWorkerThread.Abort();
                // Join waits for the worker to stop, so Execute never reads the result while x is
                // still running.
                vWorkerThread.Join();
                Close();
			}
			catch	//odchytim vynimku ktoru metoda Abort() urobi, ergo zaskocim do Catch bloku a pokracujem dalej
			{
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			CloseForm();
		}

		private void timerCheck_Tick(object sender, System.EventArgs e)
		{
			if (ShouldWait == eWaitState.timeout)
			{
				btnCancel.Enabled = true;
			}
			if (ShouldWait == eWaitState.finished)
			{
				CloseForm();
			}
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lblWait = new System.Windows.Forms.Label();
			this.panelWaitMain = new System.Windows.Forms.Panel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.timerCheck = new System.Windows.Forms.Timer(this.components);
			this.panelWaitMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblWait
			// 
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
			this.panelWaitMain.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.panelWaitMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelWaitMain.Location = new System.Drawing.Point(0, 0);
			this.panelWaitMain.Name = "panelWaitMain";
			this.panelWaitMain.Size = new System.Drawing.Size(190, 122);
			this.panelWaitMain.TabIndex = 1;
			// 
			// btnCancel
			// 
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.Location = new System.Drawing.Point(45, 88);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(100, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// progressBar1
			// 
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
			// timerCheck
			// 
			this.timerCheck.Tick += new System.EventHandler(this.timerCheck_Tick);
			// 
			// cFormWork
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(190, 122);
			this.ControlBox = false;
			this.Controls.Add(this.panelWaitMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "cFormWork";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Wait";
			this.panelWaitMain.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
