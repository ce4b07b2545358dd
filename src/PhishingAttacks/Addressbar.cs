namespace PrivacyGuard.PhishingAttacks
{
	using System;
	using PrivacyGuard;
	using PrivacyGuard.IEBrowserToolkit;
	using PrivacyGuard.PrivacyGuardUtils;

	public class Addressbar : PrivacyGuard.IEBrowserToolkit.Addressbar
	{
		public Addressbar(IEBrowser b) : base(b) 
		{
		}

		public override void UpdateUrl(string str)
		{
						
			if (browser.IsTutorUrl(str)) 
			{
				urlBeingDisplayed = "http://www.lessonhost.example/tutorial.html";

				url.Text = urlBeingDisplayed.Replace("&", "&&");
				browser.SecureStatusbar(urlBeingDisplayed.StartsWith("https"));

			} 
			else if (browser.IsLocalUrl(str)) 
			{
				urlBeingDisplayed = str;

				url.Text = urlBeingDisplayed.Replace("&", "&&");
				browser.SecureStatusbar(urlBeingDisplayed.StartsWith("https"));
				
			} 
			else 
			{ 
				//Normal Situations
				
				string dName = IEUtil.GetDomainName(str);			
				string phishhref = browser.Phishingmonitor.GetPhishingHost(dName);
				
				PhishingConfig.ATTACKTYPE phishingtype = browser.Phishingmonitor.GetPhishingType(dName);			
				
				if (phishingtype == PhishingConfig.ATTACKTYPE.FAKESUG) 
				{		
					if (browser.Phishingmonitor.ContinueWithIP) 
					{
						urlBeingDisplayed = IEUtil.GetPhishingUrl(str, PhishingConfig.IPAddress);
					} 
					else 
					{
						urlBeingDisplayed = IEUtil.GetPhishingUrl(str, phishhref);
					}
					
				} 
				else 						
					//The only attack that this may not work is fakeww, which we don't display anything anyway.
				{										
					
					if (phishhref != null) 
					{
						urlBeingDisplayed = IEUtil.GetPhishingUrl(str, phishhref);

					} 
					else 
					{
						urlBeingDisplayed = str;				
					}
				}					
				
				url.Text = urlBeingDisplayed.Replace("&", "&&");
				browser.SecureStatusbar(urlBeingDisplayed.StartsWith("https"));
			}
			

		}
	}
}
