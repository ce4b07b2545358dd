/*
 * Shows a fixed-height yellow warning strip with an icon, two lines of advice, a large alternate
 * warning and a help link. ActivateHighlight arms a countdown that UpdateHighlight uses up: while
 * the count is positive, each call shows the large line on a brighter background, and once it
 * reaches zero a call brings back the two normal lines. The help link opens the tutorial through
 * the browser passed to the constructor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PrivacyGuard;
using PrivacyGuard.PrivacyGuardUtils;

namespace PrivacyGuard.IEBrowserSecurityToolkit
{
	public class Warningbar : Panel {

        public const int FIXEDY = 30;

        public const int ICONW = 25;
        public const int ICONH = 25;
        public const int ICONX = 10;
        public const int ICONY = 2;

        public const int FONTSIZE = 8;
        public const string FONTNAME = "Tahoma";

        public const int WARNINGW = 850;
        public const int WARNINGH = 13;

        public const int WARNINGX = 50;

        public const int WARNINGY1 = 2;
        public const string WARNINGTEXT1 = "Always use the Web Wallet (press the F2 key) to protect your sensitive information submission including:";

        public const int WARNINGY2 = 15;
        public const string WARNINGTEXT2 = "login passwords, credit cards, bank accounts and personal IDs like the Social Security Number";

        public const string WARNINGTEXT3 = "Your keyboard typing and mouse clicks are going directly to the web site.";
        
        public const int HIGHLIGHTMAX = 20;
        public const int SLEEPTIME = 20;

        private PictureBox warningIcon;

        private LinkLabel help;
        public LinkLabel Help {
            get {return help; }
        }

        private Label warningLine1;
        private Label warningLine2;
        private Label warningLine3;

        private IEBrowser browser;

        private string image_uri = "images/warning-small.png";
        private string image_uri_2 = "images/warning-smaller.png";


        /// <summary>
        /// Number of remaining UpdateHighlight calls that should show the highlighted state; zero
        /// means normal display.
        /// </summary>
        private int highlightCounter = 0;

        public Warningbar (IEBrowser b)
        {
            browser = b;
            InitializeComponent();
        }

        /// <summary>
        /// Places the panel at IEBrowser.PAGEY. The help link starts at 1024 - 110 = 914 and is 100
        /// pixels wide. The third label overlaps lines one and two at double height and starts
        /// hidden.
        /// </summary>
        private void InitializeComponent()
        {                                                                               
            this.Size = new System.Drawing.Size(1024, FIXEDY);
            this.Location = new System.Drawing.Point(0, IEBrowser.PAGEY);
            this.BackColor = Color.LightYellow;
            this.BorderStyle = BorderStyle.FixedSingle;

            warningIcon = new PictureBox();
            warningIcon.Location = new System.Drawing.Point (ICONX, ICONY);
            warningIcon.Size = new Size(ICONW, ICONH);
            warningIcon.Image = Image.FromFile(image_uri);

            help = new LinkLabel();
            help.Location = new System.Drawing.Point(this.Width - 110, 0);
            help.Size = new System.Drawing.Size(100, this.Height);
            help.Text = "Learn more about\nthe Web Wallet"; 
            help.TextAlign = ContentAlignment.MiddleRight;
            help.Font = new Font(FONTNAME, help.Font.Size);
            help.LinkClicked += new LinkLabelLinkClickedEventHandler(this.help_LinkClicked);
           
            warningLine1 = new Label();
            warningLine1.Location = new System.Drawing.Point(WARNINGX, WARNINGY1);
            warningLine1.Size = new Size(WARNINGW, WARNINGH);
            warningLine1.Text = WARNINGTEXT1;
            warningLine1.TextAlign = ContentAlignment.MiddleLeft;
            warningLine1.Font = new Font (FONTNAME, FONTSIZE, FontStyle.Bold);
       
            warningLine2 = new Label();
            warningLine2.Location = new System.Drawing.Point(WARNINGX, WARNINGY2);
            warningLine2.Size = new Size(WARNINGW, WARNINGH);
            warningLine2.Text = WARNINGTEXT2;
            warningLine2.TextAlign = ContentAlignment.MiddleLeft;
            warningLine2.Font = new Font (FONTNAME, FONTSIZE);

            warningLine3 = new Label();
            warningLine3.Location = new System.Drawing.Point(WARNINGX, WARNINGY1);
            warningLine3.Size = new Size(WARNINGW, 2*WARNINGH);
            warningLine3.Text = WARNINGTEXT3;
            warningLine3.TextAlign = ContentAlignment.MiddleLeft;
            warningLine3.Font = new Font (FONTNAME, 14, FontStyle.Bold);

            warningLine3.Hide();
       
            this.Controls.Add(warningLine1);
            this.Controls.Add(warningLine2);
            this.Controls.Add(warningLine3);
            this.Controls.Add(help);
            this.Controls.Add(warningIcon);
        }

        public void UpdateHighlight()
        {
            Color c = this.BackColor;
            // With the counter at 20 after ActivateHighlight, twenty calls take the highlight
            // branch and the twenty-first restores the normal view.
            if (highlightCounter <= 0) {
                if (c.Equals(Color.Yellow))
                    this.BackColor = Color.LightYellow;
                warningLine1.Show();
                warningLine2.Show();
                warningLine3.Hide();
            } else {
                if (c.Equals(Color.LightYellow))
                    this.BackColor = Color.Yellow;
                warningLine1.Hide();
                warningLine2.Hide();
                warningLine3.Show();
                highlightCounter--;
            }
        }

        public void ActivateHighlight()
        {
            highlightCounter = HIGHLIGHTMAX;
        }

        private void help_LinkClicked(Object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Only acts when this bar is a direct child of the browser it was built with.
            if (this.Parent == browser) {
                browser.GotoTutorial();
            }
        }

	}
}
