/*
 * Shows a status bar image that switches between protected and unprotected pictures, starting
 * unprotected.
 */
using System.Drawing;
using System.Windows.Forms;
using PrivacyGuard;
using PrivacyGuard.PrivacyGuardUtils;

namespace PrivacyGuard.IEBrowserToolkit
{
    public class Statusbar : System.Windows.Forms.Panel
    {
        public const int FIXEDY = 22;
        
        private PictureBox status;

        private string protected_image   = "images/protected_statusbar.png";
        private string unprotected_image = "images/unprotected_statusbar.png";
        
        public Statusbar()
        {
            InitializeComponent();
        }
        
        private void InitializeComponent() 
        {
            this.Size = new System.Drawing.Size(1024, FIXEDY);

            status = new PictureBox();
            status.Size = new Size(this.Size.Width, this.Size.Height);
            status.Image = Image.FromFile(unprotected_image);

            this.Controls.Add(status);
        }
        
        public void Secure (bool secure)
        {
            // Releases the current image before loading the replacement, since Image.FromFile
            // keeps its file open until the image is disposed.
            status.Image.Dispose();
            if (secure)
                status.Image = Image.FromFile(protected_image);
            else
                status.Image = Image.FromFile(unprotected_image);
        }
    }
}
