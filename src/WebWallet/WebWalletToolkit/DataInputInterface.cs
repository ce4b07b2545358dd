using System;
using System.Drawing;
using PrivacyGuard;
using System.Windows.Forms;
using PrivacyGuard.WebWallet.InlineProtectionToolkit.SensitiveData;
using PrivacyGuard.WebWallet.WebWalletToolkit.CardToolkit;
using System.Threading;

namespace PrivacyGuard.WebWallet.WebWalletToolkit
{
	/// <summary>
	/// This class handles the display of the new or known login or personal data card (credential store card). When data submission is detected,
	/// this class shows the matching card inside the parent web wallet interface until a request to change this card takes place.
	/// </summary>
	public class DataInputInterface : Panel
	{
		// Int variables defining the size of the interface
		public const int INTERH = 10;

		public const int CARDX = 0;
		public const int CARDY = 0;
		public const int CARDW = 230;
		public const int CARDH = 145;

		public const int SAVEX = 0;
		public const int SAVEY = 155;
		public const int SAVEW = 230;
		public const int SAVEH = 30;

		public const int OKBUTTONX = 40;
		public const int CANCELBUTTONX = 140;
		public const int BUTTONRY = CARDH + SAVEH + 20;
		public const int BUTTONW = 70;
		public const int BUTTONH = 20;
		public const int BUTTONMY = SECONDY + SECONDH + 10;

		public const int SECONDX = 0;
		public const int SECONDY = CARDH + SAVEH + 20;
		public const int SECONDW = 230;
		public const int SECONDH = 346;

		public enum SECONDDISPLAY{ CHOOSING, CONFIRMING, CONFIRMING2, DND}

		// Interface parent and data.
		private WebWalletInterface parentInterface;
		private IEBrowser browser;

		private bool onlyConfirm = false;

		// data card and associated styles
		private Panel dataCard;
		private CheckBox savePrompt;
		private Button okButton;
		private Button cancelButton;

		// Secondary interface panel and layout
		private Panel secondaryInterface;

		// drag and drop interface
		private DnDDirectionInterface dndDirection;

		// layout for confirming information display
		private ConfirmingInterface confirmingInterface;
		private ConfirmingInterface2 confirmingInterface2;

		// layout for credential selection list
		private ChoosingInterface choosingInterface;

		// page procession
		private SensitiveData dataSubmission;
		private CardPageBridge bridge;


		/// <summary>
		/// The only constructor for DataInputInterface Class.
		/// </summary>
		public DataInputInterface(WebWalletInterface p)
		{
			this.parentInterface = p;
			this.browser = p.Browser;

			bridge = new CardPageBridge();

			savePrompt = new CheckBox();
			okButton = new Button();
			cancelButton = new Button();

			dataCard = new Panel();

			// Secondary display
			secondaryInterface = new Panel();
			secondaryInterface.Location = new System.Drawing.Point(SECONDX, SECONDY);
			secondaryInterface.Size = new System.Drawing.Size( SECONDW, SECONDH);
			secondaryInterface.Hide();

			choosingInterface = new ChoosingInterface(this);
			confirmingInterface = new ConfirmingInterface(this.parentInterface);
			confirmingInterface2 = new ConfirmingInterface2(this);
			dndDirection = new DnDDirectionInterface();

			this.secondaryInterface.Controls.Add(this.choosingInterface);
			this.secondaryInterface.Controls.Add(this.confirmingInterface);
			this.secondaryInterface.Controls.Add(this.confirmingInterface2);
			this.secondaryInterface.Controls.Add(this.dndDirection);

			// Arrange controls
			this.Controls.Add(this.secondaryInterface);
			this.Controls.Add(this.savePrompt);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.dataCard);

			InitializeComponent();
		}

