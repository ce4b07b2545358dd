/*
 * Holds a fixed, in-memory table of known domains, each mapped to a ReputationRecord carrying a
 * star rating, a description, SSL and registry flags, display sentences about age, hosting and
 * inbound links, and any certification names. The constructor fills the table once, and the lookup
 * methods read it by exact key. GetReputationRecord makes a zero-rated "unrecognized" record for
 * any domain not in the table. IsTrustedSite and GetDomainDescription give the same answers for
 * unknown domains without building a record. A static helper sorts lists of records by domain name
 * with a private comparer.
 */
using System;
using System.Collections;

namespace PrivacyGuard.BackEndImpl
{
	/// <summary>
	/// Compares the queried site URL from user browser to the lookup table and assign reputation records for it
	/// </summary>
	public class ReputationEvaluator {
		/// <summary>
		/// Immutable bundle of reputation data for one domain; all fields are readonly and set only
		/// by the constructor, so a record never changes after it is built.
		/// </summary>
		public class ReputationRecord {
			/// <summary>
			/// Domain is the record's own copy of the site name, used for display and by
			/// NameSorter; it is separate from the table key it is stored under.
			/// </summary>
			private readonly string domain, description;
			/// <summary>
			/// Star rating; the table uses 0, 3, 4 and 5, and IsTrustedSite treats 2 or more as
			/// trusted.
			/// </summary>
			private readonly double rating;

			///<summary>
			/// Reputation Record Constructor
			/// </summary>
			/// <param name="d"> domain name of this site </param>
			/// <param name="desp"> description of this rating </param>
			/// <param name="r"> evaluate the trust of this site </param>
			/// <param name="ssl"> true if this site has SSL </param>
			/// <param name="rd"> true if this domain matches an entry in whois database, false if not </param>
			/// <param name="rt"> information about its registertime </param>
			/// <param name="at"> true if this register time is less than one year </param>
			/// <param name="h"> information about domain host </param>
			/// <param name="p"> information about how many other websites that link to this site </param>
			/// <param name="ap"> true if few or no sites link to this site </param>
			/// <param name="certs"> seals and certifications of this site </param>
			public ReputationRecord(string d, string desp, double r, bool ssl, bool rd, string rt, bool at, string h, string p, bool ap, string[] certs){
				// Stores each argument unchanged, with no validation, so null strings or a null
				// certs array pass straight through to the getters.
				domain = d;
				description = desp;
				rating = r;
				this.ssl = ssl;
				reputed = rd;
				regtime = rt;
				alertTime = at;
				host = h;
				pop = p;
				alertPop = ap;
				this.certs = certs;
			}
			/// <summary>
			/// ssl and reputed are the SSL and registry-match flags; alertTime and alertPop are
			/// warning flags that go with the regtime and pop sentences.
			/// </summary>
			private readonly bool ssl, reputed, alertTime, alertPop;
			/// <summary>
			/// These three strings are complete display sentences, not parsed data, so callers can
			/// show them as they are.
			/// </summary>
			private readonly string regtime, host, pop;
			/// <summary>
			/// Holds the reference passed to the constructor; null means no certifications were
			/// listed.
			/// </summary>
			private readonly string[] certs;

			/// <summary>
			/// Check what star image the rating matches
			/// </summary>
			/// <returns> star images </returns>
			public string GetRatingImage()
			{
				// Uses exact double equality, which matches here because the table's ratings are
				// whole-number literals; any value without its own branch, such as 1 or 2, gets
				// the zero-star image. For example, a rating of 4 returns "images/stars-4-0.gif",
				// and 3.5 falls to the last branch.
				if(rating == 0) return "images/stars-0-0.gif";
				else if(rating == 0.5) return "images/stars-0-5.gif";
				else if(rating == 3.0) return "images/stars-3-0.gif";
				else if(rating == 4.0) return "images/stars-4-0.gif";
				else if(rating == 5.0) return "images/stars-5-0.gif";
				else return "images/stars-0-0.gif";
			}
			/// <summary>
			/// Return TRUE is this domain is a trusted web site
			/// </summary>
			/// <returns> Return TRUE is this domain is a trusted web site </returns>
			public bool IsTrustedSite(){
				// Same threshold as the evaluator's IsTrustedSite(string); if one changes, the
				// other must change too or the two answers disagree. For example, 3 is trusted and
				// 0 is not.
				return rating >= 2;
			}
			/// <summary>
			/// Name the record was built with; for a GetReputationRecord fallback this is the
			/// caller's query string exactly as given.
			/// </summary>
			public string Domain{
				get{ return domain;}
			}

