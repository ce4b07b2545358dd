/*
 * Top bar of the Web Wallet window, with a title, a close icon that closes the owning interface,
 * and a Help link that opens the browser's tutorial.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
namespace PrivacyGuard.WebWallet.WebWalletToolkit
{
	public class Titlebar:Panel
	{
		private WebWalletInterface parent;
		private Label title;
		private PictureBox close;
		
		/// <summary>
		/// This is a relative path, resolved against the working directory when the icon loads.
		/// </summary>
		private string image_uri = "images/close.gif";
		private LinkLabel user;
		private LinkLabel help;
		
		
		public Titlebar(WebWalletInterface p)
		{
			parent=p;
			InitializeComponent();
		}
		private void InitializeComponent()
		{
			Location=new Point(0,0);
			Size=new Size(250,WebWalletInterface.TITLEH);
			title=new Label();
			title.Location=new Point(2,2);
			title.Size=new Size(220,16);
			title.Text="Jane Doe's Web Wallet";
			title.Font=new Font("Tahoma",10,FontStyle.Bold);
			title.TextAlign=ContentAlignment.MiddleLeft;
			close=new PictureBox();
			close.Location=new Point(230,2);
			close.Size=new Size(16,15);
			close.Image=Image.FromFile(image_uri);
			close.Click+=new EventHandler(close_Click);
			user=new LinkLabel();
			user.Location=new Point(2,22);
			user.Size=new Size(100,16);
			user.Text="Switch Users ...";
			user.TextAlign=ContentAlignment.MiddleLeft;
			help=new LinkLabel();
			help.Location=new Point(150,22);
			help.Size=new Size(98,16);
			help.Text="Help";
			help.TextAlign=ContentAlignment.MiddleRight;
			help.LinkClicked+=new LinkLabelLinkClickedEventHandler(help_LinkClicked);
			Controls.Add(title);
			Controls.Add(close);
			Controls.Add(user);
			Controls.Add(help);
		}
		private void close_Click(object sender,EventArgs e)
		{
			parent.Close();
		}
		private void help_LinkClicked(object sender,LinkLabelLinkClickedEventArgs e)
		{
			parent.Browser.GotoTutorial();
		}
	}
}
