/*
 * Builds a small window that reports on one site, or on two sites side by side. Each constructor
 * stores the browser, the site names and a screen point, then InitializeComponent fetches each
 * site's record from the browser's ReputationEvaluator. Each record is wrapped in a
 * SiteDescription panel, and the window is sized to fit them. The window's right edge is placed at
 * the point, centred vertically on it but held 5 pixels inside a 768-pixel-high screen. For
 * example, Y 100 and height 250 gives a top of -25, so the top is set to 5.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PrivacyGuard.WebWallet
{
	public class SiteReportBox : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;
		private IEBrowser browser; //behind
		/// <summary>
		/// X is where the window's right edge goes, since Location.X is this X minus the window
		/// width.
		/// </summary>
		private Point topright = new Point(0,0); //location relative to whole display screen
		private string site1;
		/// <summary>
		/// Stays null after the one-site constructor; InitializeComponent uses that null to build a
		/// single report titled "Site Report".
		/// </summary>
		private string site2;

		public SiteReportBox(IEBrowser b, string d, Point tr)
		{
			browser = b;
			site1 = d;
			topright = tr;

			InitializeComponent();
		}
		
		public SiteReportBox(IEBrowser b, string d1, string d2, Point tr)
		{
			browser = b;
			site1 = d1;
			site2 = d2;

			// Every field is set first because InitializeComponent reads browser, site1, site2 and
			// topright.
			topright = tr;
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
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);

			System.Resources.ResourceManager resources = 
				new System.Resources.ResourceManager(typeof(SiteReportBox));

			SiteReportBox.SiteDescription site1SiteDescription = 
				new SiteReportBox.SiteDescription(site1, 
				browser.ReputationEvaluator.GetReputationRecord(site1));
			site1SiteDescription.Location = new Point(5,5);
			this.Controls.Add(site1SiteDescription);

			if ( site2 != null )
			{
				SiteReportBox.SiteDescription site2SiteDescription = 
					new SiteReportBox.SiteDescription(site2,
					browser.ReputationEvaluator.GetReputationRecord(site2));
				site2SiteDescription.Location = 
					new Point(site1SiteDescription.Left+site1SiteDescription.Width + 10, 5);
				this.Controls.Add(site2SiteDescription);
				this.ClientSize = new Size(site1SiteDescription.Width + site2SiteDescription.Width + 20,
					Math.Max(site1SiteDescription.Height, site2SiteDescription.Height)+10);
			}
			else
			{
				this.ClientSize = new Size(site1SiteDescription.Width + 10,
					site1SiteDescription.Height + 10);
			}
			
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;

			int diff1 = topright.Y - this.Size.Height/2;
			int diff2 = topright.Y + this.Size.Height/2;

			int v_gap = 5; //between box and screen v border
			int screen_height = 768;
			if ( diff1 <= v_gap )
				this.Location = new Point( topright.X - this.Size.Width, v_gap);
			else if ( diff2 >= screen_height-v_gap )
				this.Location = new Point( topright.X - this.Size.Width, 
					screen_height-v_gap- this.Size.Height);
			else
				this.Location = new Point( topright.X - this.Size.Width, diff1);

			//title
			if ( site2 == null )
				this.Text = "Site Report";
			else
				this.Text = "Site Report Comparison";
		}
		#endregion

		public class SiteDescription : System.Windows.Forms.Panel
		{
			public const int WIDTH = 300;
			private Label domain;
			private Label nodescription;
			private PictureBox sslIcon;
			private Label sslDescription;
			private PictureBox reputeIcon;
			private Label regTime;
			private Label regHost;
			private Label PopDescription;
			private PictureBox certIcon;
			private Label certDescription;
			private string title;
			/// <summary>
			/// When null, the panel shows only the domain and a red notice, and is 50 pixels tall.
			/// </summary>
			private BackEndImpl.ReputationEvaluator.ReputationRecord record;

			public SiteDescription( string d, BackEndImpl.ReputationEvaluator.ReputationRecord r )
			{
				title = d;
				record = r;

				InitializeComponent();
			}

			private void InitializeComponent()
			{
				domain = new Label();
				nodescription = new Label();
				sslIcon = new PictureBox();
				sslDescription = new Label();
				reputeIcon = new PictureBox();
				regTime = new Label();
				regHost = new Label();
				PopDescription = new Label();
				certIcon = new PictureBox();
				certDescription = new Label();

				domain.Location = new Point(0,0);
				domain.Size = new Size(WIDTH,25);
				domain.Text = title;
				domain.Font = new Font(WebWalletInterface.FONTNAME, 10, FontStyle.Bold);
				domain.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

				if ( record == null )
				{
					nodescription.Location = new Point(0,30);
					nodescription.Size = new Size(WIDTH, 15);
					nodescription.Text = "No site report available";
					nodescription.Font = new Font(WebWalletInterface.FONTNAME, 
						nodescription.Font.Size);
					nodescription.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
					nodescription.ForeColor = Color.Red;
					this.Controls.Add(domain);
					this.Controls.Add(nodescription);
					this.Size = new Size(WIDTH, 50);
				}
				else
				{
					sslIcon.Location = new Point(5,30);
					sslIcon.Size = new Size(32,32);
					sslDescription.Location = new Point(45,30);
					sslDescription.Size = new Size(WIDTH-45,35);
					sslDescription.Font = new Font(WebWalletInterface.FONTNAME,
						sslDescription.Font.Size);
					sslDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
					if ( record.Ssl ) 
					{
						sslIcon.Image = Image.FromFile("images/sitereport/lock.gif");
						sslDescription.Text = "This site is secured with SSL technology.";
					}
					else
					{
						sslIcon.Image = Image.FromFile("images/sitereport/nonlock.gif");
						sslDescription.Text = "This site is NOT secured. The data transmission with this site is NOT protected.";
						sslDescription.ForeColor = Color.Red;
					}
					reputeIcon.Location = new Point(5,75);
					reputeIcon.Size = new Size(32,32);
					if ( record.Reputed ) 
						reputeIcon.Image = Image.FromFile("images/sitereport/globel-small.gif");
					else 
						reputeIcon.Image = Image.FromFile("images/sitereport/globel-small-gray.gif");
					regTime.Location = new Point( 45, 70 );
					regTime.Size = new Size(WIDTH-45,15);
					regTime.Font = new Font(WebWalletInterface.FONTNAME,
						regTime.Font.Size);
					regTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
					regTime.Text = record.Regtime;
					if ( record.AlertTime )
						regTime.ForeColor = Color.Red;
					regHost.Location = new Point( 45, 85);
					regHost.Size = new Size(WIDTH-45,15);
					regHost.Font = new Font(WebWalletInterface.FONTNAME,
						regHost.Font.Size);
					regHost.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
					regHost.Text = record.Host;
					PopDescription.Location = new Point(45, 100);
					PopDescription.Size = new Size(WIDTH-45,15);
					PopDescription.Font = new Font(WebWalletInterface.FONTNAME,
						PopDescription.Font.Size);
					PopDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
					PopDescription.Text = record.Pop;
					if ( record.AlertPop )
						PopDescription.ForeColor = Color.Red;

					this.Controls.Add(domain);
					this.Controls.Add(sslIcon);
					this.Controls.Add(sslDescription);
					this.Controls.Add(reputeIcon);
					this.Controls.Add(regTime);
					this.Controls.Add(regHost);
					this.Controls.Add(PopDescription);

					if (record.Certs != null)
					{
						
						certIcon.Location = new Point(5,120);
						certIcon.Size = new Size(31,32);
						certIcon.Image = Image.FromFile("images/sitereport/certificate.gif");
						certDescription.Location = new Point(45,120);
						certDescription.Size = new Size(WIDTH-45,40);
						string[] names = record.Certs;
						string des = "This site is verified by the following trusted third ";
						if ( names.Length == 1)
							des+="party: ";
						else
							des+="parties: ";
						for ( int i=0; i<names.Length-1; i++)
							des += names[i]+ ", ";
						des += names[names.Length-1];
						certDescription.Font = new Font(WebWalletInterface.FONTNAME,
							certDescription.Font.Size);
						certDescription.TextAlign = System.Drawing.ContentAlignment.TopLeft;
						certDescription.Text = des;

						this.Controls.Add(certIcon);
						this.Controls.Add(certDescription);

						this.Size = new Size(WIDTH, 160);
					}
					else
						this.Size = new Size(WIDTH, 120);
				}
			}

			/// <summary>
			/// Lays the panel out again at the given width with taller rows, so the panel grows
			/// from 120 to 155 pixels, or from 160 to 205 with certificates. The certificate row is
			/// detected through Controls, because it is only added when the record has
			/// certificates.
			/// </summary>
			public void Shrink(int width) 
			{
				domain.Size = new Size(width,25);
				sslDescription.Size = new Size(width-45,40);
				regTime.Location = new Point(45,75);
				regTime.Size = new Size(width-45,25);
				regHost.Location = new Point(45,100);
				regHost.Size = new Size(width-45,25);
				PopDescription.Location = new Point(45,125);
				PopDescription.Size = new Size(width-45,25);
				if ( this.Controls.Contains(certDescription) )
				{
					certIcon.Location = new Point(5,155);
					certDescription.Location = new Point(45,155);
					certDescription.Size = new Size(width-45,50);
					this.Size = new Size(width, 205);
				}
				else
					this.Size = new Size(width, 155);
			}
		}
	}
}
