/*
 * Builds the scrollable list of candidate recipient domains shown in ConfirmationDialog, and
 * tracks which one the user selects. It adds one RecipientEntry per browser history domain, then
 * the current domain if the history lacks it, each built from a reputation record. Clicks on an
 * entry's radio button, domain label or rating image go through SelectEntry. SelectEntry clears
 * the dialog's hint and checks only the chosen radio. Current marks the entry for the loaded site,
 * and the dialog compares it with Selected by reference.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using PrivacyGuard.BackEndImpl;
using static PrivacyGuard.BackEndImpl.ReputationEvaluator;
using History = PrivacyGuard.BackEndImpl.History;

namespace PrivacyGuard.ConfirmationToolkit
{
	public class RecipientArea : Panel
	{
		public const int AREAW = 280;
		public const int AREAH = 280;
		public const int ENTRYX = 5;
		public const int ENTRYY = 5;

		/// <summary>
		/// Needed during construction to reach the browser, so it is assigned before
		/// InitializeComponent runs.
		/// </summary>
		private ConfirmationDialog myparent;
		private ArrayList entries;
		private RecipientEntry selected;
		private RecipientEntry current;
		public RecipientEntry Selected
		{
			get { return selected; }
		}

		public RecipientEntry Current
		{
			get { return current; }
		}

		public RecipientArea(ConfirmationDialog d)
		{
			myparent = d;
			entries = new ArrayList();
			InitializeComponent();
		}

		/// <summary>
		/// Stacks entries top to bottom 30 pixels apart with alternating colors. For example, three
		/// records land at y 5, 35 and 65, colored white, light gray and white. If several entries
		/// share the current domain, the last one becomes Current.
		/// </summary>
		private void InitializeComponent()
		{
			IEBrowser browser = myparent.Browser;
			string currentname = browser.GetDomainName(false);
			ArrayList arr = new ArrayList();
			bool currentdomain = false;
			foreach(History.HistoryEntry e in browser.History.ToArray())
			{
				string ename = e.Domain;
				if(currentname.Equals(ename))
					currentdomain = true;
				arr.Add(browser.ReputationEvaluator.GetReputationRecord(ename));
			}
			if(!currentdomain)
				arr.Add(browser.ReputationEvaluator.GetReputationRecord(currentname));

			this.Size = new Size(AREAW, AREAH);
			this.BackColor = Color.White;
			this.AutoScroll = true;
			int y = ENTRYY;
			bool od = false;
			for(int i=0; i<arr.Count; i++)
			{
				ReputationRecord r = (ReputationRecord)arr[i];
				RecipientEntry re = new RecipientEntry(r.Domain,
					r.Description, r.GetRatingImage());
				entries.Add(re);
				if(currentname.Equals(re.Domainname))
					current = re;
				re.Location = new Point(ENTRYX, y);
				re.BackColor = od? Color.LightGray : Color.White;
				this.Controls.Add(re);
				y += RecipientArea.RecipientEntry.HEIGHT;
				od = !od;
			}//end for
		}

		/// <summary>
		/// Must be called while this area sits inside the choosing panel, since Parent.Parent has
		/// to be the dialog.
		/// </summary>
		public void SelectEntry(RecipientEntry e)
		{
			(this.Parent.Parent as ConfirmationDialog).ClearWarning();
			selected = e;
			// Each radio button lives in its own entry panel, so WinForms does not group them;
			// exclusivity is enforced here by hand.
			foreach(RecipientEntry re in entries)
				re.Radiobutton.Checked = re.Equals(e);
		}

		/// <summary>
		/// One row: a radio button, a bold domain name, an italic description and a rating image
		/// loaded from the given file path.
		/// </summary>
		public class RecipientEntry : Panel
		{
			public const int WIDTH = 245;
			public const int HEIGHT = 30;
			public const int RBX = 0;
			public const int RBY = 10;
			public const int RBW = 10;
			public const int RBH = 10;
			public const int DOMX = 15;
			public const int DOMY = 0;
			public const int DOMW = 160;
			public const int DOMH = 15;
			public const int DESX = 15;
			public const int DESY = 15;
			public const int DESW = 230;
			public const int DESH = 15;
			public const int RATX = 180;
			public const int RATY = 2;
			public const int RATW = 65;
			public const int RATH = 12;
			
			private RadioButton radiobutton;
			private Label domain;
			private string domainname;
			private LinkLabel description;
			private string despstr;
			private PictureBox rating;
			private string imageuri;

			public RadioButton Radiobutton
			{
				get { return radiobutton; }
			}

			public string Domainname
			{
				get { return domainname; }
			}

			public RecipientEntry(string dom, string desp, string uri)
			{
				domainname = dom;
				despstr = desp;
				imageuri = uri;
				InitializeComponent();
			}

			private void InitializeComponent()
			{
				this.Size = new Size(RecipientEntry.WIDTH, RecipientEntry.HEIGHT);

				radiobutton = new RadioButton();
				radiobutton.Location = new Point(RecipientEntry.RBX,
					RecipientEntry.RBY);
				radiobutton.Size = new Size(RecipientEntry.RBW,
					RecipientEntry.RBH);
				radiobutton.Text = "";
				radiobutton.Click += new EventHandler(
					entry_Click);

				domain = new Label();
				domain.Location = new Point(RecipientEntry.DOMX,
					RecipientEntry.DOMY);
				domain.Size = new Size(RecipientEntry.DOMW,
					RecipientEntry.DOMH);
				domain.Text = domainname;
				domain.Font = new System.Drawing.Font(domain.Font.Name,
					domain.Font.Size, System.Drawing.FontStyle.Bold);
				domain.Click += new EventHandler(entry_Click);

				description = new LinkLabel();
				description.Location = new Point(RecipientEntry.DESX,
					RecipientEntry.DESY);
				description.Size = new Size(RecipientEntry.DESW,
					RecipientEntry.DESH);
				description.Text = despstr;
				description.Font = new System.Drawing.Font(description.Font.Name,
					description.Font.Size, System.Drawing.FontStyle.Italic);

				rating = new PictureBox();
				rating.Location = new Point(RecipientEntry.RATX,
					RecipientEntry.RATY);
				rating.Size = new Size(RecipientEntry.RATW,
					RecipientEntry.RATH);
				rating.Image = Image.FromFile(imageuri);
				rating.Click += new EventHandler(entry_Click);

				this.Controls.Add(radiobutton);
				this.Controls.Add(domain);
				this.Controls.Add(description);
				this.Controls.Add(rating);
			}//end method

			/// <summary>
			/// Relies on the parent being a RecipientArea.
			/// </summary>
			private void entry_Click(object sender, System.EventArgs e)
			{
				(Parent as RecipientArea).SelectEntry(this);
			}

			/// <summary>
			/// Builds fresh controls from the same three strings and reloads the image. Colors,
			/// position and check state are not carried over.
			/// </summary>
			public RecipientEntry CopyEntry()
			{
				return new RecipientEntry(domainname, despstr, imageuri);
			}
		}//end inner class
	}
}
