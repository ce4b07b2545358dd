/*
 * Decides whether a browser action on a page element may go ahead. It returns true at once when
 * there is no document or element, when the browser's protocol string equals the listed text, or
 * when the element is not an input. Otherwise, if the lookup table maps the domain to the input's
 * value, it shows ConfirmationDialog modally and returns its IsOK.
 */
using System;
using System.Collections;
using mshtml;
using PrivacyGuard.BackEndImpl;

namespace PrivacyGuard.ConfirmationToolkit
{
	public class ConfirmationTrigger
	{
		private Hashtable lookupTable;
		private IEBrowser browser;

		public ConfirmationTrigger()
		{
			lookupTable = new Hashtable();
			InitializeLookupTable();
		}

		private void InitializeLookupTable()
		{
			// Currently the single entry; keys are domain names, and values are compared against
			// the clicked input's value.
			lookupTable.Add("amazon.com", "Continue");
		}

		public bool ContinueProcess(IEBrowser b, IHTMLElement src)
		{
			browser = b;
			IHTMLDocument2 doc = browser.GetDocument();
			if(doc == null || src == null)
				return true;
			string protocol = browser.GetProtocol(false);
			if(protocol.Equals("HyperText Transfer Protocol with Privacy"))
				return true;
			if(!(src is IHTMLInputElement))
				return true;
			IHTMLInputElement input = src as IHTMLInputElement; 
			string domainname = browser.GetDomainName(true);
			if(HardcodedAnalyze(domainname, input))
			{
				ConfirmationDialog confirmdlg = new ConfirmationDialog(browser);
				// Blocks until the dialog closes, so IsOK is final when it is read.
				confirmdlg.ShowDialog();
				if(confirmdlg.IsOK)
					return true;
				else
					return false;
			}
			else
				return true;
		}

		private bool HardcodedAnalyze(string domainname, IHTMLInputElement input)
		{
			// A domain missing from the table yields null, which counts as no match.
			string val = (string)lookupTable[domainname];
			if(val == null || !val.Equals(input.value))
				return false;
			else
				return true;
		}
	}
}
