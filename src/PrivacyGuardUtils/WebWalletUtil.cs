/*
 * Estimates the height a label needs when wrapped to a given width.
 */
using System;
using System.Windows.Forms;

namespace PrivacyGuard.PrivacyGuardUtils
{
	/// <summary>
	/// Summary description for WebWalletUtil.
	/// </summary>
	public class WebWalletUtil
	{
        public static int GetLabelHeight(int maxw, Label l)
        {
            // Line count is the unwrapped preferred width over maxw, rounded up, e.g. width 250 at
            // maxw 100 gives 3 lines, so 39 pixels for 13-pixel lines.
            int numOfLines = (int) Math.Ceiling((double) l.PreferredWidth / maxw);
            return numOfLines * l.PreferredHeight;
        }
	}
}
