/*
 * Shows a static menu bar image that fills a 1024 by 24 panel and has no interaction.
 */
using System.Drawing;
using System.Windows.Forms;
using PrivacyGuard;
using PrivacyGuard.PrivacyGuardUtils;

namespace PrivacyGuard.IEBrowserToolkit
{
    public class Menubar : System.Windows.Forms.Panel
    {
        private PictureBox menu;
        private string image_uri = "images/menubar.png";
        
        public Menubar()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.Size = new Size(1024, 24);

            menu = new PictureBox();
            menu.Size = new Size(this.Size.Width, this.Size.Height);
            menu.Image = Image.FromFile(image_uri);

            this.Controls.Add(menu);
        }
    }
}
