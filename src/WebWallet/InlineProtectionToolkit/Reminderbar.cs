/*
 * A 1024×40 green bar with an icon and three labels reminding the user to submit passwords through
 * the Web Wallet, which slides vertically between a shown and a hidden position. Setting Showbar
 * picks the target; NeedUpdate reports whether the bar is away from it, and UpdateLocation moves
 * it there step by step, blocking the calling thread between steps.
 */
using System.Windows.Forms;
using System.Threading;
using System.Drawing;
using PrivacyGuard.PrivacyGuardUtils;
using PrivacyGuard.AnnotationToolkit;
using PrivacyGuard.IEBrowserSecurityToolkit;

namespace PrivacyGuard.WebWallet.InlineProtectionToolkit
{
	/// <summary>
	/// Summary description for Reminderbar.
	/// </summary>
	public class Reminderbar : Panel
	{
		// fixed parameters
		public const int FIXEDY = 40;
		public const int ICONW = 34;
		public const int ICONH = FIXEDY - 6;
		public const int ICONX = 10;
		public const int ICONY = 3;
		public const string FONTNAME = "Microsoft Sans Serif";
		// reminder1
		public const int R1X = 50;
		public const int R1Y = 3;
		public const int R1W = 165;
		public const int R1H = 20;
		public const int R1FONTSIZE = 10;
		public const string R1TEXT = "Web Wallet Protection:";
		// reminder2
		public const int R2X = 215;
		public const int R2Y = 3;
		public const int R2W = 250;
		public const int R2H = 20;
		public const int R2FONTSIZE = 8;
		public const string R2TEXT = "(Press the F2 key to open the Web Wallet)";
		// reminder3
		public const int R3X = R1X;
		public const int R3Y = 21;
		public const int R3W = 810;
		public const int R3H = 17;
		public const int R3FONTSIZE = 10;
		public const string R3TEXT = "Login password is a piece of sensitive information. Always use the Web Wallet to submit it; Never provide it directly at the web site.";

		private int stepY = 4;
		private string image_uri = "images/protect.png";
		private PictureBox reminderIcon;
		private Label reminder1;
		private Label reminder2;
		private Label reminder3;
		private Color fontcolor = Color.Black;
		private Color backcolor = Color.LightGreen;
		private int hidePositionY;
		private int showPositionY;
		private bool showbar = false;

		public int HidePositionY
		{
			get {return hidePositionY;}
		}

		public int ShowPositionY
		{
			get {return showPositionY;}
		}


		public bool Showbar
		{
			get {return showbar;}
			set {showbar = value;}
		}
	
		/// <summary>
		/// pos is the shown Y; the hidden Y is one bar height above it, so the bar sits fully above
		/// its shown place, e.g. pos 90 gives hidden 50.
		/// </summary>
		public Reminderbar(int pos)
		{
			InitializeComponent();
			hidePositionY = pos - FIXEDY;
			showPositionY = pos;
		}

		private void InitializeComponent()
		{
			// Set the size.
			this.Size = new Size(1024, FIXEDY);
			
			// Color and border
			this.BackColor = backcolor;
			this.BorderStyle = BorderStyle.FixedSingle;

			// Icon.
			this.reminderIcon = new PictureBox();
			this.reminderIcon.Location = new Point(ICONX, ICONY);
			this.reminderIcon.Size = new Size(ICONW, ICONH);
			this.reminderIcon.Image = Image.FromFile(image_uri);

			// Title.
			this.reminder1 = new Label();
			this.reminder1.Location = new Point(R1X, R1Y);
			this.reminder1.Size = new Size(R1W, R1H);
			this.reminder1.Text = R1TEXT;
			this.reminder1.TextAlign = ContentAlignment.MiddleLeft;
			this.reminder1.Font = new Font(FONTNAME, R1FONTSIZE, FontStyle.Bold);
			this.reminder1.ForeColor = this.fontcolor;

			// Hint on opening the wallet.
			this.reminder2 = new Label();
			this.reminder2.Location = new Point(R2X, R2Y);
			this.reminder2.Size = new Size(R2W, R2H);
			this.reminder2.Text = R2TEXT;
			this.reminder2.TextAlign = ContentAlignment.MiddleLeft;
			this.reminder2.Font = new Font(FONTNAME, R2FONTSIZE);
			this.reminder2.ForeColor = this.fontcolor;

			// Reminder to submit passwords through the wallet.
			this.reminder3 = new Label();
			this.reminder3.Location = new Point(R3X, R3Y);
			this.reminder3.Size = new Size(R3W, R3H);
			this.reminder3.Text = R3TEXT;
			this.reminder3.TextAlign = ContentAlignment.TopLeft;
			this.reminder3.Font = new Font(FONTNAME, R3FONTSIZE);
			this.reminder3.ForeColor = this.fontcolor;

			// Add controls to the panel (order matters...)
			this.Controls.Add(this.reminderIcon);
			this.Controls.Add(this.reminder1);
			this.Controls.Add(this.reminder2);
			this.Controls.Add(this.reminder3);
		}
		
		public void UpdateLocation()
		{
			// Each pass sleeps Warningbar.SLEEPTIME, then moves 4 pixels toward the target and
			// stops once Y equals it exactly, so a full 40-pixel slide takes 10 steps.
			while (true)
			{
				Thread.Sleep(Warningbar.SLEEPTIME);
				if (this.showbar)
					if (this.Location.Y != showPositionY)
						this.Location = new Point(this.Location.X, this.Location.Y + stepY); 
					else
						break;
				else
					if (this.Location.Y != hidePositionY)
						this.Location = new Point(this.Location.X, this.Location.Y - stepY); 
					else
						break;
			}

		}

		public bool NeedUpdate()
		{
			if (showbar)
				return (this.Location.Y != showPositionY);
			else
				return (this.Location.Y != hidePositionY);
		}
	}
}
