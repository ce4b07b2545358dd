/*
 * Supplies the common layout for a wallet card: a title area naming the card, its domain and a
 * reputation-coloured description link, above a scrolling value area that each derived card fills.
 * Derived cards provide the title, the domain and the value rows, and use the shared bridge to
 * link their controls to page fields. Callers construct a card and then call Initialization, which
 * sizes the panel and builds both areas.
 */
namespace PrivacyGuard.WebWallet.WebWalletToolkit.CardToolkit 
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using PrivacyGuard.WebWallet.InlineProtectionToolkit.SensitiveData;
    using static PrivacyGuard.BackEndImpl.ReputationEvaluator;
	
	public abstract class Card : Panel
	{
		/// <summary>
		/// Row height of one label or field in the value area; INTERENTRYH is the extra gap after
		/// each label-and-field pair.
		/// </summary>
		public const int ENTRYH = 15;
		public const int INTERENTRYH = 5;
		public const int LABELW = 220;
		public const int TITLEX = 0;
		public const int TITLEY = 0;
		public const int TITLEW = 230;
		public const int TITLEH = 65;
		public const int VALUEX = 0;
		public const int VALUEY = 65;
		public const int VALUEW = 230;
		public const int VALUEH = 80;
		private Panel titleArea;
		private Label title;
		protected Label domain;
		protected DomainDescription description;
		private bool isTrusted;
		protected Panel valueArea;
		
		protected DataInputInterface parent;
		protected LoginToken requestToken;
		protected CardPageBridge bridge;
		protected IEBrowser browser;
		
		public bool IsTrusted
		{
			get { return this.isTrusted;}
		}
		
		/// <summary>
		/// Only stores its inputs and does no layout here, because the abstract builders read
		/// fields that derived constructors set after this one returns, such as StoredLoginCard's
		/// domain name.
		/// </summary>
		public Card(LoginToken t, CardPageBridge g, IEBrowser b)
		{
			requestToken = t;
			bridge = g;
			browser = b;
			parent = browser.Webwallet.InputInterface;
		}
		
		//The title, domain and value information are formed in this method
		//The valueArea of the panel is left to the derived class to implement
		public void Initialization()
		{
			this.Location = new System.Drawing.Point(0, 0);
			this.Size = new System.Drawing.Size(DataInputInterface.CARDW,DataInputInterface.CARDH);
			this.BackColor = Color.White;
			this.BorderStyle = BorderStyle.FixedSingle;
			
			titleArea = new Panel();
			titleArea.Location = new System.Drawing.Point(TITLEX,TITLEY);
			titleArea.Size = new Size(TITLEW,TITLEH);
			
			valueArea = new Panel();
			valueArea.Location = new System.Drawing.Point(VALUEX,VALUEY);
			valueArea.Size = new Size(VALUEW,VALUEH);
            // AutoScroll lets derived cards add rows past the 80-pixel height, which the view then
            // scrolls.
            valueArea.AutoScroll = true;
            
			this.Controls.Add(titleArea);
			this.Controls.Add(valueArea);
			
			FormTitleArea();
			FormValueArea();
			
		}
		
		//form three labels in the title area
		//abstract method is to give title of the card
		protected abstract String GetCardTitle();
		
		//the domain can differ even for the same card object(as credit card card can either have savingsbond.gov as
		//at issuer or creditcard.com as its home broker
		public abstract String GetCardDomain();
		
		protected abstract void FormValueArea();
		
		protected void FormTitleArea()
		{
			// Rows stack at y 0, 20 and 35, so the three labels fill 50 of the 65-pixel title
			// area.
			title = new Label();
			title.Location = new System.Drawing.Point(0, 0);
			title.Size = new Size(TITLEW,20);
			title.Text = GetCardTitle();
			title.Font = new Font("Tahoma",9,FontStyle.Bold);
			title.TextAlign = ContentAlignment.MiddleCenter;
			
			domain = new Label();
			domain.Location = new System.Drawing.Point(0, 20);
			domain.Size = new Size(TITLEW,ENTRYH);
			domain.Text = GetCardDomain();
			domain.Font = new Font("Tahoma",domain.Font.Size);
			domain.TextAlign = ContentAlignment.MiddleCenter;
			
			description = new DomainDescription(GetCardDomain());
			description.Location = new System.Drawing.Point(0, 35);
			description.Size = new Size(TITLEW,ENTRYH);
			description.Text = browser.GetDomainDescription(GetCardDomain());
			description.Font = new Font("Tahoma",description.Font.Size);
			description.TextAlign = ContentAlignment.MiddleCenter;
			description.LinkClicked += new LinkLabelLinkClickedEventHandler(this.description_LinkClicked);
			
			// Trust comes from the browser's reputation record for the domain. It colours the
			// link, red and bold when untrusted and blue otherwise, and is exposed through
			// IsTrusted.
			ReputationRecord record = browser.ReputationEvaluator.GetReputationRecord(GetCardDomain());
			isTrusted = record.IsTrustedSite();
			
			if (!isTrusted)
			{
				description.LinkColor = Color.Red;
				description.Font = new Font("Tahoma",description.Font.Size, FontStyle.Bold);
			}
			else
			{
				description.LinkColor = Color.Blue;
				description.Font = new Font("Tahoma",description.Font.Size);
			}
			
			titleArea.Controls.Add(title);
			titleArea.Controls.Add(domain);
			titleArea.Controls.Add(description);
		}
		
		/// <summary>
		/// Hands the clicked DomainDescription to the wallet so it can show the site report for
		/// that domain.
		/// </summary>
		private void description_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			this.browser.Webwallet.ShowSiteReport(sender as DomainDescription);
		}
	}
}
