/*
 * Keeps one phishing configuration per browser and passes domain lookups (phishing host, attack
 * type) and attack removal straight through to it. It also stores two public flags for IP-based
 * phishing detection, which other code reads and sets.
 */
using Microsoft.Win32;
using System.Security.Cryptography;
using mshtml;
using System.Windows.Forms;

using PrivacyGuard.BackEndImpl;
using PrivacyGuard.PrivacyGuardUtils;

namespace PrivacyGuard.PhishingAttacks
{
	public class PhishingMonitor
	{
		private IEBrowser browser;
		private PhishingConfig config;
		private bool continueWithIP = true;
		/// <summary>
		/// By default, continuing to a bare IP address is allowed and has not been acknowledged.
		/// Nothing in this class reads either flag.
		/// </summary>
		private bool acknowledgeIP = false;

		//properties for IP phishing detection
		public bool ContinueWithIP 
		{
			set {continueWithIP=value;}
			get { return continueWithIP;}
		}
		public bool AcknowledgeIP 
		{
			set {acknowledgeIP=value;}
			get { return acknowledgeIP;}
		}
						
		public PhishingMonitor(IEBrowser b)
		{
			browser = b;
			config = new PhishingConfig();
		}
		public string GetPhishingHost(string d)
		{
			return config.GetPhishingHost(d);
		}

		public PhishingConfig.ATTACKTYPE GetPhishingType(string d)
		{
			return config.GetPhishingType(d);
		}

		public void RemoveAttack(string domain)
		{
			config.RemoveAttack(domain);
		}

	} //class PhishingMonitor
}
