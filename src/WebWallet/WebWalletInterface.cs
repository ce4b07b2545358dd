/*
 * Right-hand panel that holds a title bar, a data input interface, an error interface and a card
 * folder, each built with this panel as its owner. UpdateDisplay shows and refreshes the input and
 * the folder. If the input then has no DataSubmission, the input is replaced by the error
 * interface. Picking a login card switches back to the input. Site report requests open a
 * SiteReportBox whose right edge sits at the requesting control's top-left corner. Close and
 * SaveCard are handed on to the browser and the input interface.
 */
using System.Drawing;
using System.Windows.Forms;
using PrivacyGuard.WebWallet.WebWalletToolkit;

namespace PrivacyGuard.WebWallet
{
	public class WebWalletInterface : Panel
	{
		//properties
		public const string FONTNAME = "Tahoma";
		public const int INTERH = 10;
		public const int BORDER = 5;

		public const int TITLEY = 0;
		public const int TITLEH = 40;

		public const int INPUTFACEX = 10;
		public const int INPUTFACEY = 50;
		public const int INPUTFACEW = 230;
		public const int INPUTFACERH = 265;
		public const int INPUTFACEMH = 571;

		public const int FOLDERX = 5;
		public const int FOLDERY = 325;
		public const int FOLDERW = 240;
		public const int FOLDERH = 296;

		//local display
		private IEBrowser browser; //behind
		public IEBrowser Browser
		{
			get => browser;
		}

		//titlebar
		private PrivacyGuard.WebWallet.WebWalletToolkit.Titlebar titlebar;
		//input interface
		private PrivacyGuard.WebWallet.WebWalletToolkit.DataInputInterface inputInterface;
		public PrivacyGuard.WebWallet.WebWalletToolkit.DataInputInterface InputInterface
		{
			get => inputInterface;
		}
		//shown in place of the input interface where no login form is detected
		private PrivacyGuard.WebWallet.WebWalletToolkit.ErrorInterface errorInterface;
		//card folder
		private PrivacyGuard.WebWallet.WebWalletToolkit.CardFolder cardfolder;
		public PrivacyGuard.WebWallet.WebWalletToolkit.CardFolder Cardfolder
		{
			get => cardfolder;
		}

		//--------------------------------------------
		public WebWalletInterface(IEBrowser b)
		{
			browser = b;
			InitializeComponent();
		}

		/// <summary>
		/// X 774 plus width 250 puts the panel's right edge at x 1024.
		/// </summary>
		private void InitializeComponent()
		{
			this.Location = new Point(774, IEBrowser.PAGEY);
			this.Size = new Size(250, IEBrowser.PAGEH);

			titlebar = new PrivacyGuard.WebWallet.WebWalletToolkit.Titlebar(this);
			inputInterface = 
				new PrivacyGuard.WebWallet.WebWalletToolkit.DataInputInterface(this);
			cardfolder = 
				new PrivacyGuard.WebWallet.WebWalletToolkit.CardFolder(this);
			errorInterface =
				new PrivacyGuard.WebWallet.WebWalletToolkit.ErrorInterface(this);
			inputInterface.Location = new Point(INPUTFACEX, INPUTFACEY);
			cardfolder.LogincardFolder.SelectedIndexChanged += new System.EventHandler(cardfolder_SelectedIndexChanged);
			this.Controls.Add(titlebar);
			this.Controls.Add(errorInterface);
			this.Controls.Add(inputInterface);
			this.Controls.Add(cardfolder);
		}

		public void UpdateDisplay()
		{
			inputInterface.Show();
			// The height is reset to INPUTFACERH (265) on every update, before the input refreshes
			// its contents.
			inputInterface.Size = new Size(INPUTFACEW, INPUTFACERH);
			inputInterface.UpdateDisplay();
			cardfolder.Show();
			cardfolder.UpdateDisplay();
			// Checked after the refresh, so it reflects the current page; the card folder stays
			// shown in both cases.
			if (inputInterface.DataSubmission == null)
			{
				inputInterface.Hide();
				errorInterface.UpdateDisplay();
				errorInterface.Show();
			}
			else
				errorInterface.Hide();
		}

		// a card picked from the folder takes the place of the error interface
		private void cardfolder_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			errorInterface.Hide();
			inputInterface.Show();
		}


		public void Close()
		{
			browser.WebWalletClose();
		}

		public void Submit()
		{
			// Submitting only redraws, through UpdateDisplay.
			UpdateDisplay();
		}

		public void ShowSiteReport( 
			PrivacyGuard.WebWallet.WebWalletToolkit.DomainDescription sender )
		{
			// The sender's client area in screen coordinates. Its top-left corner becomes the
			// report box's anchor, so the box opens to the left of the sender.
			Rectangle r = sender.RectangleToScreen( sender.ClientRectangle );
			Point tr = new Point(r.Left, r.Top );
			if ( sender.Domain != null )
			{
				SiteReportBox sbox = new SiteReportBox(browser,sender.Domain, tr);
				sbox.Show();
			}
		}

		public void ShowSiteComparison(			
			PrivacyGuard.WebWallet.WebWalletToolkit.DomainComparison sender )
		{
			Rectangle r = sender.RectangleToScreen( sender.ClientRectangle );
			Point tr = new Point(r.Left, r.Top );

			// A box opens only when both domains are known.
			if ( sender.Domain1 != null && sender.Domain2 != null )
			{
				SiteReportBox sbox = new SiteReportBox(browser, sender.Domain1, sender.Domain2,tr);
				sbox.Show();
			}
		}

		////////////
		public bool SaveCard() 
		{
			// The result comes straight from the input interface.
			return inputInterface.SaveCard();
		}

	}
}
