using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using AxSHDocVw;
using mshtml;
using PrivacyGuard.IEBrowserSecurityToolkit;
using PrivacyGuard.AnnotationToolkit;

namespace PrivacyGuard.PrivacyGuardUtils
{
	/// <summary>
	/// Summary description for IEUtil.
	/// Generic, static routine for different browsing functions
	/// </summary>
	public class IEUtil
	{
        public static string GetUrl(string domain)
        {
            return "http://www." + domain + "/";
        }

        public static string GetPhishingUrl(string url, string phishinghost)
        {
            string pattern = @"(\w+)://([^/]+)/(\S*)"; 
            Match m = Regex.Match(url, pattern, RegexOptions.IgnoreCase);
            if (m.Success == true)
            {
                string origpostfix = m.Groups[3].ToString();
                return "http://" + phishinghost + "/" + origpostfix;
            }
            return url;
        }
        public static string GetDomainName(string url)
        {
            string pattern = @"(\w+)://([^/]+)/(\S*)"; 
            Match m = Regex.Match(url, pattern, RegexOptions.IgnoreCase);
            if (m.Success == true)
            {
                string domain = m.Groups[2].ToString();
                // Check IP address
                string IPpattern = @"^(\d+)\.(\d+)\.(\d+)\.(\d+)$";
                Match ms = Regex.Match(domain, IPpattern, RegexOptions.IgnoreCase);
                if (ms.Success == true)
                    return domain;
                else
                {
                    string[] labels = Regex.Split(domain, Regex.Escape("."));
                    int len = labels.Length;
                    return len < 2 ? domain : labels[len-2] + "." + labels[len-1];
                }
            }
            return null;
        }
        public static string GetProtocolasPrefix(string url)
        {
            // Returns group 1, the scheme without "://", e.g. "https", or null when the URL does
            // not match.
            string pattern = @"(\w+)://([^/]+)/(\S*)"; 
            Match m = Regex.Match(url, pattern, RegexOptions.IgnoreCase);
            if (m.Success == true)
                return m.Groups[1].ToString();
            else
                return null;
        }

        public static AnimationIcon FormAnimationIcon(Warningbar warningBar, AxWebBrowser browsingWindow, Point p)
        {
            // The browser is used only for this null-document check; when a document exists the
            // result is the same as the overload without a browser.
            IHTMLDocument2 doc = (IHTMLDocument2) browsingWindow.Document;
			if (doc == null)
				return null;
            
            // form the destinatin point
            Rectangle afterClientRect = warningBar.RectangleToScreen(warningBar.ClientRectangle);
            // Destination is the bottom-centre of the warning bar in screen coordinates, e.g. a
            // bar at screen left 0, width 1024, bottom 90 gives (512, 90).
            Point destP = new Point(afterClientRect.Left + afterClientRect.Width / 2, afterClientRect.Bottom);

            return new FlyingIcon(p, destP);
        }

        public static AnimationIcon FormAnimationIcon(Warningbar warningBar, Point p)
        {
            // form the destinatin point
            Rectangle afterClientRect = warningBar.RectangleToScreen(warningBar.ClientRectangle);
            Point destP = new Point(afterClientRect.Left + afterClientRect.Width / 2, afterClientRect.Bottom);

            return new FlyingIcon(p, destP);
        }

		public static AnimationChar FormAnimationChar(AxWebBrowser browsingWindow, string letter)
		{
			string sensitiveLetter = letter;
			// for password window
			bool confidential = true;
			// The cast requires the control's grandparent to be an IEBrowser. For the FORM and
			// FAKESUG attack types a typed password letter is shown as typed; for every other type
			// a keystroke in a password input is replaced by "*".
			IEBrowser ieBrowser = (IEBrowser) browsingWindow.Parent.Parent;
            PrivacyGuard.PhishingAttacks.PhishingConfig.ATTACKTYPE attType = ieBrowser.Phishingmonitor.GetPhishingType(ieBrowser.GetDomainName(true));
            if (attType == PrivacyGuard.PhishingAttacks.PhishingConfig.ATTACKTYPE.FORM ||
                attType == PrivacyGuard.PhishingAttacks.PhishingConfig.ATTACKTYPE.FAKESUG)
                confidential = false;
			// get char location
			IHTMLDocument2 doc = (IHTMLDocument2) browsingWindow.Document;
			if (doc == null)
				return null;

			IHTMLElement activeElement = doc.activeElement;
			if (activeElement == null)
				return null;

			if (activeElement is IHTMLInputElement)
			{
				IHTMLInputElement inputElement = activeElement as IHTMLInputElement;
				if (inputElement.type.Equals("password"))
					if (confidential)
						sensitiveLetter = "*";
			}


			// form destination point
			Rectangle rect = browsingWindow.RectangleToScreen (browsingWindow.ClientRectangle);	
			// Destination is the centre of the browser's client area on screen. The source is the
			// focused element's top-left from getBoundingClientRect, which is relative to the page
			// viewport, so the client area's screen origin is added. E.g. a client area at (100,
			// 200) sized 800×600 and an element at (30, 40) give source (130, 240) and destination
			// (500, 500).
			Point destP = new Point (rect.Left + rect.Width/2, rect.Top + rect.Height/2);
			// form the source point

				IHTMLRect charrect = ((IHTMLElement2)activeElement).getBoundingClientRect();	
				Point characterPoint = new Point (charrect.left+rect.Left,charrect.top+rect.Top);	

			return new ZoomingChar (sensitiveLetter, characterPoint, destP);
		}

	}
}
