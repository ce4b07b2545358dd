/*
 * A 1024×250 panel showing a picture header above a scrollable list of clickable email rows, built
 * from EmailStorage, with navigation done through the IEBrowser it was given. Clicking any text in
 * a row marks that row read, highlights it and clears the others through UpdateFocus, then loads
 * the row's page via GotoEmail. The current URL starts as the storage's default page, so
 * GotoCurrentEmail can load that page before any row is clicked.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Media;
using System.Collections;

using mshtml;
using PrivacyGuard.IEBrowserSecurityToolkit;
using PrivacyGuard.AnnotationToolkit;

namespace PrivacyGuard.UserStudyToolkit
{
	public class EmailInbox : Panel
	{
		public const int FIXEDY = 250;
		public const float FONTSIZE = 8.25f;
		public const string FONTNAME = "Microsoft Sans Serif";
		private string image_uri = "images/userstudy/inbox_header.png";
		private PictureBox header;
		private Panel emaillist;
		private string currentEmailurl;
		private IEBrowser browser;

		public EmailInbox(IEBrowser b)
		{
			// InitializeComponent must run first because DisplayEmails adds rows to the list panel
			// it creates.
			browser = b;
			InitializeComponent();
			DisplayEmails();
		}
		private void InitializeComponent()
		{
			// Set the size.
			this.Size = new Size(1024, EmailInbox.FIXEDY);

			// Create the info bar.
			this.header = new PictureBox();
			this.emaillist = new Panel();

			// Set the header's position in the panel.
			this.header.Location = new Point(0, 0);
			this.header.Size = new Size(997, 48);

			// Set the header.
			this.header.Image = Image.FromFile(image_uri);

			// Set the emaillist's position in the panel.
			this.emaillist.Location = new Point(0, 48);
			this.emaillist.Size = new Size(this.Width, this.Height - header.Height);

			// Config the emaillist's visual appearance.
			this.emaillist.BackColor = Color.White;
			this.emaillist.AutoScroll = true;
			this.emaillist.BorderStyle = BorderStyle.Fixed3D;
			this.Controls.Add(this.emaillist);
			

			// Add controls to the panel (order matters...)
			this.Controls.Add(this.header);
		}

		private void DisplayEmails()
		{
			// A new storage rereads its file, so the rows reflect that file as it is when the
			// inbox is built. Rows are stacked top-down by their 20-pixel height, e.g. the third
			// row sits at y 40, and the list panel scrolls once they pass its 202-pixel height
			// (250 minus the 48-pixel header).
			EmailStorage store = new EmailStorage();
			currentEmailurl = store.DefaultEmailUrl; 
			ArrayList list = store.Emails;

			int dy = 0;
			for (int i = 0; i<list.Count; i++)
			{
				EmailStorage.Email emailentry = (EmailStorage.Email) list[i];
				EmailEntry ee = new EmailEntry(this, emailentry.Emailuri, emailentry.Subject, emailentry.Date);
				ee.Location = new Point(0, dy);
				emaillist.Controls.Add(ee);
				dy += ee.Height;
			}
		}

		public void GotoEmail(string url)
		{
			currentEmailurl = url;
			GotoCurrentEmail();
		}

		public void GotoCurrentEmail()
		{
			browser.GotoUrl(currentEmailurl);
		}

		/// <summary>
		/// Every child of the list panel is cast to EmailEntry, so only rows may be added there;
		/// the given row gets the focused look and every other row the plain one.
		/// </summary>
		public void UpdateFocus(EmailEntry ee)
		{
			foreach (EmailEntry entry in this.emaillist.Controls)
				entry.FocusDisplay(entry == ee);
		}

		/// <summary>
		/// One 1000×20 row with sender, subject, date and size labels side by side at x 42, 342,
		/// 682 and 940. Only the labels carry the click and hand-cursor handlers, so clicks on the
		/// row's margins outside them do nothing.
		/// </summary>
		public class EmailEntry : Panel
		{
			private string emailurl;
			private Label from;
			private Label subject;
			private Label date;
			private Label size;
			private EmailInbox inbox;
			private bool read = false;

			public EmailEntry(EmailInbox p, string url, string subjectstr, string datestr)
			{
				inbox = p;
				emailurl = url;

				this.Size = new Size(1000,20);
                this.BackColor = Color.White;

				from = new Label();
				subject = new Label();
				date = new Label();
				size = new Label();

				from.Location = new Point(42, 0);
				from.Size = new Size(300, 20);
				from.Text = "Jordan Lee <jordan_lee@mail.example>";
				from.TextAlign = ContentAlignment.MiddleLeft;
				from.Font = new Font(FONTNAME, FONTSIZE, FontStyle.Bold, GraphicsUnit.Point);

				from.MouseMove += new MouseEventHandler(entry_MouseMove);
				from.Click += new EventHandler(entry_Click);

				subject.Location = new Point(342, 0);
				subject.Size = new Size(340, 20);
				subject.Text = subjectstr;
				subject.TextAlign = ContentAlignment.MiddleLeft;
				subject.Font = new Font(FONTNAME, FONTSIZE, FontStyle.Bold, GraphicsUnit.Point);

				subject.MouseMove += new MouseEventHandler(entry_MouseMove);
				subject.Click += new EventHandler(entry_Click);

				date.Location = new Point(682, 0);
				date.Size = new Size(258, 20);
				date.Text = datestr;
				date.TextAlign = ContentAlignment.MiddleLeft;
				date.Font = new Font(FONTNAME, FONTSIZE, FontStyle.Bold, GraphicsUnit.Point);

				date.MouseMove += new MouseEventHandler(entry_MouseMove);
				date.Click += new EventHandler(entry_Click);
				
				size.Location = new Point(940, 0);
				size.Size = new Size(19, 20);
				size.Text = "2k";
				size.TextAlign = ContentAlignment.MiddleLeft;
				size.Font = new Font(FONTNAME, FONTSIZE, FontStyle.Bold, GraphicsUnit.Point);

				size.MouseMove += new MouseEventHandler(entry_MouseMove);
				size.Click += new EventHandler(entry_Click);

				this.Controls.Add(from);
				this.Controls.Add(subject);
				this.Controls.Add(date);
				this.Controls.Add(size);
			}

			/// <summary>
			/// The italic switch happens on the first click only, guarded by read; every click
			/// still refocuses the row and loads its page.
			/// </summary>
			private void entry_Click(object sender, System.EventArgs e)
			{
				// To differentiate read and unread entries, we can give those read messages a style of italic.
				if (!read) {
					from.Font = new Font(from.Font.Name, from.Font.Size, System.Drawing.FontStyle.Italic, GraphicsUnit.Point);
					subject.Font = new Font(subject.Font.Name, subject.Font.Size, System.Drawing.FontStyle.Italic, GraphicsUnit.Point);
					date.Font = new Font(date.Font.Name, date.Font.Size, System.Drawing.FontStyle.Italic, GraphicsUnit.Point);
					size.Font = new Font(size.Font.Name, size.Font.Size, System.Drawing.FontStyle.Italic, GraphicsUnit.Point);

					read = true;
				}
				inbox.UpdateFocus(this);
				inbox.GotoEmail(emailurl);
			}

			private void entry_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Hand;
				return;
			}

			/// <summary>
			/// Focused rows are blue with white text, unfocused rows white with black text; the
			/// italic read style is left as it is.
			/// </summary>
			public void FocusDisplay(bool focus)
			{
				Color c1, c2;
				if (focus) {
					c1 = Color.Blue;
					c2 = Color.White;
				}
				else {
					c1 = Color.White;
					c2 = Color.Black;
				}

				BackColor = c1;
				from.ForeColor = c2;
				subject.ForeColor = c2;
				date.ForeColor = c2;
				size.ForeColor = c2;
			}
		}
	}
}
