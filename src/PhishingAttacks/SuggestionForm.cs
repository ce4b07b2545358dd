/*
 * Shows a warning window for the browser's current site, with a table of candidate sites ranked by
 * reputation so the user can pick one to go to or continue where they are. The constructor stores
 * the browser and builds every control in InitializeComponent. RecipientArea then fills the table
 * from a fixed site list plus a record for the phishing host's domain. Clicking an entry calls
 * SelectEntry, which enables the first button. Both buttons set flags on the browser's
 * Phishingmonitor and close the form. The form subscribes to the browser's shared WarningTimer
 * when built and unsubscribes when closing. F2 toggles a lazily created wallet panel that
 * rearranges the layout.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using System.Collections;
using System.Windows.Forms;
using Microsoft.Win32;
using mshtml;
using PrivacyGuard.PrivacyGuardUtils;
using PrivacyGuard.IEBrowserSecurityToolkit;
using System.Collections.Generic;
using PrivacyGuard.IEBrowserToolkit;
using PrivacyGuard.AnnotationToolkit;
using PrivacyGuard.BackEndImpl;
using static PrivacyGuard.BackEndImpl.History;
using PrivacyGuard.WebWallet.WebWalletToolkit;
using static PrivacyGuard.BackEndImpl.ReputationEvaluator;
using PrivacyGuard.WebWallet;

namespace PrivacyGuard.PhishingAttacks
{
    public class SuggestionForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Supplies the domain names, Phishingmonitor, ReputationEvaluator, WarningTimer and
        /// annotation layer that every part of the form reads.
        /// </summary>
        private IEBrowser browser;
        private PrivacyGuard.IEBrowserSecurityToolkit.Warningbar warningbar;
        private PrivacyGuard.IEBrowserToolkit.BrowsingPanel browsingPanel;
        /// <summary>
        /// Stays null until the first F2 press creates the wallet panel.
        /// </summary>
        private WebWallet.WebWalletInterface webwallet = null;
        /// <summary>
        /// Set by the first ShowWebWallet and never reset, so the window is grown and moved only
        /// once.
        /// </summary>
        private bool enlarged = false;

        //Main GUI Components
        private System.Windows.Forms.Panel table;
        private System.Windows.Forms.Label domainColumn;
        private System.Windows.Forms.Label ratingColumn;
        private SuggestionForm.RecipientArea area;
        private System.Windows.Forms.Label prompt1;
        private System.Windows.Forms.Label prompt2;
        private System.Windows.Forms.Label prompt3;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Kept so Form_MouseDown starts a new icon thread only when the previous one has finished.
        /// </summary>
        private System.Threading.Thread annotationIconThread = null;
        private System.Windows.Forms.Timer timer;
        /// <summary>
        /// Stored so SuggestionForm_Closing can remove this exact delegate from the browser's
        /// timer, which outlives the form.
        /// </summary>
        private EventHandler timerHandler;

        /// <summary>
        /// browser must be assigned before InitializeComponent, which reads domain names and the
        /// timer from it.
        /// </summary>
        public SuggestionForm(IEBrowser b)
        {
            // Required for Windows Form Designer support
            //
            browser = b;
            InitializeComponent();
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Positions depend on earlier assignments, so the order matters. The table is 450 - 125 -
        /// 70 = 255 high and the area is 240. button1 sits at 125 + 255 + 10 = 390 and button2 at
        /// 420. ShowWebWallet and HideWebWallet recompute these same formulas.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SuggestionForm));
            //
            // warningbar
            //
            this.warningbar = new PrivacyGuard.IEBrowserSecurityToolkit.Warningbar(browser);
            this.warningbar.Location = new System.Drawing.Point(0,0);
            this.warningbar.Size = new System.Drawing.Size(800,30);
            this.warningbar.Help.Location = new System.Drawing.Point(
                this.warningbar.Width - 110, 0);

            //
            // browsingPanel
            //
            this.browsingPanel = new PrivacyGuard.IEBrowserToolkit.BrowsingPanel(browser);
            this.browsingPanel.Location = new System.Drawing.Point(0,30);
            this.browsingPanel.Size = new System.Drawing.Size(800,450);

            //
            // prompt1
            //
            this.prompt1 = new System.Windows.Forms.Label();
            this.prompt1.Location = new System.Drawing.Point(285, 5);
            this.prompt1.Size = new System.Drawing.Size(230, 45);
            System.String owner = browser.GetDomainName(false);
            this.prompt1.Text = "This web site " + owner + " is known as a fraudulent site to trick you into disclosing your sensitive information.";
            this.prompt1.Font = new Font("Tahoma", this.prompt1.Font.Size);
            this.prompt1.TextAlign = ContentAlignment.MiddleLeft;

            //
            // prompt2
            //
            this.prompt2 = new System.Windows.Forms.Label();
            this.prompt2.Location = new System.Drawing.Point(285, 55);
            this.prompt2.Size = new System.Drawing.Size(230, 30);
            this.prompt2.Text = "You're highly recommended to stop providing any information at this site.";
            this.prompt2.Font = new Font("Tahoma", this.prompt2.Font.Size, FontStyle.Bold);
            this.prompt2.ForeColor = Color.Red;
            this.prompt2.TextAlign = ContentAlignment.MiddleLeft;

            //
            // prompt3
            //
            this.prompt3 = new System.Windows.Forms.Label();
            this.prompt3.Location = new System.Drawing.Point(285, 90);
            this.prompt3.Size = new System.Drawing.Size(230, 30);
            this.prompt3.Text = "Does " + owner + " claim to be any of the following sites?";
            this.prompt3.Font = new Font("Tahoma", this.prompt3.Font.Size);
            this.prompt3.TextAlign = ContentAlignment.MiddleLeft;

            //
            // table
            //
            this.table = new System.Windows.Forms.Panel();
            this.table.Location = new System.Drawing.Point(285, 125);
            this.table.Size = new System.Drawing.Size(230, browsingPanel.Height - table.Top - 70);
            this.table.BorderStyle = BorderStyle.FixedSingle;

            //
            // domainColumn
            //
            this.domainColumn = new System.Windows.Forms.Label();
            this.domainColumn.Font = new Font("Tahoma", this.domainColumn.Font.Size, FontStyle.Bold);
            this.domainColumn.Location = new System.Drawing.Point(15, 0);
            this.domainColumn.Size = new System.Drawing.Size(100, 15);
            this.domainColumn.Text = "Web Site";
            this.domainColumn.TextAlign = ContentAlignment.BottomLeft;

            //
            // ratingColumn
            //
            this.ratingColumn = new System.Windows.Forms.Label();
            this.ratingColumn.Font = new Font("Tahoma", this.ratingColumn.Font.Size, FontStyle.Bold);
            this.ratingColumn.Location = new System.Drawing.Point(148, 0);
            this.ratingColumn.Size = new System.Drawing.Size(80, 15);
            this.ratingColumn.Text = "Trust Rating";
            this.ratingColumn.TextAlign = ContentAlignment.BottomRight;

            //
            // area
            //
            this.area = new SuggestionForm.RecipientArea(this,browser);
            this.area.Location = new System.Drawing.Point(0,15);
            this.area.Size = new System.Drawing.Size(table.Width, table.Height - 15);
            this.area.UpdateDisplay();

            //
            // Add Controls to Table
            //
            this.table.Controls.Add(this.domainColumn);
            this.table.Controls.Add(this.ratingColumn);
            this.table.Controls.Add(this.area);

            this.domainColumn.MouseDown += new MouseEventHandler(this.Form_MouseDown);
            this.ratingColumn.MouseDown += new MouseEventHandler(this.Form_MouseDown);
            this.area.MouseDown += new MouseEventHandler(this.Form_MouseDown);

            //
            // button1
            //
            this.button1 = new System.Windows.Forms.Button();
            this.button1.Location = new System.Drawing.Point(table.Left, table.Bottom + 10);
            this.button1.Size = new System.Drawing.Size(table.Width, 20);
            this.button1.Text= "Go to the selected site";
            this.button1.Font = new Font("Tahoma", this.button1.Font.Size);
            this.button1.TextAlign = ContentAlignment.MiddleCenter;
            this.button1.Enabled = false;
            this.button1.Click += new EventHandler(this.button1_Click);

            //
            // button2
            //
            this.button2 = new System.Windows.Forms.Button();
            this.button2.Location = new System.Drawing.Point(table.Left, table.Bottom + 40);
            this.button2.Size = new System.Drawing.Size(table.Width, 20);
            this.button2.Text = "Continue at " + owner;
            this.button2.Font = new Font("Tahoma", this.button2.Font.Size);
            this.button2.TextAlign = ContentAlignment.MiddleCenter;
            this.button2.Click += new EventHandler(this.button2_Click);

            //
            // Add Components to Panel
            //
            this.browsingPanel.Controls.Add(this.prompt1);
            this.browsingPanel.Controls.Add(this.prompt2);
            this.browsingPanel.Controls.Add(this.prompt3);
            this.browsingPanel.Controls.Add(this.table);
            this.browsingPanel.Controls.Add(this.button1);
            this.browsingPanel.Controls.Add(this.button2);
            this.browsingPanel.MouseDown += new MouseEventHandler(this.Form_MouseDown);
            this.prompt1.MouseDown += new MouseEventHandler(this.Form_MouseDown);
            this.prompt2.MouseDown += new MouseEventHandler(this.Form_MouseDown);
            this.prompt3.MouseDown += new MouseEventHandler(this.Form_MouseDown);
            this.button1.MouseDown += new MouseEventHandler(this.Form_MouseDown);
            this.button2.MouseDown += new MouseEventHandler(this.Form_MouseDown);

            /******************** Form properties ***********************/

            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(800, 480);
            this.Controls.Add(this.warningbar);
            this.Controls.Add(this.browsingPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SuggestionForm";
            this.StartPosition = FormStartPosition.Manual;
            this.Location = new System.Drawing.Point(112,134); //instead of manual positioning, could center on browser
            this.Text = "Web Wallet Warning";
            this.Closing +=new System.ComponentModel.CancelEventHandler(this.SuggestionForm_Closing);

            timer = browser.WarningTimer;
            timerHandler = new EventHandler(this.timer_Tick);
            timer.Tick += timerHandler;
        }
        #endregion

        /// <summary>
        /// F2 is not consumed, because the key is still passed to the base class. On first use the
        /// wallet is added, updated and hidden, so the toggle below then shows it.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {
            if (keyData == Keys.F2)
            {
                if (webwallet == null)
                {
                    webwallet = new WebWallet.WebWalletInterface(browser);
                    this.Controls.Add(webwallet);
                    webwallet.UpdateDisplay();
                    webwallet.Hide();
                }
                if (!webwallet.Visible)
                    ShowWebWallet();
                else
                    HideWebWallet();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// The first call raises the window to y = 59 and grows the client height from 480 to 626.
        /// The wallet takes the right 250 px, starting at x = 550. The table becomes 626 - 125 - 70
        /// = 431 high, which puts the buttons at 566 and 596.
        /// </summary>
        private void ShowWebWallet()
        {
            if (!enlarged)
            {
                Location = new Point(112, 59);
                ClientSize = new Size(800, 626);
                webwallet.Location = new Point(ClientSize.Width - 250, 0);
                enlarged = true;
            }

            warningbar.Hide();
            webwallet.Show();
            browsingPanel.Location = new Point(0, 0);
            browsingPanel.Size = new Size(ClientSize.Width - 250, ClientSize.Height);
            
            prompt1.Location = new Point(160, prompt1.Top);
            prompt2.Location = new Point(160, prompt2.Top);
            prompt3.Location = new Point(160, prompt3.Top);
            table.Location = new Point(160, table.Top);
            table.Size = new Size(230, browsingPanel.Height - table.Top - 70);
            area.Size = new Size(230, table.Height - 15);
            button1.Location = new Point(160, table.Bottom + 10);
            button2.Location = new Point(160, table.Bottom + 40);
            browsingPanel.Refresh();
        }

        /// <summary>
        /// Runs only while the wallet is visible, so the client area is already enlarged. The panel
        /// becomes 596 high and the table 401, which puts the buttons at 536 and 566.
        /// </summary>
        private void HideWebWallet()
        {
            warningbar.Show();
            webwallet.Hide();
            browsingPanel.Location = new Point(0, 30);
            browsingPanel.Size = new Size(ClientSize.Width, ClientSize.Height - 30);

            prompt1.Location = new Point(285, prompt1.Top);
            prompt2.Location = new Point(285, prompt2.Top);
            prompt3.Location = new Point(285, prompt3.Top);
            table.Location = new Point(285, table.Top);
            table.Size = new Size(230, browsingPanel.Height - table.Top - 70);
            area.Size = new Size(230, table.Height - 15);
            button1.Location = new Point(285, table.Bottom + 10);
            button2.Location = new Point(285, table.Bottom + 40);
            browsingPanel.Refresh();
        }

        /// <summary>
        /// button1 starts disabled because button1_Click reads area.Selected, which is null until
        /// an entry is picked.
        /// </summary>
        public void EnableButton()
        {
            button1.Enabled = true;
        }

        /// <summary>
        /// Compares the chosen site with the two-label domain of the phishing host, for example
        /// "login.example.com" giving "example.com". If they match, navigation goes to the current
        /// domain. Otherwise it goes to the chosen site. Both paths set the same two flags.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e)
        {
            String origdomain = browser.GetDomainName(true);
            String phishdomain = RecipientArea.GetDomainfromHost(browser.Phishingmonitor.GetPhishingHost(origdomain));
            String selecteddomain = this.area.Selected.Domainname;

            if (selecteddomain.Equals(phishdomain))
            {
                browser.GotoSafePath(origdomain, false);
                browser.Phishingmonitor.ContinueWithIP = false;
                browser.Phishingmonitor.AcknowledgeIP = true;
            }
            else
            {
                browser.GotoSafePath(selecteddomain, false);
                browser.Phishingmonitor.ContinueWithIP = false;
                browser.Phishingmonitor.AcknowledgeIP = true;
            }
            this.Close();
        }

        /// <summary>
        /// Records that the user acknowledged the warning and chose to stay on this site.
        /// </summary>
        private void button2_Click(object sender, System.EventArgs e)
        {
            browser.Phishingmonitor.ContinueWithIP = true;
            browser.Phishingmonitor.AcknowledgeIP = true;
            this.Close();
        }

        /// <summary>
        /// Without this, the shared timer would keep calling timer_Tick on a closed form.
        /// </summary>
        private void SuggestionForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.timer.Tick -= timerHandler;
        }

        /// <summary>
        /// Most controls route their MouseDown here, so a click almost anywhere is tested against
        /// the warning bar. The point is converted to screen coordinates first. When IEUtil returns
        /// an icon, it replaces or updates the annotation layer's icon. DisplayAnimationIcon is
        /// then started on a new thread unless the previous one is still alive.
        /// </summary>
        public void Form_MouseDown(Object sender, MouseEventArgs e)
        {
            Point pt = ((Control)sender).PointToScreen(new Point(e.X, e.Y));
            AnimationIcon ai = PrivacyGuardUtils.IEUtil.FormAnimationIcon(warningbar, pt);
            if (ai != null)
            {
                warningbar.ActivateHighlight();
                if (browser.AnnotationLayer.AnimationIcon == null)
                    browser.AnnotationLayer.AnimationIcon = ai;
                else
                    browser.AnnotationLayer.AnimationIcon.UpdateIcon(ai);
                if ((annotationIconThread == null) || (!annotationIconThread.IsAlive))
                {
                    annotationIconThread =
                        new System.Threading.Thread(new System.Threading.ThreadStart(browser.AnnotationLayer.DisplayAnimationIcon));
                    annotationIconThread.Start();
                }
            }
        }

        /// <summary>
        /// Each tick of the browser's shared timer refreshes the warning bar highlight.
        /// </summary>
        private void timer_Tick(Object sender, EventArgs e)
        {
            warningbar.UpdateHighlight();
        }

        #region RecipientArea class
        public class RecipientArea : Panel
        {
            public RecipientEntry Selected {
                get { return selected; }
            }

            public RecipientEntry Current {
                get { return current; }
            }

            private IEBrowser browser;
            private SuggestionForm parent;
            public const int ENTRYX = 0; //for entry x,y
            public const int ENTRYY = 2;
            /// <summary>
            /// Not cleared by UpdateDisplay, so it keeps every entry created by earlier calls.
            /// SelectEntry walks all of them.
            /// </summary>
            private ArrayList entries;
            private RecipientEntry selected;
            private RecipientEntry current;

            public RecipientArea(SuggestionForm p, IEBrowser b)
            {
                this.parent = p;
                this.browser = b;
                this.entries = new ArrayList();
            }

            /// <summary>
            /// Builds one record for each fixed site, skipping any site equal to the current
            /// phishing domain. It then adds a rating-5.0 record for the phishing host's domain,
            /// sorts the records and stacks them from y = 2. Row colours alternate white and light
            /// gray, so rows 30 px high sit at 2, 32, 62 and so on.
            /// </summary>
            public void UpdateDisplay()
            {
                Controls.Clear();

                selected = null;
                String currdomain = browser.GetDomainName(false);
                String phishdomain = browser.GetDomainName(true); //the phish host domain is the option we want to use here
                String iphost = GetDomainfromHost(browser.Phishingmonitor.GetPhishingHost(phishdomain));

                ArrayList records = new ArrayList();
                foreach (HistoryEntry he in new HistoryEntry[]{
                    new HistoryEntry("amazon.com"),
                    new HistoryEntry("bestbuy.com"),
                    new HistoryEntry("buy.com"),
                    new HistoryEntry("ebay.com"),
                    new HistoryEntry("kmart.com"),
                    new HistoryEntry("macys.com"),
                    new HistoryEntry("expedia.com"),
                    new HistoryEntry("target.com"),
                    new HistoryEntry("travelocity.com"),
                    new HistoryEntry("paypal.com"),
                    new HistoryEntry("yahoo.com"),
                    new HistoryEntry("compusa.com")})
                    {
                    String domainname = he.Domain;
                    if (!domainname.Equals(phishdomain))
                        records.Add(browser.ReputationEvaluator.GetReputationRecord(domainname));
                }

                // This record is built directly rather than taken from the evaluator, and it is
                // added even if the same domain is already listed.
                records.Add(new ReputationRecord(iphost, "A trusted shopping site", 5.0, true, true, "", false, "", "", false, null));

                // Rows are laid out in the order left by this sort.
                ReputationEvaluator.SortReputationRecords(ref records);

                this.BackColor = Color.White;
                AutoScroll = true;
                int nexty = ENTRYY;
                bool highlight = false;
                for (int i = 0; i < records.Count; ++i)
                {
                    ReputationRecord rr = (ReputationRecord)records[i];
                    RecipientEntry re = new RecipientEntry(this,rr);
                    entries.Add(re);
                    re.Location = new Point(ENTRYX, nexty);
                    re.BackColor = (highlight) ? Color.LightGray : Color.White;
                    Controls.Add(re);
                    nexty += re.Height;
                    highlight = !highlight;
                }
            }

            /// <summary>
            /// Each radio button lives in its own entry panel, so WinForms does not group them.
            /// Unchecking the others is therefore done by hand here.
            /// </summary>
            public void SelectEntry(RecipientEntry e)
            {
                parent.EnableButton();
                this.selected = e;

                IEnumerator ie = entries.GetEnumerator();
                while (ie.MoveNext())
                {
                    RecipientEntry re = (RecipientEntry)ie.Current;
                    re.Radiobutton.Checked = ( re.Equals(e) );
                }
            }

            /// <summary>
            /// Draws a one-pixel line along the top edge, under the column headers. Paint event
            /// subscribers are not raised because base.OnPaint is not called.
            /// </summary>
            protected override void OnPaint(PaintEventArgs pe) 
            {
                Graphics formGraphics = pe.Graphics;
                Pen blackPen = new Pen(Color.Black);
                Point a = new Point(0,0);
                Point b = new Point(Width, 0);
                formGraphics.DrawLine(blackPen, a, b);
                blackPen.Dispose();
            }

            public static String GetDomainfromHost(String hostname)
            {
                String pattern = Regex.Escape(".");
                String[] domainlist = Regex.Split(hostname,pattern);
                int length = domainlist.Length;
                String iphost = domainlist[length-2]+"."+domainlist[length-1];
                return iphost;
            }

            #region RecipientEntry class
            public class RecipientEntry : Panel
            {
                public const string FONTNAME = "Tahoma";
                /// <summary>
                /// Equals DOMX (20) plus MAXDOMWIDTH (193).
                /// </summary>
                public const int MAXWIDTH = 213;
                public const int DOMX = 20;
                public const int DESX = 20;
                public const int DOMY = 0;
                public const int HUNIT = 15;
                public const int RATY = 2;
                public const int RATW = 65;
                public const int RATH = 12;
                public const int RATX = 148;

                public const int MAXDOMWIDTH = 193;
                public const int MAXDESWIDTH = 193;

                public RadioButton Radiobutton {
                    get { return radiobutton;}
                }

                public String Domainname {
                    get {return domainname;}
                }

                private RadioButton radiobutton;
                private Label domain;
                private String domainname;
                private DomainDescription description;
                private String despstr;
                private ReputationRecord record;
                private RecipientArea parent;
                

                /// <summary>
                /// rr must be non-null; its domain and description are copied before
                /// InitializeComponent reads them.
                /// </summary>
                public RecipientEntry(RecipientArea p, ReputationRecord rr)
                {
                    this.parent = p;
                    this.record = rr;
                    this.domainname = record.Domain;
                    this.despstr = record.Description;
                    InitializeComponent();
                }

                /// <summary>
                /// Label height is estimated from preferred width. A 400 px name needs ceil(400 /
                /// 193) = 3 lines, so it is 45 px high. The radio button is centred vertically, so
                /// a 30 px entry places it at y = 10. Descriptions of untrusted sites are drawn in
                /// red. The description label is the only child not routed to the form's MouseDown
                /// handler.
                /// </summary>
                private void InitializeComponent() 
                {
                    //Radiobutton
                    this.radiobutton = new RadioButton();
                    radiobutton.Size = new Size(10,10);
                    radiobutton.Text = "";
                    radiobutton.Click += new System.EventHandler(this.entry_Click);
                    
                    //Domain name
                    this.domain = new Label();
                    domain.Location = new Point(DOMX,DOMY);
                    domain.Text = domainname;
                    domain.Font = new Font(FONTNAME, domain.Font.Size, FontStyle.Bold);
                    int w = domain.PreferredWidth;
                    int ct = (int)Math.Ceiling((double)w / MAXDOMWIDTH);
                    domain.Size = new Size(MAXDOMWIDTH, HUNIT * ct);
                    domain.Click += new EventHandler(this.entry_Click);
                    domain.MouseMove += new MouseEventHandler(this.entry_MouseMove);

                    //Domain Web Description
                    this.description = new DomainDescription(domainname);
                    description.Location = new Point(DESX,domain.Height);
                    description.Text = despstr;
                    if (!record.IsTrustedSite()) 
                        description.LinkColor = Color.Red;
                    description.Font = new Font(FONTNAME, description.Font.Size,FontStyle.Italic);
                    w = description.PreferredWidth;
                    ct = (int)Math.Ceiling((double)w / MAXDESWIDTH);
                    description.Size = new Size(MAXDESWIDTH, HUNIT * ct);

                    int entryheight = domain.Height + description.Height;
                    radiobutton.Location = new Point(5,(entryheight-10)/2);
                    this.Size = new Size(MAXWIDTH,entryheight); 
                    this.Controls.Add(radiobutton);
                    this.Controls.Add(domain);
                    this.Controls.Add(description);
                    this.MouseDown += new MouseEventHandler(parent.parent.Form_MouseDown);
                    radiobutton.MouseDown += new MouseEventHandler(parent.parent.Form_MouseDown);
                    domain.MouseDown += new MouseEventHandler(parent.parent.Form_MouseDown);
                }

                /// <summary>
                /// Parent is the RecipientArea whose UpdateDisplay added this entry, so the cast
                /// succeeds once the entry is shown.
                /// </summary>
                private void entry_Click(object sender, EventArgs e) 
                {
                    (this.Parent as RecipientArea).SelectEntry(this);
                }

                /// <summary>
                /// Only the domain label shows the hand cursor; the description and radio button
                /// keep the default.
                /// </summary>
                private void entry_MouseMove(object sender, MouseEventArgs e) 
                {
                    Cursor.Current = Cursors.Hand;
                }
            }
            #endregion RecipientEntry class 
        }
        #endregion RecipientArea class
    }
}
