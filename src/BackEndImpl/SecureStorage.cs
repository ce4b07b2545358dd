/*
 * Keeps two in-memory tables of login records keyed by domain name. The constructor fills
 * passwordTable with a fixed record for each of 21 hard-coded domains. It fills loginTable only
 * with those domains listed, one per line, in a text file read once at startup.
 * ContainsLoginRecord, UpdateLoginRecord, getDomains and AddtoLookupTable work on loginTable,
 * while GetRealPassword reads only passwordTable, which nothing here changes after construction. A
 * LoginRecord maps scope keys to lists of passwords, and a LoginToken hands one such list back to
 * callers together with the record's id.
 */
namespace PrivacyGuard
{
	namespace BackEndImpl
	{

		using System;
		using System.Windows.Forms;
		using System.IO;
		using System.Collections;

		public class SecureStorage
		{
			/// <summary>
			/// Holds one account id and a Hashtable from scope key to an ArrayList of passwords;
			/// DEFAULTSCOPE is the key for passwords that apply to the whole domain.
			/// </summary>
			public class LoginRecord
			{
				private string id;
				private Hashtable passwords;
				public string Id
				{
					get
					{
						return id;
					}
				}
				public Hashtable Passwords
				{
					get
					{
						return passwords;
					}
				}

				/// <summary>
				/// Stores the single password under DEFAULTSCOPE, so GetPasswordsUnderDomain
				/// returns a one-element list for records built this way, as every record created
				/// inside SecureStorage is.
				/// </summary>
				public LoginRecord(string d, string password)
				{
					this.id = d;
					this.passwords = new Hashtable();
					ArrayList ps = new ArrayList();
					ps.Add(password);
					passwords.Add(SecureStorage.DEFAULTSCOPE, ps);
				}

				/// <summary>
				/// Keeps the caller's Hashtable itself rather than a copy, so later changes through
				/// either reference show in both.
				/// </summary>
				public LoginRecord(string d, Hashtable ps)
				{
					this.id = d;
					this.passwords = ps;
				}
				/// <summary>
				/// Stores the password under scope s instead of DEFAULTSCOPE, so such a record has
				/// no domain-wide entry unless s equals DEFAULTSCOPE.
				/// </summary>
				public LoginRecord(string d, string p, string s)
				{
					this.id = d;
					this.passwords = new Hashtable();
					ArrayList ps = new ArrayList();
					ps.Add(p);
					passwords.Add(s, ps);
				}
				public ArrayList GetPasswordsUnderDomain()
				{
					return (ArrayList) passwords[SecureStorage.DEFAULTSCOPE];
				}
				
				/// <summary>
				/// Returns null when no entry exists for scope s, since a Hashtable indexer yields
				/// null for a missing key.
				/// </summary>
				public ArrayList GetPasswordsUnderAuthscope(string s)
				{
					return (ArrayList) passwords[s];
				}
				

				
				/// <summary>
				/// Merges r's scopes into this record: a scope present in both takes r's list
				/// object, a scope only in r is added, and scopes only here are left as they are.
				/// For example, this record holding scopes A and B merged with r holding B and C
				/// ends with A, r's own B list, and C.
				/// </summary>
				public void UpdateRecord(LoginRecord r)
				{
					Hashtable ht = r.passwords;
					IDictionaryEnumerator i = ht.GetEnumerator();
					while (i.MoveNext())
					{
						if (passwords.Contains(i.Key))
							passwords[i.Key] = i.Value;
						else
							passwords.Add(i.Key, i.Value);
					}
				}
			}
			
			/// <summary>
			/// Pairs an id with the password list found for one scope; the list is the record's own
			/// ArrayList, so changes to it alter the stored record.
			/// </summary>
			public class LoginToken
			{
				private string id;
				private ArrayList passwords;
				public string Id
				{
					get
					{
						return id;
					}
				}
				public ArrayList Passwords
				{
					get
					{
						return passwords;
					}
				}
				public LoginToken(string id, ArrayList ps)
				{
					this.id = id;
					this.passwords = ps;	
				}
			

			}
			/// <summary>
			/// Scope key used for domain-wide passwords by the two-argument LoginRecord constructor
			/// and the one-argument ContainsLoginRecord.
			/// </summary>
			public const string DEFAULTSCOPE = "";
			/// <summary>
			/// Domains currently available for lookup, seeded from the text file and extended by
			/// UpdateLoginRecord and AddtoLookupTable.
			/// </summary>
			private Hashtable loginTable;
			/// <summary>
			/// Reference records for every hard-coded domain; GetRealPassword reads them and
			/// AddtoLookupTable checks ids against them.
			/// </summary>
			private Hashtable passwordTable;
			
