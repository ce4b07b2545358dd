/*
 * A panel that asks the user to confirm sending their password for one domain to a different
 * domain, and offers three ways to respond. UpdateDisplay stores the two domains, writes every
 * text and stacks the controls from the top down. The click handlers read those stored domains, so
 * UpdateDisplay must run before any link is used. When the reputation evaluator does not report
 * the actual domain as trusted, an explanation, a red warning and a "continue?" line appear above
 * the links; otherwise they are hidden and the links move up under the prompt. OnPaint draws a
 * bullet dot beside each visible item.
 */
using System.Drawing;
using System.Windows.Forms;

using PrivacyGuard.PrivacyGuardUtils;

namespace PrivacyGuard.WebWallet.WebWalletToolkit
{
    public class ConfirmingInterface:Panel
    {
        /// <summary>
        /// Fixed height of the "Do you want to continue?" line, which is not measured like the
        /// other labels.
        /// </summary>
        public const int HUNIT = 15;
        /// <summary>
        /// 220 + DENTW = 230; indented rows start at DENTW and are MAXWIDTH - DENTW = 220 wide, so
        /// they end at the same right edge (230) as the unindented prompt.
        /// </summary>
        public const int MAXWIDTH = 220 + DENTW;
        /// <summary>
        /// Indent that leaves room for OnPaint's dots, which are drawn 8 px left of an item and 5
        /// px wide, so they span x 2 to 7.
        /// </summary>
        public const int DENTW = 10;
        /// <summary>
        /// Padding added below each measured label's height.
        /// </summary>
        public const int INTERH = 5;

        private Label prompt;

        //prompt for submitting cross site
        private DomainComparison explain1;
        private LinkLabel explainlink;
        private Label explain2;

        private Label furthurprompt;
        private LinkLabel action1;
        private LinkLabel action2;
        private LinkLabel action3;

        /// <summary>
        /// Set by UpdateDisplay and read later by the link handlers.
        /// </summary>
        string intentedDomain;
        string actualDomain;

        WebWalletInterface webwallet;

        public ConfirmingInterface(WebWalletInterface w)
            :base()
        {
            webwallet = w;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.AutoScroll = true;
            this.Location = new Point(0,0);
            this.Size = new Size(MAXWIDTH, DataInputInterface.SECONDH);

            prompt = new Label();
            prompt.Location = new Point(0, 0);
            prompt.Font = new Font("Tahoma",prompt.Font.Size, FontStyle.Bold);
            
            explain1 = new DomainComparison();
            explain1.LinkClicked+=new LinkLabelLinkClickedEventHandler(comparison_LinkClicked);
            explain1.Font = new Font("Tahoma", explain1.Font.Size);

            explainlink = new LinkLabel();
            explainlink.Font = new Font("Tahoma", explainlink.Font.Size);

            explain2 = new Label();
            explain2.Font = new Font("Tahoma", explain2.Font.Size, FontStyle.Bold);
            explain2.ForeColor = Color.Red;

            furthurprompt = new Label();
            furthurprompt.Font = new Font("Tahoma", furthurprompt.Font.Size);
            action1 = new LinkLabel();
            action1.LinkClicked+=new LinkLabelLinkClickedEventHandler(action1_LinkClicked);
            action1.Font = new Font("Tahoma", action1.Font.Size);
            action2 = new LinkLabel();
            action2.LinkClicked+=new LinkLabelLinkClickedEventHandler(action2_LinkClicked);
            action2.Font = new Font("Tahoma", action2.Font.Size);
            action3 = new LinkLabel();
            action3.LinkClicked+=new LinkLabelLinkClickedEventHandler(action3_LinkClicked);
            action3.Font = new Font("Tahoma", action3.Font.Size);

            this.Controls.Add(prompt);

            this.Controls.Add(explain1);
            this.Controls.Add(explain2);

            this.Controls.Add(furthurprompt);

            this.Controls.Add(action1);
            this.Controls.Add(action2);
            this.Controls.Add(action3);
        }

