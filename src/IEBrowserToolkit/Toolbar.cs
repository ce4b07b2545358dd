namespace PrivacyGuard.IEBrowserToolkit
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

    public class Toolbar : System.Windows.Forms.Panel
	{
		public const int BACKX =   79;
		public const int FORWX =   51;
		public const int HOMEX =   32;
		public const int MIDDLETX = 64;
		public const int RESTTX = 201;
		public const int FIXEDY =   38;

		private AxSHDocVw.AxWebBrowser browsingWindow;
		private IEBrowser 			   browser;

		private System.Windows.Forms.PictureBox back;
		private System.Windows.Forms.PictureBox forw;
		private System.Windows.Forms.PictureBox stop;
		private System.Windows.Forms.PictureBox reload;
		private System.Windows.Forms.PictureBox home;
		private System.Windows.Forms.PictureBox middle_tools;
		private System.Windows.Forms.PictureBox rest_tools;
		private System.Windows.Forms.Button     report;
		
		private string enable_back_image	= "images/enable_back.png";
		private string active_back_image	= "images/active_back.png";

		private string enable_forw_image	= "images/enable_forw.png";
		private string active_forw_image	= "images/active_forw.png";
		
		private string enable_reload_image	= "images/enable_reload.png";
		private string active_reload_image	= "images/active_reload.png";
		
		private string enable_home_image	= "images/enable_home.png";
		private string active_home_image	= "images/active_home.png";

		private string stop_image			= "images/stop_button.png";
		private string rest_image			= "images/rest_tools.png";

		public Toolbar(IEBrowser b) 
		{
			this.browser	= b;
			browsingWindow	= browser.GetBrowsingWindow();
			InitializeComponent();
		}

		private void InitializeComponent() 
		{
			Size = new System.Drawing.Size(1024, Toolbar.FIXEDY);
			BackColor = System.Drawing.SystemColors.Control;

			back	= new System.Windows.Forms.PictureBox();
			forw	= new System.Windows.Forms.PictureBox();
			stop	= new System.Windows.Forms.PictureBox();
			reload	= new System.Windows.Forms.PictureBox();
			home	= new System.Windows.Forms.PictureBox();
			rest_tools = new System.Windows.Forms.PictureBox();
			report = new System.Windows.Forms.Button();

			// Initialize the contained PictureBox's.
			int x=0;
			int y=0;
			back.Location = new System.Drawing.Point(x, y);
			back.Name = "back";
			back.Image = Image.FromFile(enable_back_image);
			back.Size = new System.Drawing.Size(Toolbar.BACKX, Toolbar.FIXEDY);
			back.MouseEnter += new System.EventHandler(this.back_MouseEnter);
			back.MouseLeave += new System.EventHandler(this.back_MouseLeave);
			back.Click	+= new System.EventHandler(this.back_Click);
			x=x+Toolbar.BACKX;
			
			forw.Location = new System.Drawing.Point(x, y);
			forw.Name = "forw";
			forw.Image = Image.FromFile(enable_forw_image);			
			forw.Size = new System.Drawing.Size(Toolbar.FORWX, Toolbar.FIXEDY);
			forw.MouseEnter += new System.EventHandler(this.forw_MouseEnter);
			forw.MouseLeave += new System.EventHandler(this.forw_MouseLeave);
			forw.Click += new System.EventHandler(this.forw_Click);
			x=x+Toolbar.FORWX;

			stop.Location = new System.Drawing.Point(x, y);
			stop.Image  = Image.FromFile(stop_image);
			stop.Size = new System.Drawing.Size(Toolbar.HOMEX, Toolbar.FIXEDY);
			x=x+Toolbar.HOMEX;
			
			reload.Location = new System.Drawing.Point(x, y);
			reload.Image = Image.FromFile(enable_reload_image);
			reload.Size = new System.Drawing.Size(Toolbar.HOMEX, Toolbar.FIXEDY);
			reload.MouseEnter += new System.EventHandler(this.reload_MouseEnter);
			reload.MouseLeave += new System.EventHandler(this.reload_MouseLeave);
			reload.Click += new System.EventHandler(this.reload_Click);
			x=x+Toolbar.HOMEX;
			
			home.Location = new System.Drawing.Point(x, y);
			home.Name = "home";
			home.Image = Image.FromFile(enable_home_image);			
			home.Size = new System.Drawing.Size(Toolbar.HOMEX, Toolbar.FIXEDY);
			home.MouseEnter += new System.EventHandler(this.home_MouseEnter);
			home.MouseLeave += new System.EventHandler(this.home_MouseLeave);
			home.Click	+= new System.EventHandler(this.home_Click);
			x=x+Toolbar.HOMEX;
			
			rest_tools.Location = new System.Drawing.Point(x, y);
			rest_tools.Name = "rest_tools";
			rest_tools.Image = Image.FromFile(rest_image);
			rest_tools.Size = new System.Drawing.Size(Toolbar.RESTTX, Toolbar.FIXEDY);

			report = new System.Windows.Forms.Button();
			report.Location = new System.Drawing.Point(450, 6);
			report.Size = new System.Drawing.Size(100, 25);
			report.Text = "Report Fraud";
			report.Font = new System.Drawing.Font("Tahoma", report.Font.Size, FontStyle.Bold);
			report.TextAlign = ContentAlignment.MiddleCenter;
			report.Click += new System.EventHandler(this.report_Click);

			Controls.Add(back);
			Controls.Add(forw);
			Controls.Add(stop);
			Controls.Add(reload);
			Controls.Add(home);
			Controls.Add(rest_tools);
			Controls.Add(report);
		}

		private void back_MouseEnter(object sender, System.EventArgs e)
		{
			// change image to active
			back.Image = Image.FromFile(active_back_image);
		}

		private void back_MouseLeave(object sender, System.EventArgs e)
		{
			// change image to normal
			back.Image = Image.FromFile(enable_back_image);
		}

		private void forw_MouseEnter(object sender, System.EventArgs e)
		{
			// change image to active
			forw.Image = Image.FromFile(active_forw_image);
		}

		private void forw_MouseLeave(object sender, System.EventArgs e)
		{
			// change image to normal
			forw.Image = Image.FromFile(enable_forw_image);
		}

		private void reload_MouseEnter(object sender, System.EventArgs e)
		{
			// change image to active
			reload.Image = Image.FromFile(active_reload_image);
		}

		private void reload_MouseLeave(object sender, System.EventArgs e)
		{
			// change image to normal
			reload.Image = Image.FromFile(enable_reload_image);
		}

		private void home_MouseEnter(object sender, System.EventArgs e)
		{
			home.Image = Image.FromFile(active_home_image);
		}

		private void home_MouseLeave(object sender, System.EventArgs e)
		{
			home.Image = Image.FromFile(enable_home_image);
		}

		private void back_Click(object sender, System.EventArgs e)
		{
			try 
			{
				browsingWindow.GoBack();				
			} 
			catch (Exception)
			{				
			}		
		}

		private void forw_Click(object sender, System.EventArgs e)
		{
			try 
			{
				browsingWindow.GoForward();			
			} 
			catch (Exception) 
			{				
			}
		}

		private void reload_Click(object sender, System.EventArgs e)
		{
			try 
			{
				browser.GotoUrl(browsingWindow.LocationURL);			
			} 
			catch (Exception) 
			{				
			}
		}

		private void home_Click(object sender, System.EventArgs e)
		{			
			try 
			{
				browser.GoHome();			
			} 
			catch (Exception) 
			{				
			}
		}

		private void report_Click(object sender, System.EventArgs e)
		{
			ReportFraudDialog dialog = new ReportFraudDialog();
			dialog.ShowDialog();
			
			browser.GetFocus();
		}
	}
}