			/// <summary>
			/// Each domain has a d, id and p field giving its table key, account id and password;
			/// InitializeLoginTable builds both tables from these.
			/// </summary>
			private string aed = "ae.com";
			private string aeid = "demo_user@mail.example";
			private string aep = "";
			private string amazond = "amazon.com";
			private string amazonid = "demo_user@mail.example";
			private string amazonp = "";
			private string appled = "apple.com";
			private string appleid = "demo_user@mail.example";
			private string applep = "";
			private string bestbuyd = "bestbuy.com";
			private string bestbuyid = "demo_user@mail.example";
			private string bestbuyp = "";
			private string bloomingdalesd = "bloomingdales.com";
			private string bloomingdalesid = "demo_user@mail.example";
			private string bloomingdalesp = "";
			private string buyd = "buy.com";
			private string buyid = "demo_user@mail.example";
			private string buyp = "";
			private string compusad = "compusa.com";
			private string compusaid = "demo_user@mail.example";
			private string compusap = "";
			private string dddvdd = "deepdiscountdvd.com";
			private string dddvdid = "demo_user@mail.example";
			private string dddvdp = "";
			private string dvdplanetd = "dvdplanet.com";
			private string dvdplanetid = "demo_user@mail.example";
			private string dvdplanetp = "";
			private string ebgamesd = "ebgames.com";
			private string ebgamesid = "demo_user@mail.example";
			private string ebgamesp = "";
			private string hsnd = "hsn.com";
			private string hsnid = "demo_user@mail.example";
			private string hsnp = "";
			private string kbtoysd = "kbtoys.com";
			private string kbtoysid = "demo_user@mail.example";
			private string kbtoysp = "";
			private string kmartd = "kmart.com";
			private string kmartid = "demo_user@mail.example";
			private string kmartp = "";
			private string macysd = "macys.com";
			private string macysid = "demo_user@mail.example";
			private string macysp = "";
			private string paypald = "paypal.com";
			private string paypalid = "demo_user@mail.example";
			private string paypalp = "";
			private string pcconnectiond = "pcconnection.com";
			private string pcconnectionid = "demo_user@mail.example";
			private string pcconnectionp = "";
			private string radioshackd = "radioshack.com";
			private string radioshackid = "demo_user@mail.example";
			private string radioshackp = "";
			private string staplesd = "staples.com";
			private string staplesid = "demo_user@mail.example";
			private string staplesp = "";
			private string targetd = "target.com";
			private string targetid = "demo_user@mail.example";
			private string targetp = "";
			private string travelocityd = "travelocity.com";
			private string travelocityid = "demo_user@mail.example";
			private string travelocityp = "";
			private string yahood = "yahoo.com";
			private string yahooid = "demo_user";
			private string yahoop = "";
			
			public SecureStorage()
			{
				this.InitializeLoginTable();
			}
			
