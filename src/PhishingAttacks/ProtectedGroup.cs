/*
 * Adapts the inline protection group to the phishing attack recorded for the current page's
 * domain. The attack type comes from the browser's phishing monitor, and the analysis is the same
 * hard-coded one the base class runs. Depending on the type, the groups are dropped, the password
 * field is locked, or highlighting proceeds as usual. The password input it picks is exposed to
 * callers.
 */
using System;
using System.Collections;

using mshtml;

using PrivacyGuard.BackEndImpl;
using PrivacyGuard.PrivacyGuardUtils;

using PrivacyGuard.WebWallet.ConstantAttributes;
using PrivacyGuard.WebWallet.InlineProtectionToolkit.SensitiveData;

namespace PrivacyGuard.PhishingAttacks
{
	public class ProtectedGroup : WebWallet.InlineProtectionToolkit.ProtectedGroup
	{
		private IHTMLInputElement passwordInput;
		public IHTMLInputElement PasswordInput{get {return passwordInput;}}

		public ProtectedGroup(IEBrowser b) : base (b)
		{
		}

		//Inherited from webwallet.inlineprotectiontoolkit.protectedgroup
		public override void FormProtectedGroup(IHTMLDocument2 doc, bool h)
		{
			// Cleared first so that a missing document or a missing password field never leaves
			// the previous page's input in place.
			passwordInput = null;
			if(doc == null) return;

			string domain = IEUtil.GetDomainName(doc.url);
			PhishingConfig.ATTACKTYPE type = browser.Phishingmonitor.GetPhishingType(domain);

			groups = analyzer.HardcodedAnalyze(doc);

			if(groups.Count == 0) focus = null;
				else 
					if(type.Equals(PhishingConfig.ATTACKTYPE.FORM) || 
						type.Equals(PhishingConfig.ATTACKTYPE.FAKESUG))
					{
						// For form and fake-suggestion attacks, the password input is recorded
						// unchanged and every group is discarded, so nothing is annotated or
						// highlighted.
						passwordInput = MaskCurrentPassword(false);
						groups = new ArrayList();
						focus = null;
					}
					else
						if(type.Equals(PhishingConfig.ATTACKTYPE.IMAGEMAP))
						{
							passwordInput = MaskCurrentPassword(false);
							passwordInput.readOnly = true;
							groups = new ArrayList();
							focus = null;
						}
						else
							if(type.Equals(PhishingConfig.ATTACKTYPE.FAKEWW))
							{
								// For a fake wallet attack, annotation runs as usual, but the
								// first holder stays at full opacity and its password field
								// becomes read-only and grey.
								focus = groups[0] as ProtectedHolder;
								InlineAnnotation(doc);
								focus.ForceHighlight(true);
								passwordInput = MaskCurrentPassword(true);
							}
							else
							{
								focus = groups[0] as ProtectedHolder;
								InlineAnnotation(doc);
								focus.ForceHighlight(h);
							}
		}

		//change current password field to blank and readonly
		private IHTMLInputElement MaskCurrentPassword(bool b)
		{
			ProtectedHolder holder = groups[0] as ProtectedHolder;
			ArrayList list = holder.Items;
			foreach(ProtectedInput pi in list)
				if(pi.SensitiveType.Equals(INPUTTYPE.LOGIN_PASSWORD))
				{
					IHTMLInputElement element = pi.Elem;
					if(b)
					{
						element.readOnly = true;
						(element as IHTMLElement).style.backgroundColor = READYONLYCOLOR;
					}
					return element;
				}
			return null;
		}
	} //class ProtectedGroup
} //namespace PrivacyGuard.PhishingAttacks
