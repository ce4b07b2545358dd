/*
 * Scrollable list of candidate recipient domains, each shown as a RecipientEntry with a radio
 * button, a bold domain, an italic description link and its reputation record. UpdateDisplay
 * builds one entry per browsing-history domain plus the current page's domain, sorted by the
 * reputation evaluator. Clicking an entry calls SelectEntry, which records the entry, enables the
 * OK button of the enclosing data input interface and checks only that entry's radio button.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using PrivacyGuard.BackEndImpl;
namespace PrivacyGuard.WebWallet.WebWalletToolkit
{
	public class RecipientArea:Panel
	{
		private IEBrowser browser;
		private ArrayList entries;
		private RecipientEntry selected;
		public RecipientEntry Selected{get{return selected;}}
		private RecipientEntry current;
		public RecipientEntry Current{get{return current;}}
		
		public const int ENTRYX=0;
		public const int ENTRYY=2;
		public RecipientArea(IEBrowser b)
		{
			browser=b;
			entries=new ArrayList();
			this.BorderStyle=BorderStyle.FixedSingle;
		}
		public void UpdateDisplay()
		{
			Controls.Clear();
			selected=null;
			string domainname=browser.GetDomainName(false);
			current=new RecipientEntry(browser.ReputationEvaluator.GetReputationRecord(domainname));
			ArrayList rr_list=new ArrayList();
			bool isnew=false;
			foreach(History.HistoryEntry he in(this.browser.History.ToArray())){
				string domain=he.Domain;
				// isnew is set when the current domain already appears in the history, so the
				// current domain is appended below only when it is absent.
				if(domainname.Equals(domain))isnew=true;
				ReputationEvaluator.ReputationRecord rr=this.browser.ReputationEvaluator.GetReputationRecord(domain);
				rr_list.Add(rr);
			}
			if(!isnew){
				ReputationEvaluator.ReputationRecord rr=this.browser.ReputationEvaluator.GetReputationRecord(domainname);
				rr_list.Add(rr);
			}
			
			ReputationEvaluator.SortReputationRecords(ref rr_list);
			this.BackColor=Color.White;
			this.AutoScroll=true;
			int y=ENTRYY;
			bool shaded=false;
			// Entries are stacked from y=2 using each entry's own height, with backgrounds
			// alternating between white and light gray.
			for(int i=0;i<rr_list.Count;i++){
				ReputationEvaluator.ReputationRecord rr=(ReputationEvaluator.ReputationRecord)rr_list[i];
				RecipientEntry e=new RecipientEntry(rr);
				entries.Add(e);
				e.Location=new Point(0,y);
				e.BackColor=shaded?Color.LightGray:Color.White;
				Controls.Add(e);
				y+=e.Height;
				shaded=!shaded;
			}
		}
		public void SelectEntry(RecipientEntry e)
		{
			// This assumes the area sits three parent levels below a DataInputInterface.
			WebWalletToolkit.DataInputInterface p=Parent.Parent.Parent as WebWalletToolkit.DataInputInterface;
			p.EnableOKButton();
			selected=e;
			foreach(RecipientEntry r in entries)r.Radiobutton.Checked=r.Equals(e);
		}
		public class RecipientEntry:Panel
		{
			public const string FONTNAME="Tahoma";
			private RadioButton radiobutton;
			public RadioButton Radiobutton{get{return radiobutton;}}
			private Label domain;
			private string domainname;
			public string Domainname{get{return domainname;}}
			private DomainDescription description;
			private string despstr;
			private ReputationEvaluator.ReputationRecord record;
			
			public const int MAXWIDTH=213;
    		public const int DOMX=20;
    		public const int DESX=20;
    		public const int DOMY=0;
    		public const int HUNIT=15;
    		public const int RATY=2;
    		public const int RATW=65;
    		public const int RATH=12;
    		public const int RATX=148;
    		public const int MAXDOMWIDTH=193;
    		public const int MAXDESWIDTH=193;
    		
			public RecipientEntry(ReputationEvaluator.ReputationRecord rr)
			{
				record=rr;
				domainname=record.Domain;
				despstr=record.Description;
				InitializeComponent();
			}
			/// <summary>
			/// The domain and description labels each wrap to as many 15-pixel lines as their
			/// preferred width needs at 193 pixels per line. For example, a preferred width of 250
			/// gives ceil(1.3)=2 lines, 30 pixels high. The entry height is the sum of both labels,
			/// and the 10-pixel radio button is centered vertically in it.
			/// </summary>
			private void InitializeComponent()
			{
				radiobutton=new RadioButton();
				radiobutton.Size=new Size(10,10);
				radiobutton.Text="";
				radiobutton.Click+=new EventHandler(entry_Click);
				
				domain=new Label();
				domain.Location=new Point(DOMX,DOMY);
				domain.Text=domainname;
				domain.Font=new Font(FONTNAME,domain.Font.Size,FontStyle.Bold);
				int length=domain.PreferredWidth;
				int lines=(int)Math.Ceiling(length/(double)MAXDOMWIDTH);
				domain.Size=new Size(MAXDOMWIDTH,HUNIT*lines);
				domain.Click+=new EventHandler(entry_Click);
				domain.MouseMove+=new MouseEventHandler(entry_MouseMove);
				
				description=new DomainDescription(this.domainname);
				description.Location=new Point(DESX,domain.Height);
				description.Text=despstr;
				description.Font=new Font(FONTNAME,description.Font.Size,FontStyle.Italic);
				length=description.PreferredWidth;
				lines=(int)Math.Ceiling(length/(double)MAXDESWIDTH);
				description.Size=new Size(MAXDESWIDTH,HUNIT*lines);
				description.LinkClicked+=new LinkLabelLinkClickedEventHandler(description_LinkClicked);
				int entryheight=domain.Height+description.Height;
				this.radiobutton.Location=new Point(5,(entryheight-10)/2);
				
				this.Size=new Size(MAXWIDTH,entryheight);
				
				Controls.Add(radiobutton);
				Controls.Add(domain);
				Controls.Add(description);
			}
			/// <summary>
			/// Relies on the entry's direct parent being a RecipientArea.
			/// </summary>
			private void entry_Click(object sender,EventArgs e)
			{
				(this.Parent as RecipientArea).SelectEntry(this);
			}
			
			private void entry_MouseMove(object sender,MouseEventArgs e)
			{
				System.Windows.Forms.Cursor.Current=System.Windows.Forms.Cursors.Hand;
			}
			private void description_LinkClicked(object sender,LinkLabelLinkClickedEventArgs e)
			{
				(this.Parent as RecipientArea).browser.Webwallet.ShowSiteReport(sender as DomainDescription);
			}
			public bool IsTrusted()
			{
				return this.record.IsTrustedSite();
			}
		}
	}
}