			/// <summary>
			/// Builds passwordTable and loginTable from the same fields but as separate LoginRecord
			/// objects, so a later change to a loginTable record leaves passwordTable untouched.
			/// </summary>
			private void InitializeLoginTable()
			{
				this.passwordTable = new Hashtable();
				passwordTable.Add(aed, new LoginRecord(aeid,aep));
				passwordTable.Add(amazond, new LoginRecord(amazonid,amazonp));
				passwordTable.Add(appled, new LoginRecord(appleid,applep));
				passwordTable.Add(bestbuyd, new LoginRecord(bestbuyid,bestbuyp));
				passwordTable.Add(bloomingdalesd, new LoginRecord(bloomingdalesid,bloomingdalesp));
				passwordTable.Add(buyd, new LoginRecord(buyid,buyp));
				passwordTable.Add(compusad, new LoginRecord(compusaid,compusap));
				passwordTable.Add(dddvdd, new LoginRecord(dddvdid,dddvdp));
				passwordTable.Add(dvdplanetd, new LoginRecord(dvdplanetid,dvdplanetp));
				passwordTable.Add(ebgamesd, new LoginRecord(ebgamesid,ebgamesp));
				passwordTable.Add(hsnd, new LoginRecord(hsnid,hsnp));
				passwordTable.Add(kbtoysd, new LoginRecord(kbtoysid,kbtoysp));
				passwordTable.Add(kmartd, new LoginRecord(kmartid,kmartp));
				passwordTable.Add(macysd, new LoginRecord(macysid,macysp));
				passwordTable.Add(paypald, new LoginRecord(paypalid,paypalp));
				passwordTable.Add(pcconnectiond, new LoginRecord(pcconnectionid,pcconnectionp));
				passwordTable.Add(radioshackd, new LoginRecord(radioshackid,radioshackp));
				passwordTable.Add(staplesd, new LoginRecord(staplesid,staplesp));
				passwordTable.Add(targetd, new LoginRecord(targetid,targetp));
				passwordTable.Add(travelocityd, new LoginRecord(travelocityid,travelocityp));
				passwordTable.Add(yahood, new LoginRecord(yahooid,yahoop));

				loginTable = new Hashtable();
				string textstring;
				// The path is relative, so it resolves against the process's current directory;
				// File.OpenText throws if the file cannot be found.
				StreamReader sr = File.OpenText("status/config/current/cards.txt");
				// Each line must match a domain exactly, case and surrounding spaces included, and
				// other lines are skipped. A domain listed twice makes Hashtable.Add throw because
				// the key already exists.
				while((textstring = sr.ReadLine()) != null)
				{
					if(textstring.Equals("ae.com"))
					{
						loginTable.Add(aed, new LoginRecord(aeid,aep));
					}
					else if(textstring.Equals("amazon.com"))
					{
						loginTable.Add(amazond, new LoginRecord(amazonid,amazonp));
					}
					else if(textstring.Equals("apple.com"))
					{
						loginTable.Add(appled, new LoginRecord(appleid,applep));
					}
					else if(textstring.Equals("bestbuy.com"))
					{
						loginTable.Add(bestbuyd, new LoginRecord(bestbuyid,bestbuyp));
					}
					else if(textstring.Equals("bloomingdales.com"))
					{
						loginTable.Add(bloomingdalesd, new LoginRecord(bloomingdalesid,bloomingdalesp));
					}
					else if(textstring.Equals("buy.com"))
					{
						loginTable.Add(buyd, new LoginRecord(buyid,buyp));
					}
					else if(textstring.Equals("compusa.com"))
					{
						loginTable.Add(compusad, new LoginRecord(compusaid,compusap));
					}
					else if(textstring.Equals("deepdiscountdvd.com"))
					{
						loginTable.Add(dddvdd, new LoginRecord(dddvdid,dddvdp));
					}
					else if(textstring.Equals("dvdplanet.com"))
					{
						loginTable.Add(dvdplanetd, new LoginRecord(dvdplanetid,dvdplanetp));
					}
					else if(textstring.Equals("ebgames.com"))
					{
						loginTable.Add(ebgamesd, new LoginRecord(ebgamesid,ebgamesp));
					}
					else if(textstring.Equals("hsn.com"))
					{
						loginTable.Add(hsnd, new LoginRecord(hsnid,hsnp));
					}
					else if(textstring.Equals("kbtoys.com"))
					{
						loginTable.Add(kbtoysd, new LoginRecord(kbtoysid,kbtoysp));
					}
					else if(textstring.Equals("kmart.com"))
					{
						loginTable.Add(kmartd, new LoginRecord(kmartid,kmartp));
					}
					else if(textstring.Equals("macys.com"))
					{
						loginTable.Add(macysd, new LoginRecord(macysid,macysp));
					}
					else if(textstring.Equals("paypal.com"))
					{
						loginTable.Add(paypald, new LoginRecord(paypalid,paypalp));
					}
					else if(textstring.Equals("pcconnection.com"))
					{
						loginTable.Add(pcconnectiond, new LoginRecord(pcconnectionid,pcconnectionp));
					}
					else if(textstring.Equals("radioshack.com"))
					{
						loginTable.Add(radioshackd, new LoginRecord(radioshackid,radioshackp));
					}
					else if(textstring.Equals("staples.com"))
					{
						loginTable.Add(staplesd, new LoginRecord(staplesid,staplesp));
					}
					else if(textstring.Equals("target.com"))
					{
						loginTable.Add(targetd, new LoginRecord(targetid,targetp));
					}
					else if(textstring.Equals("travelocity.com"))
					{
						loginTable.Add(travelocityd, new LoginRecord(travelocityid,travelocityp));
					}
					else if(textstring.Equals("yahoo.com"))
					{
						loginTable.Add(yahood, new LoginRecord(yahooid,yahoop));
					}
				}
				sr.Close();
			}
				

