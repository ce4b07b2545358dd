/*
 * Places a multiline tab control over the wallet's folder area with four card tabs. Only the login
 * tab holds content: a LoginCardFolder that receives this folder as its owner. UpdateDisplay
 * forwards refreshes to it.
 */
namespace PrivacyGuard.WebWallet.WebWalletToolkit 
{
    using System.Drawing;
    using System.Windows.Forms;
    using PrivacyGuard.WebWallet.WebWalletToolkit.CardToolkit;
	
	public class CardFolder : Panel
	{
		/// <summary>
		/// These indices follow the order in which the pages are added to the tab control.
		/// </summary>
		public const int LOGIN_TAB = 0;
		public const int CREDIT_TAB = 1;
		public const int BANK_TAB = 2;
		public const int ID_TAB = 3;
		
		private WebWalletInterface parentInterface;
		private TabControl tabControl;
		
		private TabPage loginCards;
		
		private TabPage creditCards;
		
		private TabPage bankCards;
		
		private TabPage personalCards;
		
		private LoginCardFolder logincardFolder;
		
		public WebWalletInterface ParentInterface
		{
			get {return this.parentInterface;}
		}
		
		public LoginCardFolder LogincardFolder
		{
			get {return this.logincardFolder;}
		}
		
		public CardFolder (WebWalletInterface p)
		{
			this.parentInterface = p;
			InitializeComponent();
		}
		
		private void InitializeComponent()
		{
			this.Location = new Point(WebWalletInterface.FOLDERX,WebWalletInterface.FOLDERY);
			this.Size = new Size(WebWalletInterface.FOLDERW,WebWalletInterface.FOLDERH);
			
			this.tabControl = new TabControl();
			this.loginCards = new TabPage();
			this.creditCards = new TabPage();
			this.bankCards = new TabPage();
			this.personalCards = new TabPage();
			
			this.tabControl.Location = new Point(0,0);
			this.tabControl.Size = this.Size;
			
			this.loginCards.Location = new Point(4,22);
			this.loginCards.Text = "Login Cards";
			this.loginCards.Size = this.Size;
			this.logincardFolder = new LoginCardFolder(this);
			this.logincardFolder.Location = new Point(5,5);
			this.logincardFolder.Size = new Size(this.loginCards.Width-15,this.loginCards.Height-50);
			this.loginCards.Controls.Add(this.logincardFolder);
			
			this.creditCards.Location = new Point(4,22);
			this.creditCards.Text = "Credit Cards";
			this.creditCards.Size = this.Size;
			
			this.bankCards.Location = new Point(4,22);
			this.bankCards.Text = "Bank Accounts";
			this.bankCards.Size = this.Size;
			
			this.personalCards.Location = new Point(4,22);
			this.personalCards.Text = "Personal ID Cards";
			this.personalCards.Size = this.Size;
			
			this.tabControl.Controls.Add(this.loginCards);
			this.tabControl.Controls.Add(this.creditCards);
			this.tabControl.Controls.Add(this.bankCards);
			this.tabControl.Controls.Add(this.personalCards);
			
			this.tabControl.Multiline = true;
			this.tabControl.SelectedIndex = 0;
			
			this.Controls.Add(this.tabControl);
		}
		
		public void UpdateDisplay()
		{
			this.logincardFolder.UpdateDisplay();
		}
	}
}