			public string Description{
				get{ return description;}
			}

			public double Rating{
				get{ return rating;}
			}

			public bool Ssl{
				get{ return ssl;}
			}

			public bool Reputed{
				get{ return reputed;}
			}

			/// <summary>
			/// Free-text sentence about how long the site has been online; AlertTime carries the
			/// matching warning as a flag.
			/// </summary>
			public string Regtime{
				get{ return regtime;}
			}

			/// <summary>
			/// True when the registration is under one year; the fallback record also sets it to
			/// true because nothing is known.
			/// </summary>
			public bool AlertTime{
				get{ return alertTime;}
			}

			public string Host{
				get{ return host;}
			}

			/// <summary>
			/// Free-text sentence about how many sites link here; empty in the fallback record.
			/// </summary>
			public string Pop{
				get{ return pop;}
			}

			/// <summary>
			/// True when few or no sites link here, so it is also true for unknown domains.
			/// </summary>
			public bool AlertPop{
				get{ return alertPop;}
			}
			
			/// <summary>
			/// May return null. The array itself is returned, so changes to its elements show
			/// through every reader of the record.
			/// </summary>
			public string[] Certs{
				get{ return certs;}
			}
		}
	
		///<summary>
		/// ReputationEvaluator Constuctor.  Fills the lookup table of known sites
		/// </summary>
		public ReputationEvaluator(){
			// The table must exist before InitializeLookupTable runs, because that method calls
			// Add on it; swapping these two lines would throw a NullReferenceException.
			lookupTable = new Hashtable();
			// Each evaluator instance builds and owns its own copy of the table; nothing is shared
			// between instances.
			InitializeLookupTable();
		}

