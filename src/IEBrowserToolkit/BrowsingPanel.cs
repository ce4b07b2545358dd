/*
 * Hosts the embedded web browser control in the page area and paints an orange-red frame along the
 * panel edge; SetBrowsingWindow must be called before UpdateDisplay.
 */
using System.Drawing;
using System.Windows.Forms;
using AxSHDocVw;
using PrivacyGuard;

namespace PrivacyGuard.IEBrowserToolkit
{
    public class BrowsingPanel : Panel
    {
        protected IEBrowser browser;
        protected AxWebBrowser browsingWindow;

        public BrowsingPanel(IEBrowser b)
        {
            browser = b;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.Location = new System.Drawing.Point(0, IEBrowser.PAGEY);
            this.Size = new System.Drawing.Size(1024, IEBrowser.PAGEH);
        }

        public void SetBrowsingWindow(AxWebBrowser ie)
        {
            this.browsingWindow = ie;
        }

        public virtual void UpdateDisplay(bool border)
        {
            if (border) {
                // Insets the browser by 3 on every side so the frame drawn in OnPaint stays
                // visible; for example, a panel 1024 wide gives a browser 1018 wide.
                browsingWindow.Location = new Point(3, 3);
                browsingWindow.Size = new Size(this.Width-6, this.Height-6);
            } else {
                browsingWindow.Location = new Point(0, 0);
                browsingWindow.Size = this.Size;
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            Graphics g = pe.Graphics;		    
            Pen pen = new Pen(Color.OrangeRed, 5);
            g.DrawRectangle(pen, 0, 0, Width, Height);
            pen.Dispose();
        }
    }
}
