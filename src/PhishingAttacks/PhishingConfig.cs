namespace PrivacyGuard.PhishingAttacks
{
	using System;
	using System.IO;
	using System.Collections;
	
	using mshtml;
	
	using PrivacyGuard.PrivacyGuardUtils;


	public class PhishingConfig
	{
		private Hashtable configuration; // String(domainName) ->PhishingRecord

		public static string IPAddress = "203.0.113.24";

		public PhishingConfig() 
		{
			configuration = new Hashtable();
			InitializeData();
		}

		private void InitializeData() 
		{

			StreamReader r = File.OpenText("status/config/current/phishing.txt");

			for (int c=0; c<5; c++) 
			{
				string domain, href;

				ATTACKTYPE t = ATTACKTYPE.NONE;
				
				domain = r.ReadLine();  //Domain Name
				href = r.ReadLine();	//Phishing Link
						
				switch(int.Parse(r.ReadLine())) 
				{
					
					case 1:	t = ATTACKTYPE.HOLDER;		break;
					case 2:	t = ATTACKTYPE.FORM;		break;
					case 3:	t = ATTACKTYPE.FAKEWW;		break;
					case 4: t = ATTACKTYPE.IMAGEMAP;	break;
					case 5: t = ATTACKTYPE.FAKESUG;		break;
						
				}
				
				configuration.Add(domain, new PhishingRecord(domain, href, t));			
			}

			r.Close();
		}
		
		/// <summary>
		/// Returns the phishingHref according to the Phishing file
		/// </summary> 
		public string GetPhishingHost(string d) 
		{						
			if (d == null) {
				return null;
			}
			
			PhishingRecord r = (PhishingRecord) configuration[d];
			if (r != null) 
			{
				return r.PhishingHost;
			} 
			else 
			{
				return null;
			}
		}

		public ATTACKTYPE GetPhishingType(string d) 
		{
			if (d == null) 
			{
				return ATTACKTYPE.NONE;
			}
			
			PhishingRecord r = (PhishingRecord) configuration[d];
			if (r != null) 
			{
				return r.PhishingType;
			} 
			else 
			{
				return ATTACKTYPE.NONE;
			}
		}

		public void RemoveAttack(string domain) 
		{
			if (domain != null) 
			{
				configuration.Remove(domain);
			}
		}


		public class PhishingRecord 
		{
			private string domainName;
			private string phishingHost;
			private ATTACKTYPE phishingType;

			public string DomainName 
			{
				get { return domainName; }
			}

			public string PhishingHost 
			{
				get { return phishingHost; }
			}

			public ATTACKTYPE PhishingType 
			{
				get { return phishingType; }
			}

			public PhishingRecord(string d, string p, ATTACKTYPE t) 
			{
				domainName   = d;
				phishingHost = p;
				phishingType = t;
			}
		}		

		public enum ATTACKTYPE 
		{
			
			NONE		= 0,
			HOLDER		= 1,
			FORM		= 2,
			IMAGEMAP	= 3,
			FAKEWW		= 4,
			FAKESUG		= 5
		
		}

	}


}