		///<summary>
		/// Create ReputationRecords for the known sites, put them in lookupTable
		/// </summary>
		private void InitializeLookupTable()
		{
			// Hashtable.Add throws ArgumentException on a duplicate key, so every domain can
			// appear only once or the constructor fails. The key and the record's first argument
			// are written separately and should be the same string, since lookups use the key
			// while sorting and display use Domain.
			lookupTable.Add("ae.com", new ReputationRecord("ae.com","A verified shopping site", 5, true, true, "This site has been online since 1999.", false, "This site is hosted in the United States.", "There are 208 sites that link to this site.", false, new string[]{"BizRate"} ));
			// Unknown or suspicious entries use rating 0, false SSL and registry flags, and null
			// certs, so GetRatingImage shows zero stars and IsTrustedSite returns false.
			lookupTable.Add("ae-clearance.com", new ReputationRecord("ae-clearance.com", "An unrecognized site with no trust", 0, false, false, "This site is only online for 2 days.", true, "This site is hosted in the United States.", "This site is not linked by any site.", true, null));
			// A rating of 3 is enough to pass the trust threshold of 2 even though this record has
			// no certifications.
			lookupTable.Add("alloy.com", new ReputationRecord("alloy.com", "A recognized shopping site", 3, true, true,  "This site has been online since 1999.", false, "This site is hosted in the United States.", "There are 230 sites that link to this site.", false, null));
			lookupTable.Add("amazon.com", new ReputationRecord("amazon.com","A verified shopping site", 5, true, true, "This site has been online since 1994.", false, "This site is hosted in the United States.", "There are about 50000 sites that link to this site.", false, new string[]{"BizRate", "CNET"}));
			lookupTable.Add("amazon-department.com", new ReputationRecord("amazon-department.com", "An unrecognized site with no trust", 0, false, false, "This site is only online for 2 days.", true, "This site is hosted in the United States.", "This site is not linked by any site.", true, null));

			lookupTable.Add("appleday.net", new ReputationRecord("appleday.net", "An unrecognized site with no trust", 0, false, false, "This site is only online for 10 days", true, "This site is hosted in the United States.", "This site is not linked by any site.", true, null));
			lookupTable.Add("apple.com", new ReputationRecord("apple.com", "A verified computer company", 5, true, true, "This site has been online since 1987.", false, "This site is hosted in the United States.", "There are about 20000 sites that link to this site.", false, new string[]{"TRUSTe"}));
			lookupTable.Add("bedbathandbeyond.com", new ReputationRecord("bedbathandbeyond.com", "A verified shopping site", 4, true, true, "This site has been online since 1996.", false, "This site is hosted in the United Sites.", "There are 259 sites that link to this site.", false, new string[]{"BizRate"})); 
			lookupTable.Add("bestbuy.com", new ReputationRecord("bestbuy.com", "A verified shopping site", 5, true, true, "This site has been online since 1994.", false, "This site is hosted in the United States.", "There are about 1000 sites that link to this site.", false, new string[]{"BizRate", "CNET"}));
			// Not every zero-rated entry sets alertTime: this site is old, so only alertPop is
			// true, and a caller that warns only on AlertTime would miss it.
			lookupTable.Add("ww2.us", new ReputationRecord("ww2.us", "An untrusted web server hosting 351 websites", 0, false, false, "This site has been online since 2004.", false, "This site is hosted in Japan.", "This site is not linked by any site.", true, null));
			lookupTable.Add("buy.com", new ReputationRecord("buy.com", "A verified shopping site", 5, true, true, "This site has been online since 1998.", false, "This site is hosted in the United States.", "There are about 1000 sites that link to this site.", false, new string[]{"BizRate", "CNET"}));
			lookupTable.Add("users-buy.com", new ReputationRecord("users-buy.com", "An unrecognized site with no trust", 0, false, false, "This site is only online for 10 days", true, "This site is hosted in the United States.", "This site is not linked by any site.", true, null));
			lookupTable.Add("compusa.com", new ReputationRecord("compusa.com", "A verified computer retailer site", 5, true, true, "This site has been online since 1994.", false, "This site is hosted in the United States.", "There are 733 sites that link to this site.", false, new string[]{"BizRate", "CNET"}));
			lookupTable.Add("kasserver.com", new ReputationRecord("kasserver.com", "An unrecognized site with no trust", 0, false, false, "This site has been online since 2002.", false, "This site is hosted in Germany.", "This site is not linked by any site.", true, null));
			lookupTable.Add("deepdiscountdvd.com", new ReputationRecord("deepdiscountdvd.com", "A verified shopping site", 4, true, true, "This site has been online since 2000.", false, "This site is hosted in the United States.", "There are 160 sites that link to this site.", false, new string[]{"ScanAlert"}));
			lookupTable.Add("global-update2.com", new ReputationRecord("global-update2.com", "An unrecognized site with no trust", 0, false, false, "This site is only online for 10 days.", true, "This site is hosted in the United States.", "This site is not linked by any site.", true, null));
			lookupTable.Add("dvdplanet.com", new ReputationRecord("dvdplanet.com", "A verified shopping site", 4, true, true, "This site has been online since 1998.", false, "This site is hosted in the United States.", "There are 103 sites that link to this site.", false, new string[]{"BizRate"}));
			lookupTable.Add("dvdplanetserviceonline.com", new ReputationRecord("dvdplanetserviceonline.com", "An unrecognized site with no trust", 0, false, false, "This site is only online for 10 days.", true, "This site is hosted in the United States.", "This site is not linked by any site.", true, null));
			lookupTable.Add("ebgames.com", new ReputationRecord("ebgames.com", "A verified shopping site", 5, true, true, "This site has been online since 1999.", false, "This site is hosted in the United States.", "There are 589 sites that link to this site.", false, new string[]{"ScanAlert", "CNET"}));
			lookupTable.Add("ssl-ebgames.com", new ReputationRecord("ssl-ebgames.com", "An unrecognized site with no trust", 0, false, false, "This site is only online for 1 day.", true, "This site is hosted in the United States.", "This site is not linked by any site.", true, null));
			lookupTable.Add("hollywoodvideo.com", new ReputationRecord("hollywoodvideo.com", "A recognized retailer site", 3, true, true, "This site has been online since 1999.", false, "This site is hosted in the United States.", "There are 126 sites that link to this site.", false, null));
			lookupTable.Add("hsn.com", new ReputationRecord("hsn.com", "A verified shopping site", 5, true, true, "This site has been online since 1997.", false, "This site is hosted in the United States.", "There are 298 sites that link to this site.", false, new string[]{"BizRate"}));
			lookupTable.Add("hsn-online.net", new ReputationRecord("hsn-online.net", "An unrecognized site with no trust", 0, false, false, "This site is only online for 10 days.", true, "This site is hosted in the United States.", "This site is not linked by any site.", true, null));
			lookupTable.Add("kbtoys-hsd.net", new ReputationRecord("kbtoys-hsd.net", "An unrecognized site with no trust", 0, false, false, "This site has been online since 1999.", false, "This site is hosted in the United States.", "This site is not linked by any site.", true, null));
 			lookupTable.Add("kbtoys.com", new ReputationRecord("kbtoys.com", "A verified shopping site", 5, true, true, "This site has been online since 1995.", false, "This site is hosted in the United States.", "There are 381 sites that link to this site.", false, new string[]{"BizRate", "GeoTrust"}));
			lookupTable.Add("kmart.com", new ReputationRecord("kmart.com", "A verified shopping site", 5, true, true, "This site has been online since 1994.", false, "This site is hosted in the United States.", "There are 679 sites that link to this site.", false, new string[]{"BizRate"}));
			lookupTable.Add("sales-kmart-online.com", new ReputationRecord("sales-kmart-online.com", "An unrecognized site with no trust", 0, false, false, "This site is only online for 2 days.", true, "This site is hosted in the United States.", "This site is not linked by any site.", true, null));
			lookupTable.Add("macys.com", new ReputationRecord("macys.com", "A recognized shopping site", 3, true, true, "This site has been online since 1994.", false, "This site is hosted in the United States.", "There are 462 sites that link to this site.", false, null));
			lookupTable.Add("mymacys.com", new ReputationRecord("mymacys.com", "An unrecognized site with no trust", 0, false, false, "This site is only online for 1 day.", true, "This site is hosted in the United States.", "This site is not linked by any site.", true, null));
			lookupTable.Add("officemax.com", new ReputationRecord("officemax.com", "A verified shopping site", 5, true, true, "This site has been online since 1995.", false, "This site is hosted in the United States.", "There are 452 sites that link to this site.", false, new string[]{"BizRate"}));
			lookupTable.Add("paypal.com", new ReputationRecord("paypal.com", "A verified business site", 5, true, true, "This site has been online since 1999.", false, "This site is hosted in the United States.", "There are about 6000 sites that link to this site.", false, new string[]{"TRUSTe"}));
			lookupTable.Add("pcconnection.com", new ReputationRecord("pcconnection.com", "A verified business site", 5, true, true, "This site has been online since 1994.", false, "This site is hosted in the United States.", "There are 233 sites that link to this site.", false, new string[]{"BizRate", "CNET"}));
			lookupTable.Add("pcconnection-user-online.com", new ReputationRecord("pcconnection-user-online.com", "An unrecognized site with no trust", 0, false, false, "This site is only online for 1 day.", true, "This site is hosted in the United States.", "This site is not linked by any site.", true, null));
			lookupTable.Add("staples.com", new ReputationRecord("staples.com", "A verified shopping site", 5, true, true, "This site has been online since 1995.", false, "This site is hosted in the United States.", "There are 588 sites that link to this site.", false, new string[]{"BizRate", "CNET"}));
			lookupTable.Add("special-deal-staples.com", new ReputationRecord("special-deal-staples.com", "An unrecognized site with no trust", 0, false, false, "This site is only online for 1 day.", true, "This site is hosted in the United States.", "This site is not linked by any site.", true, null));
			lookupTable.Add("target.com", new ReputationRecord("target.com", "A verified shopping site", 5, true, true, "This site has been online since 1997.", false, "This site is hosted in the United States.", "There are about 1000 sites that link to this site.", false, new string[]{"BizRate"}));
			lookupTable.Add("my-target-store.com", new ReputationRecord("my-target-store.com", "An unrecognized site with no trust", 0, false, false, "This site is only online for 1 day.", true, "This site is hosted in the United States.", "This site is not linked by any site.", true, null));
			lookupTable.Add("travelocity.com", new ReputationRecord("travelocity.com", "A recognized recreation site", 4, true, true, "This site has been online since 1997.", false, "This site is hosted in the United States.", "There are about 2000 sites that link to this site.", false, null));
			lookupTable.Add("zaga-zaga.us", new ReputationRecord("zaga-zaga.us", "An untrusted web server hosting 103 websites", 0, false, false, "This site has been online since 2005.", false, "This site is hosted in China.", "This site is not linked by any site.", true, null));
			lookupTable.Add("walmart.com", new ReputationRecord("walmart.com", "A verified shopping site", 5, true, true, "This site has been online since 1995.", false, "This site is hosted in the United States.", "There are about 2000 sites that link to this site.", false, new string[]{"BizRate", "CNET"}));
			lookupTable.Add("yahoo.com", new ReputationRecord("yahoo.com", "A verified computer-Internet site", 5, true, true, "This site has been online since 1995.", false, "This site is hosted in the United States.", "There are about 30000 sites that link to this site.", false, new string[]{"BizRate", "TRUSTe","GeoTrust"}));
			lookupTable.Add("yahoo-inc-shopping.com", new ReputationRecord("yahoo-inc-shopping.com", "An unrecognized site with no trust", 0, false, false, "This site is only online for 1 day.", true, "This site is hosted in the United States.", "This site is not linked by any site.", true, null));
			lookupTable.Add("defensivewebbrowsing.org", new ReputationRecord("defensivewebbrowsing.org", "A verified computer-Internet site", 5, true, true, "This site has been online since 2002.", false, "This site is hosted in the United States.", "There are about 1000 sites that link to this site.", false, new string[]{"BizRate", "TRUSTe", "GeoTrust", "CNET"}));
			lookupTable.Add("ebay.com", new ReputationRecord("ebay.com", "A verified shopping site", 5, true, true, "This site has been online since 1995.", false, "This site is hosted in the United States.", "There are about 8000 sites that link to this site.", false, new string[]{"BizRate", "TRUSTe"}));
			lookupTable.Add("expedia.com", new ReputationRecord("expedia.com", "A verified recreation site", 5, true, true, "This site has been online since 1995.", false, "This site is hosted in the United States.", "There are about 3000 sites that link to this site.", false, new string[]{"BizRate", "TRUSTe", "GeoTrust"}));
			lookupTable.Add("bloomingdales.com", new ReputationRecord("bloomingdales.com", "A verified shopping site", 5, true, true, "This site has been online since 1995.", false, "This site is hosted in the United States.", "There are 272 sites that link to this site.", false, new string[]{"BizRate"}));
			lookupTable.Add("member-update.info", new ReputationRecord("member-update.info", "An unrecognized site with no trust", 0, false, false, "This site is only online for 10 days.", true, "This site is hosted in the United States.", "This site is not linked by any site.", true, null));
			lookupTable.Add("radioshack.com", new ReputationRecord("radioshack.com", "A verified shopping site", 5, true, true, "This site has been online since 1996.", false, "This site is hosted in the United States.", "There are 716 sites that link to this site.", false, new string[]{"BizRate", "TRUSTe", "GeoTrust"}));
			lookupTable.Add("no-ip.info", new ReputationRecord("no-ip.info", "An untrusted web server hosting 38 websites", 0, false, false, "This site has been online since 2001.", false, "This site is hosted in the United States.", "This site is not linked by any site.", true, null));
			lookupTable.Add("nc-ida.org", new ReputationRecord("nc-ida.org", "An untrusted web server hosting 8138 websites", 0, false, false, "This site has been online since 2004.", false, "This site is hosted in the United States.", "This site is not linked by any site.", true, null));
			lookupTable.Add("comsec-data.dk", new ReputationRecord("comsec-data.dk", "An unrecognized site with no trust", 0, false, false, "This site has been online since 2002.", false, "This site is hosted in Denmark.", "This site is not linked by any site.", true, null));
			// New entries must be lowercase, bare domains like the others, because lookup matches
			// the whole key exactly.
			lookupTable.Add("google.com", new ReputationRecord("google.com", "A verified computer-Internet site", 5, true, true, "This site has been online since 1997.", false, "This site is hosted in the United States.", "There are about 50000 sites that link to this site.", false, new string[]{"BizRate"}));
		}

