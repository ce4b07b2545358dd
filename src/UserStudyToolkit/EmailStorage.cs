/*
 * Builds the study inbox's list of emails from a config file: each line naming one of a fixed set
 * of domain keys adds an email with a fixed subject and a local HTML page path, in file order.
 * Each email then gets a timestamp on yesterday's date, taken in order from a fixed list of times.
 * The list is filled once, in the constructor, and exposed as is through Emails; DefaultEmailUrl
 * names the page to show before any email is opened.
 */
using System;
using System.IO;
using System.Collections;

namespace PrivacyGuard.UserStudyToolkit
{
	/// <summary>
	/// Summary description for EmailStorage.
	/// </summary>
	public class EmailStorage
	{
		private string defaultEmailUrl = "emails/welcome.html";
		/// <summary>
		/// Holds Email objects; callers such as EmailInbox cast each item back to Email.
		/// </summary>
		private ArrayList emails;
		/// <summary>
		/// Timestamp strings, used only to fill each Email's Date by position.
		/// </summary>
		private ArrayList dates;

		public ArrayList Emails
		{
			get {
				return emails;
			}
		}

		public string DefaultEmailUrl
		{
			get {
				return defaultEmailUrl;
			}
		}

		public EmailStorage()
		{
			emails = new ArrayList();
			dates = new ArrayList();
			InitializeData();
		}

		private void InitializeData()
		{
			// The path is relative, so it resolves against the current working directory. A line
			// must equal a key exactly, case and surrounding spaces included; any other line is
			// skipped, and a key listed twice adds two emails.
			StreamReader sr = File.OpenText("status/config/current/emails.txt");
			string line;

			while((line = sr.ReadLine()) != null)
				if(line.Equals("ae.com"))
					emails.Add (new Email("Fwd: Men's Clearance at American Eagle Outfitters", "emails/ae.html"));
				else if(line.Equals("amazon.com"))
					emails.Add (new Email("Fwd: New Releases Update", "emails/amazon.html")); 
				else if(line.Equals("apple.com"))
					emails.Add (new Email("Fwd: PowerBook G4 at Apple.com", "emails/apple.html")); 
				else if(line.Equals("bestbuy.com"))
					emails.Add (new Email("Fwd: Featured Digital Cameras at BestBuy", "emails/bestbuy.html")); 
				else if(line.Equals("bloomingdales.com"))
					emails.Add (new Email("Fwd: Men's Sales at Bloomingdale's", "emails/bloomingdales.html")); 
				else if(line.Equals("buy.com"))
					emails.Add (new Email("Fwd: Sporting Equipments at Buy.com", "emails/buy.html")); 
				else if(line.Equals("compusa.com"))
					emails.Add (new Email("Fwd: Recommanded Notebooks at CompUSA", "emails/compusa.html")); 
				else if(line.Equals("deepdiscountdvd.com"))
					emails.Add (new Email("Fwd: DVD Bargains at DeepDiscountDVD", "emails/deepdiscountdvd.html")); 
				else if(line.Equals("dvdplanet.com"))
					emails.Add (new Email("Fwd: Bargain DVD Deals at DVDPLANET", "emails/dvdplanet.html")); 
				else if(line.Equals("ebgames.com"))
					emails.Add (new Email("Fwd: Recommended XBOX games", "emails/ebgames.html")); 
				else if(line.Equals("hsn.com"))
					emails.Add (new Email("Fwd: Fashion Watches at HSN", "emails/hsn.html")); 
				else if(line.Equals("kbtoys.com"))
					emails.Add (new Email("Fwd: Recommended Baby Books at KBtoys", "emails/kbtoys.html")); 
				else if(line.Equals("kmart.com"))
					emails.Add (new Email("Fwd: Featured MP3 Players at Kmart", "emails/kmart.html")); 
				else if(line.Equals("macys.com"))
					emails.Add (new Email("Fwd: Macy*s's Recommended Men's Jeans", "emails/macys.html")); 
				else if(line.Equals("pcconnection.com"))
					emails.Add (new Email("Fwd: Featured Scanners at PC Connection", "emails/pcconnection.html")); 
				else if(line.Equals("radioshack.com"))
					emails.Add (new Email("Fwd: Featured Televisions at RadioShack", "emails/radioshack.html")); 
				else if(line.Equals("staples.com"))
					emails.Add (new Email("Fwd: Weekly Deals at Staples", "emails/staples.html")); 
				else if(line.Equals("target.com"))
					emails.Add (new Email("Fwd: Featured DVD Players at Target", "emails/target.html")); 
				else if(line.Equals("travelocity.com"))
					emails.Add (new Email("Fwd: Travelocity FareWatcher Service", "emails/travelocity.html")); 
				else if(line.Equals("yahoo.com"))
					emails.Add (new Email("Fwd: Recommended Digital Cameras at Yahoo! Shopping", "emails/yahoo.html")); 



			sr.Close();
			// Initialize email dates here
			DateTime currentDate = DateTime.Now.Subtract(new TimeSpan(1, 0, 0, 0, 0));
			// Yesterday is now minus one day, so each string is yesterday's short date in the
			// current culture plus a fixed time, e.g. with three keys in the file the emails get
			// 8:34 AM, 10:02 AM and 10:11 AM in file order.
			dates.Add (currentDate.ToShortDateString() + " " + "8:34 AM");
			dates.Add (currentDate.ToShortDateString() + " " + "10:02 AM");
			dates.Add (currentDate.ToShortDateString() + " " + "10:11 AM");
			dates.Add (currentDate.ToShortDateString() + " " + "10:15 AM");
			dates.Add (currentDate.ToShortDateString() + " " + "10:22 AM");
			dates.Add (currentDate.ToShortDateString() + " " + "12:12 PM");
			dates.Add (currentDate.ToShortDateString() + " " + "12:15 PM");
			dates.Add (currentDate.ToShortDateString() + " " + "12:34 PM");
			dates.Add (currentDate.ToShortDateString() + " " + "12:47 PM");
			dates.Add (currentDate.ToShortDateString() + " " + "1:05 PM");
			dates.Add (currentDate.ToShortDateString() + " " + "1:06 PM");
			dates.Add (currentDate.ToShortDateString() + " " + "1:17 PM");
			dates.Add (currentDate.ToShortDateString() + " " + "1:29 PM");
			dates.Add (currentDate.ToShortDateString() + " " + "2:11 PM");
			dates.Add (currentDate.ToShortDateString() + " " + "2:15 PM");
			dates.Add (currentDate.ToShortDateString() + " " + "2:22 PM");
			dates.Add (currentDate.ToShortDateString() + " " + "3:29 PM");
			dates.Add (currentDate.ToShortDateString() + " " + "4:00 PM");
			dates.Add (currentDate.ToShortDateString() + " " + "6:57 PM");
			dates.Add (currentDate.ToShortDateString() + " " + "7:00 PM");
			// The i-th email gets the i-th time, so emails from later lines of the file show later
			// times in the day.
			for (int i = 0; i < emails.Count; i++)
				((Email) emails[i]).Date = (string) dates[i];
		}

		/// <summary>
		/// One inbox entry; subject and page path are fixed at construction, while Date is set
		/// afterwards by InitializeData.
		/// </summary>
		public class Email 
		{
			private string subject;
			private string date;
			private string emailuri;
			
			public string Subject
			{
				get { return subject; }
			}
			
			public string Date
			{
				get { return date; }
				set { date = value; }
			}

			public string Emailuri
			{
				get { return emailuri; }
			}

			public Email(string s, string u)
			{
				subject = s;
				emailuri = u;
			}
			
		}	

	}
}
