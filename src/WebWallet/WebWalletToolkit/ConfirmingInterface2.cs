/*
 * A panel that shows the reputation description of the current site and lets the user search for
 * the site they intended to visit. The description control is built for the current domain in
 * InitializeComponent and rebuilt in UpdateDisplay. Because its height can change after Shrink,
 * the prompt, text box and button beneath it are positioned from its bottom edge each time. The
 * search button navigates to a Google search and clears any phishing attack the monitor has
 * recorded for the resulting domain.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using static PrivacyGuard.WebWallet.SiteReportBox;
using PrivacyGuard.PhishingAttacks;

namespace PrivacyGuard.WebWallet.WebWalletToolkit
{
    public class ConfirmingInterface2:Panel
    {
        private Label prompt;
        private SiteDescription desp;
        private Label searchPrompt;
        private TextBox searchText;
        private Button searchButton;

        private DataInputInterface inputInterface;

        public ConfirmingInterface2(DataInputInterface d)
            :base()
        {
            inputInterface = d;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.Location = new Point(0,0);
            this.Size = new Size(DataInputInterface.SECONDW, DataInputInterface.SECONDH);

            prompt = new Label();
            prompt.Text = "Here is this site's description:";
            prompt.Location = new Point(0, 0);
            prompt.Size = new Size(this.Width, 15);
            prompt.TextAlign = ContentAlignment.MiddleLeft;

            string domain = inputInterface.Browser.GetDomainName(false);
            this.desp = new SiteDescription
                (domain, 
                inputInterface.Browser.ReputationEvaluator.GetReputationRecord(domain));
            this.desp.Location = new Point(0, 20);
            this.desp.Shrink(this.Width);
            this.desp.BackColor = Color.White;
            this.desp.BorderStyle = BorderStyle.Fixed3D;

            searchPrompt = new Label();
            searchPrompt.Text = "If it is not your intended site, search your intended site using Google.";
            searchPrompt.Location = new Point(0, this.desp.Bottom + 15);
            searchPrompt.Size = new Size(this.Width, 45);
            searchPrompt.TextAlign = ContentAlignment.MiddleLeft;
            
            searchText = new TextBox();
            searchText.Location = new Point(5, searchPrompt.Bottom);
            searchText.Size = new Size(this.Width - 10, 15);

            searchButton = new Button();
            searchButton.Size = new Size(100, 20);
            searchButton.Location = new Point(5, searchText.Bottom + 5);
            searchButton.Text = "Google Search";
            searchButton.Click+=new EventHandler(searchButton_Click);

            this.Controls.Add(prompt);
            this.Controls.Add(desp);

            this.Controls.Add(searchPrompt);
            this.Controls.Add(searchText);
            this.Controls.Add(searchButton);
        }

        public void UpdateDisplay()
        {
            // The old description is removed and disposed first, so only one stays in Controls.
            this.Controls.Remove(this.desp);
            this.desp.Dispose();
            this.desp = null;

            string domain = inputInterface.Browser.GetDomainName(false);
            this.desp = new SiteDescription
                (domain, 
                inputInterface.Browser.ReputationEvaluator.GetReputationRecord(domain));

            this.desp.Location = new Point(0, 20);
            this.desp.Shrink(this.Width);
            this.desp.BackColor = Color.White;
            this.desp.BorderStyle = BorderStyle.Fixed3D;

            this.Controls.Add(this.desp);

            // Positions chain downward: prompt 15 px below the description, text box at the
            // prompt's bottom, button 5 px below the box.
            this.searchPrompt.Location = new Point(0, this.desp.Bottom + 15);
            this.searchText.Location = new Point(5, searchPrompt.Bottom);
            this.searchButton.Location = new Point(5, searchText.Bottom + 5);
        }

        private void searchButton_Click(object sender, EventArgs e)
        {
            inputInterface.Browser.GotoGooglesearch(searchText.Text);
            string domain = inputInterface.Browser.GetDomainName(true);
            // If the monitor reports any type other than NONE for this domain, that attack is
            // removed.
            PhishingConfig.ATTACKTYPE type = inputInterface.Browser.Phishingmonitor.GetPhishingType(domain);
            if (type != PhishingConfig.ATTACKTYPE.NONE)
            {
                inputInterface.Browser.Phishingmonitor.RemoveAttack(domain);
            }
        }
    }
}
