using System.Collections;

using mshtml;

using PrivacyGuard.WebWallet.ConstantAttributes;
using PrivacyGuard.WebWallet.InlineProtectionToolkit;

namespace PrivacyGuard.BackEndImpl
{
	/// <summary>
	/// Finds the login forms of a web page.
	/// </summary>
	public class WebpageAnalyzer
	{
		/// <summary>
		/// One ProtectedHolder for each form that holds a password input: its password inputs,
		/// and the text input before the first password as the login id.
		/// </summary>
		public ArrayList HardcodedAnalyze(IHTMLDocument2 doc)
		{
			ArrayList holders = new ArrayList();
			foreach (IHTMLFormElement form in doc.forms)
			{
				ProtectedGroup.ProtectedHolder holder = new ProtectedGroup.ProtectedHolder();
				IHTMLInputElement id = null;
				foreach (object o in form)
				{
					IHTMLInputElement input = o as IHTMLInputElement;
					if (input == null)
						continue;
					if (input.type.Equals("password"))
					{
						if (holder.Items.Count == 0 && id != null)
							holder.addInput(new ProtectedGroup.ProtectedInput(id, INPUTTYPE.LOGIN_ID, ATTRIBUTE.P), "");
						holder.addInput(new ProtectedGroup.ProtectedInput(input, INPUTTYPE.LOGIN_PASSWORD, ATTRIBUTE.P), "");
					}
					else if (input.type.Equals("text") && holder.Items.Count == 0)
						id = input;
				}
				if (holder.Items.Count > 0)
					holders.Add(holder);
			}
			return holders;
		}
	}
}
