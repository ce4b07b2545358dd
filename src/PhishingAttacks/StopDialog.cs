using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

using PrivacyGuard.BackEndImpl;

using PrivacyGuard.PrivacyGuardUtils;

namespace PrivacyGuard.PhishingAttacks
{
	public class StopDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.LinkLabel linkLabel2;
		private System.Windows.Forms.LinkLabel linkLabel3;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private IEBrowser browser;
		private string domain;
		private string hostname;

		/// <summary>
		/// The browser must be set before InitializeComponent, which reads the domain and the
		/// phishing host from it to build the label texts.
		/// </summary>
		public StopDialog(IEBrowser b)
		{
			browser = b;
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(StopDialog));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.linkLabel2 = new System.Windows.Forms.LinkLabel();
			this.linkLabel3 = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(10, 20);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(50, 50);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.ForeColor = System.Drawing.Color.Red;
			this.label1.Location = new System.Drawing.Point(70, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(215, 70);
			this.label1.TabIndex = 1;
			this.label1.Text = "This web site " + PhishingConfig.IPAddress + " is known as a fraudulent site to trick you into disclosing your sensitive information.";
			
			domain = browser.GetDomainName(true);
			hostname = browser.Phishingmonitor.GetPhishingHost(domain);

			this.label2.Font = new System.Drawing.Font("Tahoma", this.label2.Font.Size, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(10, 90);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(270, 30);
			this.label2.TabIndex = 2;
			this.label2.Text = "This site is claimed to be " + hostname + " but in reality it has no relationship with " + hostname + ".";
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Tahoma", this.label3.Font.Size, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(10, 160);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(250, 15);
			this.label3.TabIndex = 3;
			this.label3.Text = "Do you want to continue?";
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Tahoma", this.label4.Font.Size, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.Location = new System.Drawing.Point(10, 125);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(270, 30);
			this.label4.TabIndex = 4;
			this.label4.Text = "You're highly recommended to stop providing any information at this site.";
			// 
			// linkLabel1
			// 
			this.linkLabel1.Font = new System.Drawing.Font("Tahoma", this.linkLabel1.Font.Size, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.linkLabel1.Location = new System.Drawing.Point(20, 180);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(260, 30);
			this.linkLabel1.TabIndex = 5;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "No. Go to the real " + hostname + ".";
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// linkLabel2
			// 
			this.linkLabel2.Font = new System.Drawing.Font("Tahoma", this.linkLabel2.Font.Size, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.linkLabel2.Location = new System.Drawing.Point(20, 215);
			this.linkLabel2.Name = "linkLabel2";
			this.linkLabel2.Size = new System.Drawing.Size(260, 15);
			this.linkLabel2.TabIndex = 6;
			this.linkLabel2.TabStop = true;
			this.linkLabel2.Text = "Yes. Continue at " + PhishingConfig.IPAddress + ".";
			this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
			// 
			// linkLabel3
			// 
			this.linkLabel3.Font = new System.Drawing.Font("Tahoma", this.linkLabel3.Font.Size, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.linkLabel3.Location = new System.Drawing.Point(20, 235);
			this.linkLabel3.Name = "linkLabel3";
			this.linkLabel3.Size = new System.Drawing.Size(260, 15);
			this.linkLabel3.TabIndex = 7;
			this.linkLabel3.TabStop = true;
			this.linkLabel3.Text = "No. Leave " + PhishingConfig.IPAddress + ".";
			this.linkLabel3.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel3_LinkClicked);
			// 
			// StopDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Controls.Add(this.linkLabel3);
			this.Controls.Add(this.linkLabel2);
			this.Controls.Add(this.linkLabel1);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.pictureBox1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StopDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Fraudulent Site";
			this.ResumeLayout(false);

		}
		#endregion

		//go to the real site.
		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Going to the real host stops continuing with the IP but marks the warning as
			// acknowledged.
			browser.GotoSafePath(domain, false);
			browser.Phishingmonitor.ContinueWithIP = false;
			browser.Phishingmonitor.AcknowledgeIP = true;

			this.Close();
		}

		//the user decides to continue with the current site.
		private void linkLabel2_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Staying sets both flags, so the user has continued and acknowledged the warning.
			browser.Phishingmonitor.ContinueWithIP = true;
			browser.Phishingmonitor.AcknowledgeIP = true;
			
			this.Close();
		}

		private void linkLabel3_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Going home leaves ContinueWithIP true and the warning unacknowledged.
			browser.GoHome();
			browser.Phishingmonitor.ContinueWithIP = true;
			browser.Phishingmonitor.AcknowledgeIP = false;

			this.Close();	
		}

	}//END: class
}
