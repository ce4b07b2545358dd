using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using AxSHDocVw;
using mshtml;
using PrivacyGuard.AnnotationToolkit;
using PrivacyGuard.BackEndImpl;
using PrivacyGuard.ConfirmationToolkit;
using PrivacyGuard.IEBrowserSecurityToolkit;
using PrivacyGuard.IEBrowserToolkit;
using PrivacyGuard.PhishingAttacks;
using PrivacyGuard.PrivacyGuardUtils;
using PrivacyGuard.UserStudyToolkit;
using PrivacyGuard.WebWallet.InlineProtectionToolkit;
using PrivacyGuard.WebWallet.InlineProtectionToolkit.SensitiveData;
using PrivacyGuard.WebWallet.WebWalletToolkit.CardToolkit;

namespace PrivacyGuard
{
	/// <summary>
	/// The browser's main window: the browsing window with the bars around it, the Web Wallet,
	/// the annotation layer and the user study's e-mail inbox.
	/// </summary>
	public class IEBrowser : System.Windows.Forms.Form
	{
		public const int PAGEY = 91;
		public const int PAGEH = 626;
		public const string TUTORIAL = "tutorial/tutorial.html";
		public const string GOOGLESEARCH = "http://www.google.com/search?q=";

		private ReputationEvaluator reputationEvaluator;
		private SecureStorage secureStorage;
		private History history;
		private PhishingMonitor phishingmonitor;
		private WebpageAnalyzer webpageAnalyzer;
		private PhishingAttacks.ProtectedGroup protectedGroup;
		private ConfirmationTrigger confirmationTrigger;
		private AnnotationLayer annotationLayer;
		private System.Windows.Forms.Timer warningTimer;

		private AxWebBrowser browsingWindow;
		private Menubar menubar;
		private Toolbar toolbar;
		private PhishingAttacks.Addressbar addressbar;
		private Warningbar warningBar;
		private Reminderbar reminderbar;
		private PhishingAttacks.BrowsingPanel browsingPanel;
		private Statusbar statusbar;
		private WebWallet.WebWalletInterface webwallet;
		private EmailInbox emailInbox;
		private Form inboxWindow;

		private Thread annotationIconThread;
		private Thread annotationCharThread;
		private Thread reminderThread;

		public ReputationEvaluator ReputationEvaluator { get { return reputationEvaluator; } }
		public SecureStorage SecureStorage { get { return secureStorage; } }
		public History History { get { return history; } }
		public PhishingMonitor Phishingmonitor { get { return phishingmonitor; } }
		public WebpageAnalyzer WebpageAnalyzer { get { return webpageAnalyzer; } }
		public PhishingAttacks.ProtectedGroup ProtectedGroup { get { return protectedGroup; } }
		public AnnotationLayer AnnotationLayer { get { return annotationLayer; } }
		public System.Windows.Forms.Timer WarningTimer { get { return warningTimer; } }
		public Warningbar WarningBar { get { return warningBar; } }
		public PhishingAttacks.BrowsingPanel BrowsingPanel { get { return browsingPanel; } }
		public WebWallet.WebWalletInterface Webwallet { get { return webwallet; } }

		public IEBrowser()
		{
			reputationEvaluator = new ReputationEvaluator();
			secureStorage = new SecureStorage();
			history = new History();
			phishingmonitor = new PhishingMonitor(this);
			webpageAnalyzer = new WebpageAnalyzer();
			protectedGroup = new PhishingAttacks.ProtectedGroup(this);
			confirmationTrigger = new ConfirmationTrigger();
			annotationLayer = new AnnotationLayer();

			warningTimer = new System.Windows.Forms.Timer();
			warningTimer.Interval = 100;
			warningTimer.Tick += new EventHandler(warningTimer_Tick);
			warningTimer.Start();

			InitializeComponent();
		}