        /// <summary>
        /// i is the intended domain and a is the actual one; y adds up the heights of placed
        /// controls, offset by the prompt's location, which InitializeComponent sets to (0,0).
        /// </summary>
        public void UpdateDisplay(string i, string a)
        {
            int x=DENTW;
            int y=0;
            int curheight = 0;
            
            intentedDomain = i;
            actualDomain = a;

            int startx = prompt.Location.X;
            int starty = prompt.Location.Y;

            prompt.Text = "Are you sure you want to submit your "+intentedDomain+" password to "+actualDomain+"?";
            // Row height is GetLabelHeight's value for the full width plus INTERH, e.g. 30 + 5 =
            // 35, so y becomes 35.
            curheight = WebWalletUtil.GetLabelHeight(MAXWIDTH, prompt)+INTERH;
            prompt.Size = new Size(MAXWIDTH,curheight);
            y+=prompt.Height;

            //don't bother displaying the explanation
            //if the second domain is trusted
            //according to the reputation
            if(!webwallet.Browser.ReputationEvaluator.IsTrustedSite(actualDomain))
            {
                explain1.Location = new Point(startx + x, y+starty);
                explain1.Text = "If "+actualDomain+" claims to be related to "+intentedDomain+", it is fraudulent because in reality "+actualDomain+" has no relationship with "+intentedDomain+".";
                curheight = WebWalletUtil.GetLabelHeight(MAXWIDTH - DENTW, explain1)+INTERH;
                explain1.Size = new Size(MAXWIDTH-DENTW,curheight);
                // comparison_LinkClicked passes this control as the sender, so these domains
                // travel with it to ShowSiteComparison.
                explain1.Domain1 = intentedDomain;
                explain1.Domain2 = actualDomain;
                y+=explain1.Height;

                explain2.Location = new Point(startx + x, y+starty);
                explain2.Text = "You are highly recommended not to provide your "+intentedDomain+" password to "+actualDomain+".";
                curheight = WebWalletUtil.GetLabelHeight(MAXWIDTH - DENTW, explain2)+INTERH;
                explain2.Size = new Size(MAXWIDTH-DENTW,curheight);
                y+=explain2.Height;
                // Extra 5 px gap between the red warning and the "continue?" line.
                y+=5;

                furthurprompt.Location = new Point(startx, y+starty);
                furthurprompt.Text = "Do you want to continue?";
                furthurprompt.Size = new Size(MAXWIDTH, HUNIT);
                y+=furthurprompt.Height;
                y+=5;

                explain1.Show();
                explain2.Show();
                furthurprompt.Show();
            }
            else
            {
                // Only the warning rows are hidden; y stays at the prompt's bottom, so action1
                // goes right under the prompt, e.g. at (10,35).
                explain1.Hide();
                explain2.Hide();
                furthurprompt.Hide();
            }

            // The three action links are always placed, each at indent DENTW and stacked by its
            // measured height.
            action1.Location = new Point(startx + x, y+starty);
            action1.Text = "No. Go to the real "+intentedDomain+" instead.";
            curheight = WebWalletUtil.GetLabelHeight(MAXWIDTH - DENTW, action1)+INTERH;
            action1.Size = new Size(MAXWIDTH-DENTW,curheight);
            y+=action1.Height;

            action2.Location = new Point(startx + x, y+starty);
            action2.Text = "Yes. Continue at "+actualDomain+".";
            curheight = WebWalletUtil.GetLabelHeight(MAXWIDTH - DENTW, action2)+INTERH;
            action2.Size = new Size(MAXWIDTH-DENTW,curheight);
            y+=action2.Height;

            action3.Location = new Point(startx + x, y+starty);
            action3.Text = "No. Leave "+actualDomain+".";
            curheight = WebWalletUtil.GetLabelHeight(MAXWIDTH - DENTW, action3)+INTERH;
            action3.Size = new Size(MAXWIDTH-DENTW,curheight);
        }

        /// <summary>
        /// Sends the browser to the intended domain instead of submitting.
        /// </summary>
        private void action1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            webwallet.InputInterface.Browser.GotoSafePath(intentedDomain, true);
        }

        private void action2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // In confirm-only mode the secondary interface is restored and the stored card is
            // switched to the intended domain.
            if (webwallet.InputInterface.OnlyConfirm == true)
            {
                webwallet.InputInterface.RestoreSecondaryInterfaceAsOnlyConfirm();
                webwallet.InputInterface.SwitchConflictedStoredCard(this.intentedDomain);
            }
            else 
            {
                // With pending submission data, the data is submitted and the secondary interface
                // is replaced by a new card; with none, the DND secondary interface is shown.
                if (webwallet.InputInterface.DataSubmission != null)
                {
                    webwallet.InputInterface.Submit();
                    webwallet.InputInterface.HideSecondaryInterface();
                    webwallet.InputInterface.ShowNewCard(true);
                }
                else
                {
                    webwallet.InputInterface.ShowSecondaryInterface(DataInputInterface.SECONDDISPLAY.DND, true);
                }
            }
        }

        private void action3_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            webwallet.InputInterface.Browser.GoHome();
        }

        /// <summary>
        /// Only explain1 is wired to this handler, so the sender is that DomainComparison.
        /// </summary>
        private void comparison_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            webwallet.ShowSiteComparison(sender as DomainComparison);
        }

        /// <summary>
        /// Dots are 5x5, 8 px left of each item and 5 px below its top; the warning's dot is red to
        /// match its text. All action links share one Left, so their dots reuse action1's x.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            Graphics g = pe.Graphics;
            SolidBrush blackb = new SolidBrush(Color.Black);
            SolidBrush redb = new SolidBrush(Color.Red);

            float pointlx, pointly;
            float pointw = 5;
            float pointh = 5;
            float pointlxsh = 8;
            float pointlysh = 5;
            if(explain1.Visible == true)
            {
                pointlx = explain1.Left - pointlxsh;
                pointly = explain1.Top + pointlysh;
			    g.FillEllipse(blackb, pointlx, pointly, pointw, pointh);
            }
            if (explain2.Visible == true)
            {
                pointlx = explain2.Left - pointlxsh;
                pointly = explain2.Top + pointlysh;
			    g.FillEllipse(redb, pointlx, pointly, pointw, pointh);
            }

            pointlx = action1.Left - pointlxsh;
            pointly = action1.Top + pointlysh;
			g.FillEllipse(blackb, pointlx, pointly, pointw, pointh);

            pointly = action2.Top + pointlysh;
			g.FillEllipse(blackb, pointlx, pointly, pointw, pointh);

            pointly = action3.Top + pointlysh;
			g.FillEllipse(blackb, pointlx, pointly, pointw, pointh);
            // Brushes are created on every paint and disposed here.
            blackb.Dispose();
            redb.Dispose();
        }
    }
}
