/*
 * Builds a 250x590 side panel with a title bar, an entry card for the login request focused in the
 * browser, and a tabbed folder of saved login card names. Nearly every child control sends its
 * mouse-down to WebWalletInterface_MouseDown, which checks whether the press landed on an
 * indicator in the browser's warning bar and, if so, runs an icon animation on a background
 * thread. Key presses in the card's text boxes animate the typed character toward the centre of
 * the browsing panel. Pressing "Fill in" plays a filling animation from the card to the focused
 * page field, then submits the card values through a bridge that links each text box to a page
 * element.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using mshtml;
using System.Threading;
using PrivacyGuard.PrivacyGuardUtils;
using PrivacyGuard.WebWallet.InlineProtectionToolkit.SensitiveData;
using PrivacyGuard.WebWallet.WebWalletToolkit;
using PrivacyGuard.WebWallet.WebWalletToolkit.CardToolkit;
using PrivacyGuard.AnnotationToolkit;

namespace PrivacyGuard.PhishingAttacks
{
	public class WebWalletInterface : Panel
	{
		public const string FONTNAME = "Tahoma";

		private IEBrowser browser;
		private Titlebar titlebar;
		private DataInputInterface inputinterface;
		private CardFolder cardfolder;

		/// <summary>
		/// At most one thread of each kind runs at a time. While one is alive, a new event only
		/// replaces the object held by the annotation layer.
		/// </summary>
		private Thread annotationCharThread=null;
		private Thread annotationIconThread=null;

		public WebWalletInterface(IEBrowser b)
		{
			this.browser = b;
			this.InitializeComponent();
		}

		private void InitializeComponent() 
		{
			this.Size = new Size(250,590);
			this.titlebar = new Titlebar(this);
			this.inputinterface = new DataInputInterface(this.browser,this);
			this.cardfolder = new CardFolder(this.browser,this);

			this.Controls.Add(this.titlebar);
			this.Controls.Add(this.inputinterface);
			this.Controls.Add(this.cardfolder);

			this.MouseDown += new MouseEventHandler(this.WebWalletInterface_MouseDown);
			this.titlebar.MouseDown += new MouseEventHandler(this.WebWalletInterface_MouseDown);
			this.inputinterface.MouseDown += new MouseEventHandler(this.WebWalletInterface_MouseDown);
			this.cardfolder.MouseDown += new MouseEventHandler(this.WebWalletInterface_MouseDown);
		}


		/// <summary>
		/// The point is converted from the sender's client coordinates to the screen, so one
		/// handler serves every child control whatever its position.
		/// </summary>
		public void WebWalletInterface_MouseDown(object sender, MouseEventArgs e)
		{
			// locate mouse down
			Point loc=((Control)sender).PointToScreen(new Point(e.X,e.Y));

			// check if the user selects a integrity indicator
			AnimationIcon ani=IEUtil.FormAnimationIcon(this.browser.WarningBar,loc);
			if(ani!=null)
			{ 
				this.browser.WarningBar.ActivateHighlight();
				if(this.browser.AnnotationLayer.AnimationIcon==null)
					this.browser.AnnotationLayer.AnimationIcon=ani;
				else
					this.browser.AnnotationLayer.AnimationIcon.UpdateIcon(ani);

				if(this.annotationIconThread==null || this.annotationIconThread.IsAlive==false)
				{	
					annotationIconThread=new Thread(new ThreadStart(browser.AnnotationLayer.DisplayAnimationIcon));
					this.annotationIconThread.Start();
				}
			}
		}

		private void WebWalletInterface_KeyPress(object sender, KeyPressEventArgs e)
		{
			char c=e.KeyChar;
			int value=(int) c;
			// Only printable ASCII (32 to 126) is animated, so Backspace (8) and Enter (13)
			// produce nothing.
			if(value>=32 && value<=126)
			{	// locate source
				Control s=(Control) sender;
				int x=0;
				int y=s.Height/2;
				Point source =s.PointToScreen(new Point(x,y));

				// locate target
				BrowsingPanel target=this.browser.BrowsingPanel;
				x=target.Width/2;
				y=target.Height/2;
				Point dest=target.PointToScreen(new Point(x,y));

				// A masked box shows "*" rather than the typed character. The cast holds because
				// this handler is attached only to TextBox controls in NewLoginCard.
				AnimationChar ani=new ZoomingChar(((TextBox) s).PasswordChar=='\0' ? c.ToString() : "*",source,dest);
				if(ani!=null)
				{ 
					this.browser.WarningBar.ActivateHighlight();
					if(this.browser.AnnotationLayer.AnimationChar==null)
						this.browser.AnnotationLayer.AnimationChar=ani;
					else
						this.browser.AnnotationLayer.AnimationChar.UpdateChar(ani);

					if(this.annotationCharThread==null || this.annotationCharThread.IsAlive==false)
					{	
						annotationCharThread=new Thread(new ThreadStart(browser.AnnotationLayer.DisplayAnimationChar));
						this.annotationCharThread.Start();
					}
				}
			}

		}

		#region Titlebar
		private class Titlebar : Panel
		{

			private WebWalletInterface wallet;

			private Label title;
			private PictureBox close;
			private LinkLabel user;
			private LinkLabel help;

			/// <summary>
			/// Image.FromFile resolves this relative path against the process's current directory.
			/// </summary>
			private string image_uri="images/close.gif";

			public Titlebar(WebWalletInterface w)
			{
				this.wallet = w;
				this.InitializeComponent();
			}

			private void InitializeComponent()
			{
				this.Location = new Point(0,0);
				this.Size = new Size(250,40);

				// mini title
				this.title = new Label();
				this.title.Location=new Point(2,2);
				this.title.Size=new Size(220,16);
				this.title.Text="Web Wallet";
				this.title.Font=new Font(WebWalletInterface.FONTNAME, 10, FontStyle.Bold);
				this.title.TextAlign=ContentAlignment.MiddleLeft;

				// close operation
				this.close=new PictureBox();
				this.close.Location=new Point(230,2);
				this.close.Size=new Size(16,15);
				this.close.Image=Image.FromFile(this.image_uri);

				// switch user
				this.user=new LinkLabel();
				this.user.Location=new Point(2,22);
				this.user.Size=new Size(100,16);
				this.user.Text="Switch Users ...";
				this.user.TextAlign=ContentAlignment.MiddleLeft;

				this.help = new LinkLabel();
				this.help.Location=new Point(150,22);
				this.help.Size=new Size(98,16);
				this.help.Text="Help";
				this.help.TextAlign=ContentAlignment.MiddleRight;


				this.Controls.Add(this.title);
				this.Controls.Add(this.close);
				this.Controls.Add(this.user);
				this.Controls.Add(this.help);

				this.title.MouseDown += new MouseEventHandler(this.wallet.WebWalletInterface_MouseDown);
				this.close.MouseDown += new MouseEventHandler(this.wallet.WebWalletInterface_MouseDown);
				this.user.MouseDown += new MouseEventHandler(this.wallet.WebWalletInterface_MouseDown);
				this.help.MouseDown += new MouseEventHandler(this.wallet.WebWalletInterface_MouseDown);
			}
			}
#endregion

		#region User data new card submission
			private class DataInputInterface : Panel
			{
				private IEBrowser browser;
				private WebWalletInterface wallet;

				private NewLoginCard dataCard;
				private CheckBox savePrompt;
				private Button okButton;

				private SensitiveData dataSubmission;
				private CardPageBridge bridge;

				public DataInputInterface(IEBrowser b, WebWalletInterface w)
				{
					this.browser=b;
					this.wallet=w;
					this.bridge=new CardPageBridge();
					// The focused request is read once, when the panel is built. Because of the
					// "as" cast, a request that is not a LoginToken reaches NewLoginCard as null.
					this.dataSubmission = browser.ProtectedGroup.GetFocusedRequest();

					// initialization
					this.savePrompt = new CheckBox();
					this.okButton = new Button();
					this.dataCard = new NewLoginCard(this.dataSubmission as LoginToken,this.bridge,this.browser,this.wallet);

					// add children
					this.Controls.Add(this.savePrompt);
					this.Controls.Add(this.okButton);
					this.Controls.Add(this.dataCard);

					// register initiation
					this.savePrompt.MouseDown += new MouseEventHandler(this.wallet.WebWalletInterface_MouseDown);
					this.okButton.MouseDown += new MouseEventHandler(this.wallet.WebWalletInterface_MouseDown);
					this.dataCard.MouseDown += new MouseEventHandler(this.wallet.WebWalletInterface_MouseDown);

					// Layout runs after the children exist, because it sets their positions and
					// sizes.
					this.InitializeComponent();
				}

				private void InitializeComponent()
				{
					this.Location = new Point(10, 50);
					this.Size = new Size(230,265);

					this.dataCard.Location = new Point(0,0);
					this.dataCard.Size = new Size(230,145);

					this.savePrompt.Text = "Save this new card into the Web Wallet if it is accepted by the web site.";
					this.savePrompt.Location=new Point(0,155);
					this.savePrompt.Size=new Size(230,30);
					this.savePrompt.Checked=true;

					this.okButton.Text = "Fill in";
					this.okButton.Location = new Point(40,195);
					this.okButton.Size = new Size(70,20);
					this.okButton.Click +=new EventHandler(this.okButton_Click);
				}

				private void okButton_Click(object sender, EventArgs e)
				{	this.Submit();
				}


				private void Submit()
				{
					// init data submission animation

					// source
					Rectangle s = this.dataCard.RectangleToScreen(this.dataCard.ClientRectangle);

					// target					
					Rectangle br = this.browser.GetBrowsingWindowToScreen();
					Rectangle cr = this.browser.ProtectedGroup.GetFocusedRectangle();
					// cr is relative to the browsing window, so it is shifted by the window's
					// screen origin. For example, br at (100,200) and cr at (30,40,120,20) give t
					// = (130,240,120,20).
					Rectangle t = new Rectangle(br.Left+cr.Left,br.Top+cr.Top, cr.Width, cr.Height);

					this.browser.AnnotationLayer.DisplayDataFilling(s,t);
					this.bridge.Submit();
				}
			}

			private class NewLoginCard : Panel
			{
				private LoginToken requestToken;
				private CardPageBridge bridge;
				private IEBrowser browser;
				private WebWalletInterface wallet;

				private Panel titleArea;
				private Label title;
				private Label domain;
				private DomainDescription description;

				protected Panel valueArea;

				public NewLoginCard(LoginToken t, CardPageBridge g, IEBrowser b, WebWalletInterface w)
				{
					this.requestToken = t;
					this.bridge = g;
					this.browser = b;
					this.wallet = w;

					this.InitializeComponent();
				}


				/// <summary>
				/// Each field uses 35 px: a 15 px label, a 15 px box and a 5 px gap. The 80 px
				/// value area scrolls once more than two fields are present. Every text box is
				/// linked in the bridge to the page element it fills.
				/// </summary>
				private void InitializeComponent()
				{
					this.Location = new Point(0,0);
					this.Size = new Size(230,145);

					this.BackColor = Color.White;
					this.BorderStyle = BorderStyle.FixedSingle;

					// title and site domain
					this.titleArea = new Panel();
					this.titleArea.Location = new Point(0,0);
					this.titleArea.Size = new Size(230,65);

					this.title = new Label();
					this.title.Location = new Point(0,0);
					this.title.Size = new Size(230,20);
					this.title.Text="New Login Card";
					this.title.Font=new Font(WebWalletInterface.FONTNAME, 9, FontStyle.Bold);
					this.title.TextAlign = ContentAlignment.MiddleCenter;

					String dString = browser.GetDomainName(true);
					this.domain = new Label();
					this.domain.Location = new Point(0,20);
					this.domain.Size = new Size(230,15);
					this.domain.Text = dString;
					this.domain.Font=new Font(WebWalletInterface.FONTNAME, this.domain.Font.Size);
					this.domain.TextAlign = ContentAlignment.MiddleCenter;

					this.description = new DomainDescription(dString);
					this.description.Location = new Point(0,35);
					this.description.Size = new Size(230,15);
					this.description.Text=browser.GetDomainDescription(dString);
					this.description.Font=new Font(WebWalletInterface.FONTNAME, this.description.Font.Size);
					this.description.TextAlign=ContentAlignment.MiddleCenter;
					this.description.LinkClicked+=new LinkLabelLinkClickedEventHandler(description_LinkClicked);
					
					this.titleArea.Controls.Add(this.title);
					this.titleArea.Controls.Add(this.domain);
					this.titleArea.Controls.Add(this.description);

					this.title.MouseDown += new MouseEventHandler(this.wallet.WebWalletInterface_MouseDown);
					this.domain.MouseDown += new MouseEventHandler(this.wallet.WebWalletInterface_MouseDown);
					this.description.MouseDown += new MouseEventHandler(this.wallet.WebWalletInterface_MouseDown);
					
					// value load
					this.valueArea = new Panel();
					this.valueArea.Location = new Point(0,65);
					this.valueArea.Size = new Size(230,80);
					this.valueArea.AutoScroll=true;

					int x=5;
					int y=0;

					IHTMLElement id = this.requestToken.Id;
					if(id!=null)
					{
						// label
						Label idLabel = new Label();
						idLabel.Location = new Point(x,y);
						idLabel.Size = new Size(220,15);
						idLabel.Text="Login ID: username or email address";
						idLabel.Font= new Font(WebWalletInterface.FONTNAME, idLabel.Font.Size, FontStyle.Bold);
						idLabel.TextAlign = ContentAlignment.MiddleLeft;
						y += 15;
					
						// content
						TextBox idText = new TextBox();
						idText.Location = new Point(x,y);
						idText.Size = new Size(220,15);
						idText.Text = (id as IHTMLInputElement).value;
						y += 15;

						this.valueArea.Controls.Add(idLabel);
						this.valueArea.Controls.Add(idText);

						idLabel.MouseDown += new MouseEventHandler(this.wallet.WebWalletInterface_MouseDown);
						idText.MouseDown += new MouseEventHandler(this.wallet.WebWalletInterface_MouseDown);
						idText.KeyPress += new KeyPressEventHandler(this.wallet.WebWalletInterface_KeyPress);

						y += 5;

						this.bridge.AddLink(idText,id);
					}
					
					foreach(LoginToken.Password p in this.requestToken.Passwords)
					{
						// label
						Label passwordLabel = new Label();
						passwordLabel.Location = new Point(x,y);
						passwordLabel.Size = new Size(220,15);
						passwordLabel.Text="Password:";
						passwordLabel.Font= new Font(WebWalletInterface.FONTNAME, passwordLabel.Font.Size, FontStyle.Bold);
						passwordLabel.TextAlign = ContentAlignment.MiddleLeft;
						y += 15;
					
						// content
						TextBox passwordText = new TextBox();
						passwordText.Location = new Point(x,y);
						passwordText.Size = new Size(220,15);
						passwordText.PasswordChar = '*';
						y += 15;

						this.valueArea.Controls.Add(passwordLabel);
						this.valueArea.Controls.Add(passwordText);

						passwordLabel.MouseDown += new MouseEventHandler(this.wallet.WebWalletInterface_MouseDown);
						passwordText.MouseDown += new MouseEventHandler(this.wallet.WebWalletInterface_MouseDown);
						passwordText.KeyPress += new KeyPressEventHandler(this.wallet.WebWalletInterface_KeyPress);

						y += 5;

						this.bridge.AddLink(passwordText,p.PasswordValue);
					}

					this.Controls.Add(this.titleArea);
					this.Controls.Add(this.valueArea);

					this.titleArea.MouseDown += new MouseEventHandler(this.wallet.WebWalletInterface_MouseDown);
					this.valueArea.MouseDown += new MouseEventHandler(this.wallet.WebWalletInterface_MouseDown);
				}
			
				private void description_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
				{
			
					// The clicked DomainDescription is passed on, so the report is for the domain
					// that link was built with.
					browser.Webwallet.ShowSiteReport(sender as DomainDescription);
				}
			}
		#endregion

		#region CARD FOLDERS*
		private class CardFolder : Panel
		{
			/// <summary>
			/// These indices match the order in which the tabs are added to tabControl.
			/// </summary>
			public const int LOGIN_TAB = 0;
			public const int CREDIT_TAB=1;
			public const int BANK_TAB=2;
			public const int ID_TAB=3;

			private IEBrowser browser;
			private WebWalletInterface wallet;

			private TabControl tabControl;
			private TabPage loginCards;
			private TabPage creditCards;
			private TabPage bankCards;
			private TabPage personalCards;

			private Button cancelSelection;

			private LoginCardFolder logincardFolder;

			public CardFolder(IEBrowser b, WebWalletInterface w)
			{
				browser = b;
				wallet= w;
				this.InitializeComponent();
			}
			
			/// <summary>
			/// The login tab takes the panel size of 240x259. The folder is therefore 225x184, and
			/// the Clear button sits at y = 259 - 70 = 189.
			/// </summary>
			private void InitializeComponent()
			{
				this.Location = new Point(5, 325);
				this.Size = new Size(240,259);
				
				this.tabControl = new TabControl();
				this.loginCards = new TabPage();
				this.creditCards = new TabPage();
				this.bankCards = new TabPage();
				this.personalCards = new TabPage();

				this.tabControl.Location = new Point(0,0);
				this.tabControl.Size = this.Size;

				// login card tab
				this.loginCards.Location = new Point(4,22);
				this.loginCards.Text = "Login Cards";
				this.loginCards.Size = this.Size;

				this.logincardFolder = new LoginCardFolder(this.browser.GetDomainName(true));
				this.logincardFolder.Location = new Point(5,5);
				this.logincardFolder.Size = new Size(this.loginCards.Width-15,this.loginCards.Height-75);

				this.loginCards.Controls.Add(this.logincardFolder);
				this.logincardFolder.MouseDown += new MouseEventHandler(this.wallet.WebWalletInterface_MouseDown);
			
				this.cancelSelection = new Button();
				this.cancelSelection.Location = new Point(175,this.loginCards.Height-70);
				this.cancelSelection.Size = new Size(50,20);
				this.cancelSelection.Text="Clear";
				this.cancelSelection.Click+=new EventHandler(this.cancelSelection_Click);
				this.cancelSelection.MouseDown += new MouseEventHandler(this.wallet.WebWalletInterface_MouseDown);
			
				this.loginCards.Controls.Add(this.cancelSelection);

				// credit card tab 
				this.creditCards.Location=new Point(4,22);
				this.creditCards.Text="Credit Cards";
				this.creditCards.Size = this.Size;

				// bank account tab
				this.bankCards.Location=new Point(4,22);
				this.bankCards.Text="Bank Accounts";
				this.bankCards.Size = this.Size;

				// personal data tab 
				this.personalCards.Location=new Point(4,22);
				this.personalCards.Text="Personal ID Cards";
				this.personalCards.Size = this.Size;

				this.tabControl.Controls.Add(this.loginCards);
				this.tabControl.Controls.Add(this.creditCards);
				this.tabControl.Controls.Add(this.bankCards);
				this.tabControl.Controls.Add(this.personalCards);

				this.loginCards.MouseDown += new MouseEventHandler(this.wallet.WebWalletInterface_MouseDown);
				this.creditCards.MouseDown += new MouseEventHandler(this.wallet.WebWalletInterface_MouseDown);
				this.bankCards.MouseDown += new MouseEventHandler(this.wallet.WebWalletInterface_MouseDown);
				this.personalCards.MouseDown += new MouseEventHandler(this.wallet.WebWalletInterface_MouseDown);

				this.tabControl.Multiline = true;
				this.tabControl.SelectedIndex = 0;

				this.Controls.Add(this.tabControl);
				this.tabControl.MouseDown += new MouseEventHandler(this.wallet.WebWalletInterface_MouseDown);
			}

			private void cancelSelection_Click(object sender, System.EventArgs e)
			{
				this.logincardFolder.ClearSelection();
			}

			}

			#region LoginCardFolder
			private class LoginCardFolder : ListBox
			{
				private string truedomain;
				/// <summary>
				/// The first entry is the default selection. The rest are site domains offered as
				/// existing cards.
				/// </summary>
				private string[] entries ={"New Login Card",
												  "ae.com",
												  "amazon.com",
												  "bestbuy.com",
												  "buy.com",
												  "deepdiscountdvd.com",
												  "ebgames.com",
												  "hsn.com",
												  "kmart.com",
												  "macys.com",
												  "target.com",
												  "travelocity.com",
												  "yahoo.com"};

				public LoginCardFolder(string d)
				{
					this.truedomain=d;
					this.InitializeComponent();
				}

				/// <summary>
				/// The current site's domain is left out by an exact, case-sensitive match. "New
				/// Login Card" is then selected, and it stays in the list unless the domain string
				/// equals it.
				/// </summary>
				private void InitializeComponent()
				{
					for(int i =0; i<entries.Length;i++)
					{
						string entry = entries[i];
						if(!entry.Equals(truedomain))
						{
							this.Items.Add(entry);
						}
					}

					this.SelectedItem= "New Login Card";
				}

				public void ClearSelection()
				{
					// A null selection leaves no card chosen in the list.
					this.SelectedItem=null;
				}
			}
			#endregion
		#endregion
		}
}
