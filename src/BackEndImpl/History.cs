/*
 * Builds the set of known domains at construction by taking a fixed built-in list and dropping
 * every entry that appears as a line in a no-history file, then answers exact-match lookups
 * against what remains. The file is read only once, so later edits to it do not affect an existing
 * instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections;

namespace PrivacyGuard.BackEndImpl
{
    public class History
    {
        public class HistoryEntry
        {
            private string domain;
            public string Domain
            {
                get { return domain; }
            }

            public HistoryEntry(string domain)
            {
                this.domain = domain;
            }
        }

        private string[] domains = {"ae.com","alloy.com","amazon.com",
                                    "apple.com","bedbathandbeyond.com","bestbuy.com","buy.com",
                                    "compusa.com","deepdiscountdvd.com","dvdplanet.com",
                                    "ebgames.com","hollywoodvideo.com","hsn.com",
                                    "kbtoys.com","kmart.com","macys.com",
                                    "officemax.com","paypal.com","pcconnection.com",
                                    "staples.com","target.com","travelocity.com",
                                    "walmart.com","yahoo.com","bloomingdales.com",
                                    "radioshack.com"};

        /// <summary>
        /// Holds only HistoryEntry objects.
        /// </summary>
        private ArrayList historylist;

        public History()
        {
            InitializeHistory();
        }

        private void InitializeHistory()
        {
            ArrayList nohistorylist = new ArrayList();
            // The path is relative to the working directory, and each line is compared whole, with
            // no trimming or case folding.
            StreamReader sr = File.OpenText("status/config/current/nohistory.txt");
            for (string l = sr.ReadLine(); l != null; l = sr.ReadLine())
                nohistorylist.Add(l);
            sr.Close();
            historylist = new ArrayList();
            for (int i = 0; i < domains.Length; i++)
            {
                Boolean nohistory = false;
                // Linear scan: a domain listed several times in the file is still dropped once,
                // and file lines that are not in the built-in list are ignored.
                for (int j = 0; j < nohistorylist.Count; j++)
                {
                    if (domains[i].Equals(nohistorylist[j]))
                    {
                        nohistory = true;
                        break;
                    }
                }
                if (!nohistory)
                    historylist.Add(new HistoryEntry(domains[i]));
            }
        }

        /// <summary>
        /// Returns HistoryEntry objects in the order of the built-in list.
        /// </summary>
        public object[] ToArray()
        {
            return historylist.ToArray();
        }

        public Boolean InHistory(String domain)
        {
            IEnumerator myEnumerator = historylist.GetEnumerator();
            while ( myEnumerator.MoveNext() )
            {
                HistoryEntry h = (HistoryEntry)myEnumerator.Current;
                // Case-sensitive exact match; a null argument yields false rather than throwing.
                if ( h.Domain.Equals(domain) )
                    return true;
            }
            return false;
        }
    }
}
