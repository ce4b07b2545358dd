/*
 * Panel showing the current domain's name, reputation description and rating image, plus fixed
 * instruction texts. UpdateDisplay must be called to fill it.
 */
using System.Windows.Forms;
using System.Drawing;
using PrivacyGuard.BackEndImpl;
namespace PrivacyGuard.WebWallet.WebWalletToolkit
{
	public class NoaffordanceInterface:Panel
	{
		private WebWalletInterface webwallet;
		private Label domain;
		private LinkLabel description;
		private PictureBox rating;
		private Label reminder;
		private Label prompt;
		
		public NoaffordanceInterface(WebWalletInterface w)
		{
			webwallet=w;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			Size=new Size(WebWalletInterface.INPUTFACEW,WebWalletInterface.INPUTFACEMH);
			domain=new Label();
			domain.Location=new Point(0,0);
			domain.Size=new Size(Width,20);
			domain.Font=new Font("Tahoma",10,FontStyle.Bold);
			domain.TextAlign=ContentAlignment.MiddleCenter;
			
			description=new LinkLabel();
			description.Location=new Point(0,25);
			description.Size=new Size(Width,15);
			description.Font=new Font("Tahoma",description.Font.Size);
			description.TextAlign=ContentAlignment.MiddleCenter;
			description.LinkClicked+=new LinkLabelLinkClickedEventHandler(description_LinkClicked);
			
			rating=new PictureBox();
			rating.Location=new Point((Width-64)/2,45);
			rating.Size=new Size(64,RecipientArea.RecipientEntry.RATH);
			
			reminder=new Label();
			reminder.Location=new Point(0,65);
			reminder.Size=new Size(Width,30);
			reminder.Text="Always use the Web Wallet to submit your sensitive information with this site.";

			prompt=new Label();
			prompt.Location=new Point(0,100);
			prompt.Size=new Size(Width,30);
			prompt.Text="Choose the sensitive information that you want to submit from the card folders below.";
			prompt.Font=new Font("Tahoma",prompt.Font.Size);
			prompt.TextAlign=ContentAlignment.MiddleLeft;
			
			Controls.Add(domain);
			Controls.Add(description);
			Controls.Add(rating);
			Controls.Add(prompt);
			Controls.Add(reminder);
		}
		public void UpdateDisplay()
		{
			string domainname=webwallet.Browser.GetDomainName(false);
			ReputationEvaluator.ReputationRecord rr=webwallet.Browser.ReputationEvaluator.GetReputationRecord(domainname);
			domain.Text=rr.Domain;
			description.Text=rr.Description;
			// Dispose the old image before loading the next one.
			if(rating.Image!=null)
				rating.Image.Dispose();
			rating.Image=Image.FromFile(rr.GetRatingImage());
		}
		private void description_LinkClicked(object sender,LinkLabelLinkClickedEventArgs e)
		{
			LinkLabel l=(LinkLabel)sender;
			// The site report opens at the top-left screen corner of the clicked link, for the
			// domain shown in the label.
			Rectangle r=l.RectangleToScreen(l.ClientRectangle);
			Point p=new Point(r.Left,r.Top);
			SiteReportBox sr=new SiteReportBox(webwallet.Browser,this.domain.Text,p);
			sr.Show();
		}
	}
}
