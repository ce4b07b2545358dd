/*
 * Draws an address bar image with a label on top showing the current URL, and answers protocol and
 * host queries about that URL through IEUtil.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PrivacyGuard;
using PrivacyGuard.PrivacyGuardUtils;

namespace PrivacyGuard.IEBrowserToolkit
{
    public class Addressbar : Panel
    {
        protected IEBrowser browser;
        private PictureBox address;
        protected Label url;
        protected string urlBeingDisplayed;

        private string image_uri = "images/addressbar.png";

        public Addressbar(IEBrowser b)
        {
            browser = b;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.Size = new Size(1024, 22);

            address = new PictureBox();
            address.Size = new Size(this.Size.Width, this.Size.Height);
            address.Image = Image.FromFile(image_uri);

            url = new Label();
            url.Location = new System.Drawing.Point(70, 5);
            url.Size = new System.Drawing.Size(878, 15);
            url.Text = "";
            url.Font = new Font("Tahoma", url.Font.Size);
            url.BackColor = Color.White;
            url.TextAlign = ContentAlignment.MiddleLeft;

            this.Controls.Add(url);
            this.Controls.Add(address);
        }

        public virtual void UpdateUrl (String str) 
        {
            urlBeingDisplayed = str;            
            // Doubles ampersands so the label shows them literally rather than as mnemonic
            // markers; the unescaped string is kept for the queries below.
            url.Text = str.Replace("&", "&&");
        }

        // Return a descriptive string of the protocol
        public string GetProtocol()
        {
            string prefix = PrivacyGuardUtils.IEUtil.GetProtocolasPrefix(this.urlBeingDisplayed);
            // Any prefix other than https, including http, yields the plain description.
            if (prefix.Equals("https"))
                return "HyperText Transfer Protocol with Privacy";
            else
                return "HyperText Transfer Protocol";
        }

        // Return only the hostname without the protocol and path
        public string GetDomainName()
        {
            return PrivacyGuardUtils.IEUtil.GetDomainName(this.urlBeingDisplayed);
        }
    }
}