		/// <summary>
		/// Initialize all the components.
		/// </summary>
		private void InitializeComponent()
		{
			// Set Layout
			this.Location = new Point(INTERH, WebWalletInterface.INPUTFACEY);
			this.Size = new Size(230, BUTTONRY + BUTTONH + 50);

			// Card layout
			this.dataCard.Location = new Point(CARDX, CARDY);
			this.dataCard.Size = new Size(CARDW, CARDH);

			// Search Willingness
			this.savePrompt.Text = "Save this new card into the Web Wallet if it is accepted by the web site.";
			this.savePrompt.Location = new Point(SAVEX, SAVEY);
			this.savePrompt.Size = new Size(SAVEW, SAVEH);
			this.savePrompt.Checked = true;

			this.okButton.Location = new Point(OKBUTTONX, SECONDY);
			this.okButton.Size = new Size(BUTTONW, BUTTONH);
			this.okButton.Click += new EventHandler(okButton_Click);

			// Cancel Button
			this.cancelButton.Text = "Back";
			this.cancelButton.Location = new Point(CANCELBUTTONX, SECONDY);
			this.cancelButton.Size = new Size(BUTTONW, BUTTONH);
			this.cancelButton.Click += new EventHandler(cancelButton_Click);

			// Initially set hide
			this.dataCard.Hide();
			this.savePrompt.Hide();
			this.okButton.Hide();
			this.cancelButton.Hide();
			this.secondaryInterface.Hide();
		}

		/// <summary>
		/// This function implements a check to the login token request detected by InlinePotection-> LoginProtectionTag. It draws the card with interaction with the 
		/// SecureStorage object in the Browser Group.
		/// </summary>
		public void UpdateDisplay()
		{			
			// If the attack is phishing into the web wallet, do not display
			bridge.Reset();
			secondaryInterface.Hide();

			if (browser.Phishingmonitor.GetPhishingType(browser.GetDomainName(true)) == PrivacyGuard.PhishingAttacks.PhishingConfig.ATTACKTYPE.FAKEWW)
				dataSubmission = null;
			else
				dataSubmission = browser.ProtectedGroup.GetFocusedRequest();

			if (dataSubmission != null)
			{
				// Login protection request
				if (dataSubmission is LoginToken)
				{
					this.Controls.Remove(this.dataCard);
					dataCard = null;
						
					dataCard = FormLoginCard(dataSubmission as LoginToken);

					(dataCard as Card).Initialization();

					this.Controls.Add(this.dataCard);
						
					if (dataCard is NewLoginCard)
						ShowNewCard(false);
					else	// matched with stored
						ShowStoredCard();
				}
			}
		}

		/// <summary>
		/// Select the credential to display as login card
		/// </summary>
		/// <param name="t">The LoginToken instance extracted</param>
		/// <returns>Card selected</returns>
		private Card FormLoginCard(LoginToken t)
		{
			Card card = null;
			
			// token extracted
			PrivacyGuard.BackEndImpl.SecureStorage.LoginToken token;
			string domain = browser.GetDomainName(false);

			token = browser.SecureStorage.ContainsLoginRecord(domain, "");

			if (token == null)	// No credential stored, display new card
				card = new NewLoginCard(dataSubmission as LoginToken, bridge, browser);
			else	// stored login card
				card = new StoredLoginCard(token, domain, dataSubmission as LoginToken, bridge,browser);

			return card;
		}


		/// <summary>
		/// Called by the browser to change the NewLoginCard behind the data input interface.
		/// </summary>
		public void SwitchNewLoginCard()
		{
			bridge.Reset();
			secondaryInterface.Hide();

			this.Controls.Remove(this.dataCard);
			dataCard = null;

			// Get a new card clone.
			if(dataSubmission != null)
				dataCard = new NewLoginCard(dataSubmission as LoginToken, bridge, browser);
			else
				dataCard = new NewLoginCard(null, bridge, browser);

			(dataCard as Card).Initialization();

			this.Controls.Add(this.dataCard);

			ShowNewCard(false);
		}


		/// <summary>
		/// Called from the BrowserTabs->HistoryChanged event
		/// </summary>
		public void SwitchStoredLoginCard(string domain)
		{
			// If target card is already there
			if (this.dataCard != null && this.dataCard is StoredLoginCard && (this.dataCard as StoredLoginCard).GetCardDomain().Equals(domain))
			{
				if(!dataCard.Visible)
					ShowStoredCard();
			}
			else
			{
				bridge.Reset();
				secondaryInterface.Hide();

				this.Controls.Remove(this.dataCard);
				dataCard = null;

				// Get a new card clone.
				if(dataSubmission != null)
					dataCard = new StoredLoginCard(browser.SecureStorage.ContainsLoginRecord(domain, ""), domain, dataSubmission as LoginToken, bridge, browser);
				else
					dataCard = new StoredLoginCard(browser.SecureStorage.ContainsLoginRecord(domain, ""), domain, null, bridge, browser);

				(dataCard as Card).Initialization();

				this.Controls.Add(this.dataCard);

				ShowStoredCard();
			}
		}