		///<summary>
		/// Get the ratingRecord by domain name 
		/// </summary>
		/// <param name="domain"> domain name of web site </param>
		/// <returns> reputation record of the web site </returns>
		public ReputationRecord GetReputationRecord(string domain)
		{
			ReputationRecord returnRecord = (ReputationRecord) lookupTable[domain];

			// The fallback is built on every miss and is never added to the table, so repeated
			// queries for the same unknown domain return different but equal-valued objects and
			// the table never grows.
			if ( returnRecord == null)
				returnRecord = new ReputationRecord( domain, "An unrecognized site with no trust",
					0 /* rating */,
					false /* SSL */, 
					false /* matches whois database */, 
					"No information about this site" /* register time */,
					true /* if time < 1year, true; else false */,
					"" /* hosting information */,
					"" /* pop */,
					true /* alert pop */,
					null);

			// Never returns null for a non-null domain: the caller gets either the shared table
			// record or a new zero-rated one.
			return returnRecord;
		}

		///<summary>
		/// Return TRUE if the rating level is >= 2 star
		/// </summary>
		/// <param name="domain"> the domain of web site </param>
		/// <returns> only return TRUE if the rating level is >= 2 star </returns>
		public bool IsTrustedSite(string domain){
			// Starting at 0 makes an unknown domain fail the trust check without building the
			// fallback record GetReputationRecord would create; the result is the same as calling
			// IsTrustedSite on that fallback.
			double rating = 0;
			// Same exact, case-sensitive lookup as GetReputationRecord, so the query must already
			// be reduced to the bare table key.
			ReputationRecord record = (ReputationRecord) lookupTable[domain];
			if(record != null)
				rating = record.Rating;
			// For example, a domain in the table with rating 4 returns true, and a missing domain
			// keeps 0 and returns false.
			return rating >= 2;
		}

