/*
 * Collects a free-text fraud report in a small dialog and, on Submit, appends it to a status file
 * and closes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace PrivacyGuard.IEBrowserToolkit
{
	public class ReportFraudDialog : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button button1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ReportFraudDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.label1.Location = new System.Drawing.Point(20, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(260, 30);
            this.label1.TabIndex = 0;
            this.label1.Text = "Thank you to report this fraudulent site. Please ignore the rest of the email that directs you to this site.";
            this.label2.Location = new System.Drawing.Point(20, 60);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(260, 30);
            this.label2.TabIndex = 1;
            this.label2.Text = "Please tell your reasons why you think that this site is fraud.";
            this.textBox1.Location = new System.Drawing.Point(20, 100);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(260, 110);
            this.textBox1.TabIndex = 2;
            this.textBox1.Text = "";
            this.button1.Location = new System.Drawing.Point(100, 230);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 20);
            this.button1.TabIndex = 3;
            this.button1.Text = "Submit";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReportFraudDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Report Fraud";
            this.ResumeLayout(false);
		}
		#endregion
		
        // Save the fraud report to the disk
        private void button1_Click (object sender, System.EventArgs e)
        {
            // AppendText creates the file when it is absent and keeps earlier reports; each entry
            // is wrapped in start and end marker lines so that several reports can be told apart.
            StreamWriter s = File.AppendText("status/report.txt");
            s.WriteLine("========== New Report ==========");
            s.WriteLine(this.textBox1.Text);
            s.WriteLine("========== End Report ==========");
            s.Close();
            // Closes the dialog only after the writer is closed, so the report is flushed to disk
            // before the dialog goes away.
            this.Close();
        }
    }
}