		private void InitializeComponent()
		{
			browsingWindow = new AxWebBrowser();
			browsingWindow.BeforeNavigate2 += new DWebBrowserEvents2_BeforeNavigate2EventHandler(browsingWindow_BeforeNavigate2);
			browsingWindow.NavigateComplete2 += new DWebBrowserEvents2_NavigateComplete2EventHandler(browsingWindow_NavigateComplete2);
			browsingWindow.DocumentComplete += new DWebBrowserEvents2_DocumentCompleteEventHandler(browsingWindow_DocumentComplete);

			menubar = new Menubar();
			menubar.Location = new Point(0, 0);
			toolbar = new Toolbar(this);
			toolbar.Location = new Point(0, menubar.Bottom);
			statusbar = new Statusbar();
			statusbar.Location = new Point(0, PAGEY + PAGEH);
			addressbar = new PhishingAttacks.Addressbar(this);
			addressbar.Location = new Point(0, PAGEY - addressbar.Height);
			addressbar.UpdateUrl("");
			warningBar = new Warningbar(this);
			reminderbar = new Reminderbar(PAGEY + Warningbar.FIXEDY);
			reminderbar.Location = new Point(0, reminderbar.HidePositionY);

			browsingPanel = new PhishingAttacks.BrowsingPanel(this);
			browsingPanel.SetBrowsingWindow(browsingWindow);
			browsingPanel.Controls.Add(browsingWindow);

			webwallet = new WebWallet.WebWalletInterface(this);
			webwallet.Hide();

			emailInbox = new EmailInbox(this);
			inboxWindow = new Form();
			inboxWindow.Text = "Inbox";
			inboxWindow.ClientSize = emailInbox.Size;
			inboxWindow.Controls.Add(emailInbox);
			inboxWindow.StartPosition = FormStartPosition.Manual;
			inboxWindow.Location = new Point(0, Screen.PrimaryScreen.WorkingArea.Bottom - inboxWindow.Height);

			// the first added stays on top
			Controls.Add(webwallet);
			Controls.Add(warningBar);
			Controls.Add(addressbar);
			Controls.Add(toolbar);
			Controls.Add(menubar);
			Controls.Add(reminderbar);
			Controls.Add(browsingPanel);
			Controls.Add(statusbar);

			ClientSize = new Size(1024, statusbar.Bottom);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			StartPosition = FormStartPosition.Manual;
			Location = new Point(0, 0);
			Text = "PrivacyGuard";
			annotationLayer.Owner = this; // stays above the browser
			UpdateLayout();
		}

		[STAThread]
		public static void Main()
		{
			Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
			Application.Run(new IEBrowser());
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			inboxWindow.Show(this);
			annotationLayer.Show();
			GoHome();
		}

		//////////////////////// the browsing window

		public AxWebBrowser GetBrowsingWindow()
		{
			return browsingWindow;
		}

		public Rectangle GetBrowsingWindowToScreen()
		{
			return browsingWindow.RectangleToScreen(browsingWindow.ClientRectangle);
		}

		public IHTMLDocument2 GetDocument()
		{
			return browsingWindow.Document as IHTMLDocument2;
		}

		// original: the domain of the page really loaded; else the domain that the address bar shows
		public string GetDomainName(bool original)
		{
			string domain = original ? IEUtil.GetDomainName(browsingWindow.LocationURL) : addressbar.GetDomainName();
			return domain == null ? "" : domain;
		}

		public string GetProtocol(bool original)
		{
			if (GetDomainName(original).Equals(""))
				return "";
			if (!original)
				return addressbar.GetProtocol();
			if (IEUtil.GetProtocolasPrefix(browsingWindow.LocationURL).Equals("https"))
				return "HyperText Transfer Protocol with Privacy";
			return "HyperText Transfer Protocol";
		}

		public string GetDomainDescription(string domain)
		{
			return reputationEvaluator.GetDomainDescription(domain);
		}

		public bool IsTutorUrl(string url)
		{
			return url.Equals(new Uri(Path.GetFullPath(TUTORIAL)).AbsoluteUri);
		}

		public bool IsLocalUrl(string url)
		{
			return url.StartsWith("file:");
		}

		public void GotoUrl(string url)
		{
			browsingWindow.Navigate(url);
		}

		public void GoHome()
		{
			emailInbox.GotoCurrentEmail();
		}

		public void GotoTutorial()
		{
			GotoUrl(TUTORIAL);
		}

		// removeAttack: the Web Wallet's own warnings first take away the simulated attack on the domain
		public void GotoSafePath(string domain, bool removeAttack)
		{
			if (removeAttack)
				phishingmonitor.RemoveAttack(domain);
			GotoUrl(IEUtil.GetUrl(domain));
		}

		public void GotoGooglesearch(string words)
		{
			GotoUrl(GOOGLESEARCH + Uri.EscapeDataString(words));
		}

		public void GetFocus()
		{
			browsingWindow.Focus();
		}

		public void SecureStatusbar(bool secure)
		{
			statusbar.Secure(secure);
		}

