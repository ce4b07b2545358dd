/*
 * Lists login cards: a fixed New Login Card entry followed by each domain held in the browser's
 * secure storage. UpdateDisplay rebuilds the items and picks a default. Picking an item then
 * drives the owning input interface: it switches to a new card, to the stored card for the current
 * page, or to a confirm-only view when a stored card from another domain is chosen.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using PrivacyGuard.WebWallet.WebWalletToolkit.CardToolkit;
using PrivacyGuard.BackEndImpl;
namespace PrivacyGuard.WebWallet.WebWalletToolkit
{
	public class LoginCardFolder:ListBox
	{
		public const string NEWCARD="New Login Card";
		
		private CardFolder parent;
		private WebWalletInterface webwallet;
		private IEBrowser browser;
		
		private string defaultSelection;
		private string currentSelection;
		public string CurrentSelection{get{return currentSelection;}}
		public LoginCardFolder(CardFolder cf)
		{
			parent=cf;
			webwallet=parent.ParentInterface;
			browser=webwallet.Browser;
			
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.BackColor=Color.White;
			this.BorderStyle=BorderStyle.FixedSingle;
		}
		public void UpdateDisplay()
		{
			this.Items.Clear();
			this.currentSelection=null;
			this.Items.Add(NEWCARD);
			SecureStorage storage=this.browser.SecureStorage;
			System.Collections.ArrayList domains=storage.getDomains();
			foreach(string domain in domains)this.Items.Add(domain);
			// The default is selected before this call attaches the change handler.
			GetDefaultSelection();
			this.SelectedIndexChanged+=new EventHandler(LoginCardFolder_SelectedIndexChanged);
		}
		private void GetDefaultSelection()
		{
			// With no pending submission, the stored card whose domain equals the current page's
			// domain is preselected, and otherwise New Login Card. For example, on example.org
			// with a stored example.org card, that card is chosen. With a submission, that
			// submission's card is reselected.
			if(this.webwallet.InputInterface.DataSubmission==null){
				string defaultName=NEWCARD;
				string domain=this.webwallet.Browser.GetDomainName(false);
				foreach(object o in this.Items){
					string item=o.ToString();
					if(domain.Equals(item)){
						defaultName=item;
						break;
					}
				}
				this.SelectedItem=defaultName;
				this.defaultSelection=defaultName;
			}
			else{
				Card c=this.webwallet.InputInterface.DataCard;
				if(c is NewLoginCard)this.SelectedItem=NEWCARD;
				else this.SelectedItem=c.GetCardDomain();
				this.defaultSelection=this.SelectedItem.ToString();
			}
		}
		private void LoginCardFolder_SelectedIndexChanged(object sender,EventArgs e)
		{
			if(this.SelectedItem==null)return;
			string itemselection=this.SelectedItem.ToString();
			// Reselecting the same item does nothing, so the input interface is switched only on a
			// real change.
			if(itemselection.Equals(this.currentSelection))return;
			currentSelection=itemselection;
			if(itemselection.Equals(NEWCARD)){
				if(this.webwallet.InputInterface.OnlyConfirm)this.webwallet.InputInterface.RestoreSecondaryInterfaceAsOnlyConfirm();
				this.webwallet.InputInterface.SwitchNewLoginCard();
			}
			else{
				string domainname=this.browser.GetDomainName(false);
				if(itemselection.Equals(domainname)){
					if(this.webwallet.InputInterface.OnlyConfirm)this.webwallet.InputInterface.RestoreSecondaryInterfaceAsOnlyConfirm();
					this.webwallet.InputInterface.SwitchStoredLoginCard(itemselection);
				}
				else this.webwallet.InputInterface.ShowSecondaryInterfaceAsOnlyConfirm(itemselection,domainname);
			}
		}
	}
}