		// Event handler for "yesButton_Click"
		private void yesButton_Click(object sender, System.EventArgs e)
		{
			ShowSecondaryInterface(SECONDDISPLAY.CONFIRMING, true);
		}

		// Event handler for "noButton_Click"
		private void noButton_Click(object sender, EventArgs e)
		{
			ShowSecondaryInterface(SECONDDISPLAY.CONFIRMING2, true);
		}

		// Event handler for "okButton_Click"
		private void okButton_Click(object sender, System.EventArgs e)
		{
			string b_text = (sender as Button).Text;

			// "Continue" is pressed
			if (b_text.Equals("Continue"))
				ShowSecondaryInterface(SECONDDISPLAY.CHOOSING, true);
			// "Fill in" is pressed after selection, record showing or associated window showing
			else if (b_text.Equals("Fill in"))
			{
				if (!secondaryInterface.Visible)
					FillinNewCard();
				else if (choosingInterface.Visible)
				{
					if (!choosingInterface.SelectionMatch())	// mismatch
						ShowSecondaryInterface(SECONDDISPLAY.CONFIRMING, true);
					else if (choosingInterface.SelectionTrusted())	// web reliable
						FillinNewCard();
					else
						ShowSecondaryInterface(SECONDDISPLAY.CONFIRMING2, true);
				}
				else if (confirmingInterface2.Visible)	// if viewing 2nd confirming, directly fill in
					FillinNewCard();
			}
		}
		// Event handler for "cancelButton_Click"
		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			// If canceled choosing other card, go back to yes nor button
			if (this.choosingInterface.Visible)
			{
				HideSecondaryInterface();
				ShowNewCard(false);
			}
			else if (this.confirmingInterface.Visible)
			{
				ShowSecondaryInterface(SECONDDISPLAY.CHOOSING, false);
			}
			else if (this.confirmingInterface2.Visible)
			{
				ShowSecondaryInterface(SECONDDISPLAY.CHOOSING, false);
			}
			else if (this.dndDirection.Visible)
			{
				HideSecondaryInterface();
				ShowNewCard(false);
			}
		}

		/// <summary>
		/// This function animates the submission, including, shrink credential card, highlight the input field,
		/// fill in the fileds, return result to the browser.
		/// </summary>
		public void Submit()
		{
			if (dataSubmission != null && !bridge.HasSubmit)
			{
				Thread t = new Thread(new ThreadStart(AnimateSubmit));
				t.Start();
			}
		}
		/// <summary>
		/// Start Animation and finish paste into web page,
		/// Return the new text box information
		/// </summary>
		public void FillinNewCard()
		{
			if (dataSubmission != null)		// If valid new card
			{
				if (!secondaryInterface.Visible)		// No need for second interface, directly fill
					Submit();
				else				// Need drag and drop
				{
					Submit();
					HideSecondaryInterface();

					ShowNewCard(true);
				}
			}
			else	// No data submission available event
				ShowSecondaryInterface(SECONDDISPLAY.DND, true);
		}

		/// <summary>
		/// Dynamically animates the autofilling process, by highlighting the input field and dynamically
		/// transform the the card until it disolves into the web page. Apply the animator class from the annotation classes.
		/// </summary>
		private void AnimateSubmit()
		{
			// Calculate transition
			Thread.Sleep(100);

			// Form start, read on the thread that owns the card and the page
			Rectangle cardRect = Rectangle.Empty, browserRect = Rectangle.Empty, fieldRect = Rectangle.Empty;
			this.Invoke(new MethodInvoker(delegate
			{
				cardRect = this.dataCard.RectangleToScreen(this.dataCard.ClientRectangle);

				browserRect = browser.GetBrowsingWindowToScreen();
				fieldRect = browser.ProtectedGroup.GetFocusedRectangle();
			}));

			Rectangle fieldScreenRect = new Rectangle(
				browserRect.Left + fieldRect.Left,
				browserRect.Top + fieldRect.Top,
				fieldRect.Width,
				fieldRect.Height);

			// Call annotation layer function
			browser.AnnotationLayer.DisplayDataFilling(cardRect, fieldScreenRect);

			// Fill
			this.Invoke(new MethodInvoker(this.bridge.Submit));
		}

		/// <summary>
		/// Show one of the extention panel.
		/// </summary>
		/// <param name="sd">Displayed part</param>
		public void ShowSecondaryInterface(SECONDDISPLAY sd, bool update)
		{
			this.secondaryInterface.Show();
			this.parentInterface.Cardfolder.Hide();

			// Set height
			this.Size = new Size(this.Width, BUTTONMY + BUTTONH);

			switch (sd)
			{
				case SECONDDISPLAY.CHOOSING:
		
					this.choosingInterface.Show();
					this.confirmingInterface.Hide();
					this.confirmingInterface2.Hide();
					this.dndDirection.Hide();

					this.okButton.Show();
					this.cancelButton.Show();

					if (update)
					{
						this.choosingInterface.UpdateDisplay(true);

						this.okButton.Location = new Point(OKBUTTONX, BUTTONMY);
						this.okButton.Text = "Fill in";
						this.okButton.Enabled = false;

						this.cancelButton.Location = new Point(CANCELBUTTONX, BUTTONMY);
						this.cancelButton.Text = "Cancel";
						this.cancelButton.Show();
					}
					break;

				case SECONDDISPLAY.CONFIRMING:

					this.choosingInterface.Hide();
					this.confirmingInterface.Show();
					this.confirmingInterface2.Hide();
					this.dndDirection.Hide();

					this.confirmingInterface.UpdateDisplay(choosingInterface.GetSelectedEntry().Domainname,
						choosingInterface.GetActualEntry().Domainname);

					this.okButton.Hide();

					this.cancelButton.Location = new Point(CANCELBUTTONX, BUTTONMY);
					this.cancelButton.Text = "Back";
					this.cancelButton.Show();
					break;

				case SECONDDISPLAY.CONFIRMING2:
					this.choosingInterface.Hide();
					this.confirmingInterface.Hide();
					this.confirmingInterface2.Show();
					this.dndDirection.Hide();
					
					this.confirmingInterface2.UpdateDisplay();

					this.okButton.Show();
					this.okButton.Text = "Fill in";

					this.cancelButton.Location = new Point(CANCELBUTTONX, BUTTONMY);
					this.cancelButton.Text = "Back";
					this.cancelButton.Show();

					break;
				case SECONDDISPLAY.DND:
					this.choosingInterface.Hide();
					this.confirmingInterface.Hide();
					this.confirmingInterface2.Hide();
					this.dndDirection.Show();
					
					this.okButton.Hide();

					this.cancelButton.Location = new Point(CANCELBUTTONX, BUTTONMY);
					this.cancelButton.Text = "Cancel";

					this.cancelButton.Show();

					break;

				default:
					this.choosingInterface.Hide();
					this.confirmingInterface.Hide();
					this.confirmingInterface2.Hide();
					this.dndDirection.Hide();
					this.okButton.Hide();
					this.cancelButton.Hide();
					break;
			}
		}


		/// <summary>
		/// Hide the secondary interface part
		/// </summary>
		public void HideSecondaryInterface()
		{
			this.secondaryInterface.Hide();
			this.Size = new Size(this.Width, BUTTONRY + BUTTONH + 50);

			this.parentInterface.Cardfolder.Show();
		}
		/// <summary>
		/// Show only the confirming part of the secondary interface.
		/// </summary>
		public void ShowSecondaryInterfaceAsOnlyConfirm(string intend, string actual)
		{
			this.onlyConfirm = true;

			this.secondaryInterface.Show();
			this.dataCard.Hide();

			this.savePrompt.Hide();
			this.okButton.Hide();
			this.cancelButton.Hide();

			this.Location = new Point(0, this.Location.Y);
			this.Size = new System.Drawing.Size(250, BUTTONRY + BUTTONH + 50);
			this.secondaryInterface.Location = new System.Drawing.Point(0, 0);
			this.secondaryInterface.Size = this.Size;

			this.choosingInterface.Hide();
			this.confirmingInterface.Size = this.secondaryInterface.Size;
			this.confirmingInterface.Show();
			this.dndDirection.Hide();

			this.confirmingInterface.UpdateDisplay(intend, actual);

			this.parentInterface.Cardfolder.Show();
		}

		/// <summary>
		/// Restore to normal card window size.
		/// </summary>
		public void RestoreSecondaryInterfaceAsOnlyConfirm()
		{
			this.onlyConfirm = false;
			this.Location = new Point(INTERH, this.Location.Y);
			this.Size = new System.Drawing.Size(230, BUTTONRY + BUTTONH + 50);
			
			this.secondaryInterface.Location = new System.Drawing.Point(SECONDX, SECONDY);
			this.secondaryInterface.Size = new System.Drawing.Size(SECONDW, SECONDH);

			this.confirmingInterface.Size = this.secondaryInterface.Size;
		}

		/// <summary>
		/// Enable the okButton. Called when the webpage is fully loaded in case the DOM does not detect the
		/// existance of sensitive textfield.
		/// </summary>
		public void EnableOKButton()
		{
			this.okButton.Enabled = true;
		}

		public void ShowNewCard(bool after)
		{
			this.dataCard.Show();
			this.savePrompt.Show();

			this.okButton.Location = new Point(OKBUTTONX, BUTTONRY);
			this.okButton.Enabled = true;
			this.okButton.Show();

			this.cancelButton.Location = new Point(CANCELBUTTONX, BUTTONRY);
			this.cancelButton.Hide();

			// If the target card has been launched before, unable to change identity.
			if ((this.dataCard as Card).IsTrusted && this.InHistory((this.dataCard as Card).GetCardDomain()))
				this.okButton.Text = "Fill in";
			else		// not sure about it, prompt older user to do drag and drop
				this.okButton.Text = "Continue";

			if(!after)
				this.bridge.ClearPage();
		}

		/// <summary>
		/// Display the stored login card.
		/// </summary>
		private void ShowStoredCard()
		{
			dataCard.Show();

			this.savePrompt.Hide();

			this.okButton.Location = new Point(OKBUTTONX, BUTTONRY);
			this.okButton.Enabled = true;
			this.okButton.Hide();

			this.cancelButton.Location = new Point(CANCELBUTTONX, BUTTONRY);
			this.cancelButton.Hide();

			if (dataSubmission != null)
				HideSecondaryInterface();
			else
			{
				ShowSecondaryInterface(SECONDDISPLAY.DND, true);
				this.cancelButton.Show();
			}

			// auto-fill in since the bridge knows the conflit
			if (this.parentInterface.Visible)
				Submit();
		}

		/// <summary>
		/// Called from the BrowserTabs->HistoryChanged event when conflicting with the DND dialog. Will switch to the one intended filled
		/// into the page.
		/// </summary>
		public void SwitchConflictedStoredCard(string domain)
		{
			SwitchStoredLoginCard(domain);
			this.savePrompt.Show();
		}

		public WebWalletInterface ParentInterface
		{
			get
			{
				return this.parentInterface;
			}
		}

		public IEBrowser Browser
		{
			get
			{
				return this.browser;
			}
		}

		/// <summary>
		/// Return the current displayed card.
		/// </summary>
		public Card DataCard
		{
			get
			{
				return this.dataCard as Card;
			}
			set
			{
				this.dataCard = value;
			}
		}

		/// <summary>
		/// The interface for drag & drop
		/// </summary>
		public DnDDirectionInterface DndDirection
		{
			get
			{
				return this.dndDirection;
			}
		}

		public bool SaveCard()
		{
			return this.savePrompt.Checked;
		}

		public bool OnlyConfirm
		{
			get
			{
				return this.onlyConfirm;
			}
		}

		public bool InHistory(string domain)
		{
			return this.browser.History.InHistory(domain);
		}

		public SensitiveData DataSubmission
		{
			get
			{
				return dataSubmission;
			}
		}
	}
	
}