		//////////////////////// the Web Wallet

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.F2)
			{
				if (webwallet.Visible)
					WebWalletClose();
				else
				{
					webwallet.Show();
					webwallet.UpdateDisplay();
					UpdateLayout();
				}
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		public void WebWalletClose()
		{
			webwallet.Hide();
			UpdateLayout();
		}

		// The open wallet takes the place of the warning bar and the right of the page.
		private void UpdateLayout()
		{
			bool open = webwallet.Visible;
			warningBar.Visible = !open;
			reminderbar.Visible = !open;
			if (open)
				browsingPanel.Bounds = new Rectangle(0, PAGEY, webwallet.Left, PAGEH);
			else
				browsingPanel.Bounds = new Rectangle(0, PAGEY + Warningbar.FIXEDY, ClientSize.Width, PAGEH - Warningbar.FIXEDY);
			browsingPanel.UpdateDisplay(!open);
			protectedGroup.ForceHighlight(open);
			protectedGroup.UpdateHighlight(GetDocument());
		}

		//////////////////////// browser events

		// A login form that the wallet filled is submitted: keep its new card where asked to.
		private void browsingWindow_BeforeNavigate2(object sender, DWebBrowserEvents2_BeforeNavigate2Event e)
		{
			LoginToken token = webwallet.InputInterface.DataSubmission as LoginToken;
			if (token == null || token != protectedGroup.GetFocusedRequest() || token.Id == null || token.Passwords.Count == 0)
				return;
			if (webwallet.InputInterface.DataCard is NewLoginCard && webwallet.SaveCard())
				secureStorage.AddtoLookupTable(GetDomainName(false), GetDomainName(true),
					(token.Id as IHTMLInputElement).value,
					(((LoginToken.Password)token.Passwords[0]).PasswordValue as IHTMLInputElement).value);
		}

		private void browsingWindow_NavigateComplete2(object sender, DWebBrowserEvents2_NavigateComplete2Event e)
		{
			addressbar.UpdateUrl(browsingWindow.LocationURL);
		}

		private void browsingWindow_DocumentComplete(object sender, DWebBrowserEvents2_DocumentCompleteEvent e)
		{
			IHTMLDocument2 doc = GetDocument();
			HTMLDocumentEvents2_Event events = (HTMLDocumentEvents2_Event)doc;
			events.onmousedown += new HTMLDocumentEvents2_onmousedownEventHandler(document_onmousedown);
			events.onmousemove += new HTMLDocumentEvents2_onmousemoveEventHandler(document_onmousemove);
			events.onkeypress += new HTMLDocumentEvents2_onkeypressEventHandler(document_onkeypress);
			events.onclick += new HTMLDocumentEvents2_onclickEventHandler(document_onclick);

			protectedGroup.FormProtectedGroup(doc, webwallet.Visible);

			PhishingConfig.ATTACKTYPE type = phishingmonitor.GetPhishingType(GetDomainName(true));
			if (type == PhishingConfig.ATTACKTYPE.FAKEWW)
				browsingPanel.AddWebWallet();
			else
				browsingPanel.RemoveWebWallet();
			if (type == PhishingConfig.ATTACKTYPE.IMAGEMAP && protectedGroup.PasswordInput != null)
				browsingPanel.AddOnlineKeyBoard(protectedGroup.PasswordInput);
			else
				browsingPanel.RemoveOnlineKeyBoard();
			UpdateLayout();

			reminderbar.Showbar = protectedGroup.GetFocusedRequest() != null;
			if (reminderbar.NeedUpdate() && (reminderThread == null || !reminderThread.IsAlive))
			{
				reminderThread = new Thread(new ThreadStart(reminderbar.UpdateLocation));
				reminderThread.Start();
			}

			if (webwallet.Visible)
				webwallet.UpdateDisplay();

			if (type == PhishingConfig.ATTACKTYPE.FAKESUG && !phishingmonitor.AcknowledgeIP)
				new SuggestionForm(this).Show();
		}

		//////////////////////// document events

		private void document_onmousedown(IHTMLEventObj e)
		{
			Point p = browsingWindow.PointToScreen(new Point(e.clientX, e.clientY));
			AnimationIcon aicon = IEUtil.FormAnimationIcon(warningBar, browsingWindow, p);
			if (aicon == null)
				return;
			warningBar.ActivateHighlight();
			if (annotationLayer.AnimationIcon == null)
				annotationLayer.AnimationIcon = aicon;
			else
				annotationLayer.AnimationIcon.UpdateIcon(aicon);
			if (annotationIconThread == null || !annotationIconThread.IsAlive)
			{
				annotationIconThread = new Thread(new ThreadStart(annotationLayer.DisplayAnimationIcon));
				annotationIconThread.Start();
			}
		}

		private void document_onmousemove(IHTMLEventObj e)
		{
			protectedGroup.InlineHighlight(e.clientX, e.clientY);
		}

		private bool document_onkeypress(IHTMLEventObj e)
		{
			if (e.keyCode < 32)
				return true;
			AnimationChar achar = IEUtil.FormAnimationChar(browsingWindow, ((char)e.keyCode).ToString());
			if (achar == null)
				return true;
			warningBar.ActivateHighlight();
			if (annotationLayer.AnimationChar == null)
				annotationLayer.AnimationChar = achar;
			else
				annotationLayer.AnimationChar.UpdateChar(achar);
			if (annotationCharThread == null || !annotationCharThread.IsAlive)
			{
				annotationCharThread = new Thread(new ThreadStart(annotationLayer.DisplayAnimationChar));
				annotationCharThread.Start();
			}
			return true;
		}

		// the password confirmation may stop the click
		private bool document_onclick(IHTMLEventObj e)
		{
			return confirmationTrigger.ContinueProcess(this, e.srcElement);
		}

		private void warningTimer_Tick(object sender, EventArgs e)
		{
			warningBar.UpdateHighlight();
		}
	}
}