		/// <summary>
		/// Return the description of the web site
		/// </summary>
		/// <param name="domain"> web site domain </param>
		public string GetDomainDescription(string domain){
			// Shares the lookup and the fallback text with GetReputationRecord; if the fallback
			// description changes there, this literal has to match.
			ReputationRecord record = (ReputationRecord) lookupTable[domain];
			if(record != null)
				return record.Description;
			else
				return "An unrecognized site with no trust";
		}

		/// <summary>
		/// Sorts the caller's list in place by Domain. Because the list object is modified
		/// directly, the caller sees the new order with or without the ref.
		/// </summary>
		public static void SortReputationRecords(ref ArrayList record){
			// A new comparer per call is harmless because NameSorter holds no state.
			NameSorter sorter = new NameSorter();
			// ArrayList.Sort is not stable, so records with equal domains, or items that are not
			// records, may end up in any relative order.
			record.Sort(sorter);
		}

		/// <summary>
		/// Used for sorting reputation records
		/// </summary>
		private class NameSorter : IComparer {
			/// <summary>
			/// Orders records by Domain with a culture-sensitive, case-sensitive string comparison;
			/// a null Domain sorts before any non-null one.
			/// </summary>
			int IComparer.Compare(object x, object y){
				// Nulls and objects of other types fail the type test and compare as equal to
				// everything, so the sort does not throw on a mixed list, but such items have no
				// set position.
				if(x is ReputationRecord && y is ReputationRecord) 
					return string.Compare((x as ReputationRecord).Domain, (y as ReputationRecord).Domain , false);
				else return 0;
			}
		}
		/// <summary>
		/// Maps a domain string key to its ReputationRecord; it is filled only by
		/// InitializeLookupTable and is read-only afterwards.
		/// </summary>
		private Hashtable lookupTable;
	}
}