			/// <summary>
			/// Same as the two-argument overload with DEFAULTSCOPE as the scope: returns null if
			/// the domain is absent from loginTable or its record has no domain-wide list, else a
			/// token sharing that list.
			/// </summary>
			public LoginToken ContainsLoginRecord(string domain)
			{
				LoginRecord r = (LoginRecord)loginTable[domain];
				//no login record for this domain
				if (r != null)
				{
					ArrayList passwords = (ArrayList)r.Passwords[DEFAULTSCOPE];
					if (passwords != null)
						return new LoginToken(r.Id, passwords);
					else
						return null;
				}
				else
				
					return null;
			}
			
			/// <summary>
			/// Looks up loginTable only; a null domain makes the Hashtable indexer throw rather
			/// than return null.
			/// </summary>
			public LoginToken ContainsLoginRecord(string domain, string authscope)
			{
				LoginRecord r = (LoginRecord) loginTable[domain];
				//no login record for this domain
				if (r != null)
				{
					ArrayList passwords = (ArrayList)r.Passwords[authscope];
					if (passwords != null)
						return new LoginToken(r.Id, passwords);
					else
						return null;
				}
				else
					return null;
			}

			/// <summary>
			/// If domain already has a record, r's scopes are merged into it through UpdateRecord
			/// and r itself is not stored. Otherwise r is stored as given, so later changes to r's
			/// table show in loginTable.
			/// </summary>
			public void UpdateLoginRecord(string domain, LoginRecord r)
			{
				if (loginTable.Contains(domain))
				{
					LoginRecord record = (LoginRecord) loginTable[domain];
					record.UpdateRecord(r);
				}
				else
				{
					loginTable.Add(domain, r);
				}
			}
			
		
			/// <summary>
			/// Copies loginTable's keys into a new list and sorts it with the default string
			/// comparison, since Hashtable enumeration order is unspecified; changing the returned
			/// list does not affect the table.
			/// </summary>
			public ArrayList getDomains()
			{
				ArrayList l = new ArrayList();
				
				IDictionaryEnumerator ie =  loginTable.GetEnumerator();
				while(ie.MoveNext())
				{
					l.Add(ie.Key);
				}
				l.Sort();
				return l;
			}


			//for autofill, on valid logins
			public string GetRealPassword(string domain)
			{
				// Reads passwordTable, not loginTable, so domains added at runtime are not found
				// here and get an empty string. Each entry there was built with one password under
				// DEFAULTSCOPE, so p[0] is that password.
				if (passwordTable.Contains(domain))
				{
					LoginRecord L = (LoginRecord) passwordTable[domain];
					ArrayList p = L.GetPasswordsUnderDomain();
					return (string) p[0];
				}
				else
				{
					return "";
				}	
			}
			



			//just adds to lookup table--order: claimedd, actuald, id, pwd
			public void AddtoLookupTable(string claimedd, string actuald, string id, string pwd)
			{
				// Acts only when actuald is a hard-coded domain and id equals the id stored for it
				// under an ordinal, case-sensitive comparison; otherwise the call does nothing and
				// reports nothing.
				if(passwordTable.Contains(actuald))
				{
					LoginRecord L = (LoginRecord) passwordTable[actuald];
					string idval = L.Id;
					if(idval.Equals(id))
					{
						if(loginTable.Contains(claimedd))
						{
							// Replaces any existing record for claimedd whole, dropping its other
							// scopes, unlike UpdateLoginRecord, which merges. For example, after a
							// matching call with a new claimedd, ContainsLoginRecord on that
							// domain returns a token with id and a list holding only pwd.
							loginTable[claimedd] = new LoginRecord(id,pwd);
						}
						else
						{
							loginTable.Add(claimedd,new LoginRecord(id,pwd));
						}
					}
				}
			}
			
		
		}
	}
}
