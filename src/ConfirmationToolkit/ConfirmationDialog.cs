/*
 * Shows a modal warning that lets the user confirm where a password is going before it is sent. It
 * has two panels that swap in the same spot below the warning header. The choosing panel holds the
 * RecipientArea list with OK and Cancel. The confirming panel is built on first use and contrasts
 * the chosen domain with the domain actually loaded. OK with no selection shows a red hint. OK on
 * the current site's own entry closes with IsOK true. OK on any other entry opens the confirming
 * panel, where "Yes" closes with IsOK true, "No" sends the browser to the intended domain, and
 * Back returns to the list. Callers read IsOK after ShowDialog returns.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using AxSHDocVw;
using PrivacyGuard.BackEndImpl;

namespace PrivacyGuard.ConfirmationToolkit
{
	public class ConfirmationDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// RecipientArea reads this during its own construction to build the domain list, and the
		/// "No" link navigates with it.
		/// </summary>
		private IEBrowser browser;

		public IEBrowser Browser
		{
			get { return browser; }
		}

		private PictureBox warningImage;
		private Label warningLabel;
		private Panel choosingInterface;
		private Label promptLabel1;
		private Label promptLabel2;
		private RecipientArea recipientArea;
		private Button okButton;
		private Button cancelButton;
		private Label selectionWarning;
		private Panel confirmingInterface;
		private Label confirmLabel1;
		private RecipientArea.RecipientEntry intention;
		private Label confirmLabel2;
		private RecipientArea.RecipientEntry actual;
		private Label confirmLabel3;
		private Label confirmLabel4;
		private LinkLabel gotointention;
		private LinkLabel gotoactual;
		private Button backButton;
		private Button cancelButton2;
		/// <summary>
		/// True while choosingInterface is on the form; SwitchInterface flips it and swaps the
		/// panels to match.
		/// </summary>
		private bool isChoosing = true;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Set to true only just before Close on a confirmed path; Cancel, closing the window, or
		/// the "No" link leave it false.
		/// </summary>
		private bool isOK = false;

		public bool IsOK
		{
			get { return isOK; }
		}

		public ConfirmationDialog(IEBrowser b) 
		{
			// Must be assigned before InitializeComponent, because the RecipientArea created there
			// reads Browser from this dialog.
			browser = b;
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Only the header and the choosing panel are built here; selectionWarning is configured
		/// but not added until OK is pressed without a selection.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ConfirmationDialog));

			warningImage = new PictureBox();
			warningLabel = new Label();
			choosingInterface = new Panel();
			promptLabel1 = new Label();
			promptLabel2 = new Label();
			okButton = new Button();
			cancelButton = new Button();
			selectionWarning = new Label();
			recipientArea = new RecipientArea(this);

			warningImage.Image = (System.Drawing.Image)(resources.GetObject("warningImage.Image"));
			warningImage.Location = new System.Drawing.Point(10, 10);
			warningImage.Name = "warningImage";
			warningImage.Size = new System.Drawing.Size(33, 33);
			warningImage.TabStop = false;

			warningLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			warningLabel.Location = new System.Drawing.Point(50, 10);
			warningLabel.Name = "warningLabel";
			warningLabel.Size = new System.Drawing.Size(240, 30);
			warningLabel.Text = "The password is sent in an unsecure way.";

			promptLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			promptLabel1.Location = new System.Drawing.Point(10, 0);
			promptLabel1.Name = "promptLabel1";
			promptLabel1.Size = new System.Drawing.Size(280, 30);
			promptLabel1.Text = "Please make sure that the password is sent to the correct website that you have sent it before.";

			promptLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			promptLabel2.Location = new System.Drawing.Point(10, 30);
			promptLabel2.Name = "promptLabel2";
			promptLabel2.Size = new System.Drawing.Size(280, 15);
			promptLabel2.Text = "Send the password to:";

			recipientArea.Location = new System.Drawing.Point(10, 50);

			okButton.Location = new System.Drawing.Point(55, 335);
			okButton.Name = "okButton";
			okButton.Size = new System.Drawing.Size(70, 20);
			okButton.Text = "OK";
			okButton.Click += new System.EventHandler(this.okButton_Click);

			cancelButton.Location = new System.Drawing.Point(170, 335);
			cancelButton.Name = "cancelButton";
			cancelButton.Size = new System.Drawing.Size(70, 20);
			cancelButton.Text = "Cancel";
			cancelButton.Click += new System.EventHandler(this.cancelButton_Click);

			choosingInterface.Controls.Add(recipientArea);
			choosingInterface.Controls.Add(cancelButton);
			choosingInterface.Controls.Add(okButton);
			choosingInterface.Controls.Add(promptLabel2);
			choosingInterface.Controls.Add(promptLabel1);
			choosingInterface.Location = new System.Drawing.Point(0, 45);
			choosingInterface.Name = "choosingInterface";
			choosingInterface.Size = new System.Drawing.Size(300, 360);

			selectionWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			selectionWarning.ForeColor = System.Drawing.Color.Red;
			selectionWarning.Name = "selectionWarning";
			selectionWarning.Size = new System.Drawing.Size(280, 15);
			selectionWarning.Text = "You haven't made a selection yet.";

			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(300, 410);
			this.Controls.Add(choosingInterface);
			this.Controls.Add(warningLabel);
			this.Controls.Add(warningImage);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConfirmationDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Warning";
		}

		/// <summary>
		/// Three outcomes: no selection shows the hint, a selection equal to Current closes as
		/// confirmed, and anything else moves to the mismatch panel.
		/// </summary>
		private void okButton_Click(object sender, System.EventArgs e)
		{
			if(recipientArea.Selected == null)
			{
				// Shrinks the list from 280 to 265 so the hint fits: the list then spans y 50 to
				// 315, the hint spans 320 to 335, and the buttons start at 335.
				recipientArea.Size = new Size(280, 265);
				selectionWarning.Location = new Point(10, 320);
				choosingInterface.Controls.Add(selectionWarning);
			}
			else
			{
				// RecipientEntry does not override Equals, so this is reference equality, true
				// only when the user picked the very entry RecipientArea marked as Current.
				bool equals = recipientArea.Selected.Equals(recipientArea.Current);
				if(!equals)
					SwitchInterface();
				else
				{
					isOK = true;
					this.Close();
				}
			}
		}

		/**
		 * The method is used to clear the warning message that will be displayed
		 * if no option is chosen after the user clicks at any option
		 * */
		public void ClearWarning()
		{
			// Called from RecipientArea.SelectEntry on every click, so the list returns to full
			// height (y 50 to 330) whether or not the hint was showing.
			recipientArea.Size = new System.Drawing.Size(280, 280);
			choosingInterface.Controls.Remove(selectionWarning);
		}

		private void backButton_Click(object sender, System.EventArgs e)
		{
			SwitchInterface();
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Toggles between the two panels and uses isChoosing to tell which one is showing. Going
		/// forward needs a non-null Selected, and okButton_Click guarantees that before calling.
		/// </summary>
		private void SwitchInterface()
		{
			if(isChoosing)
			{
				isChoosing = false;

				// Built once and reused, so later switches only refresh the two entry copies and
				// the texts.
				if(confirmingInterface == null)
				{
					confirmingInterface = new Panel();
					confirmLabel1 = new Label();
					confirmLabel2 = new Label();
					confirmLabel3 = new Label();
					confirmLabel4 = new Label();
					gotoactual = new LinkLabel();
					gotointention = new LinkLabel();
					backButton = new Button();
					cancelButton2 = new Button();

					confirmingInterface.Location = new System.Drawing.Point(0, 45);
					confirmingInterface.Size = new System.Drawing.Size(300, 360);

					confirmLabel1.Location = new System.Drawing.Point(10, 0);
					confirmLabel1.Size = new System.Drawing.Size(280, 15);
					confirmLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
					confirmLabel1.Text = "You intend to send the password to";

					confirmLabel2.Location = new System.Drawing.Point(10, 50);
					confirmLabel2.Size = new System.Drawing.Size(280, 30);
					confirmLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
					confirmLabel2.Text = "But the actual website that you are connecting to is";

					confirmLabel3.Location = new System.Drawing.Point(10, 115);
					confirmLabel3.Size = new System.Drawing.Size(280, 50);
					confirmLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));

					confirmLabel4.Location = new System.Drawing.Point(10, 165);
					confirmLabel4.Size = new System.Drawing.Size(280, 15);
					confirmLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
					confirmLabel4.Text = "Do you want to continue?";

					gotointention.Location = new System.Drawing.Point(20, 185);
					gotointention.Size = new System.Drawing.Size(280, 30);
					gotointention.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
					gotointention.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.gotointention_LinkClicked);
					
					gotoactual.Location = new System.Drawing.Point(20, 215);
					gotoactual.Size = new System.Drawing.Size(280, 30);
					gotoactual.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
					gotoactual.LinkClicked +=new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.gotoactual_LinkClicked);
					
					backButton.Location = new System.Drawing.Point(55, 335);
					backButton.Size = new System.Drawing.Size(70, 20);
					backButton.Text = "Back";
					backButton.Click += new System.EventHandler(this.backButton_Click);

					cancelButton2.Location = new System.Drawing.Point(170, 335);
					cancelButton2.Size = new System.Drawing.Size(70, 20);
					cancelButton2.Text = "Cancel";
					cancelButton2.Click += new System.EventHandler(this.cancelButton_Click);

					confirmingInterface.Controls.Add(confirmLabel1);
					confirmingInterface.Controls.Add(confirmLabel2);
					confirmingInterface.Controls.Add(confirmLabel3);
					confirmingInterface.Controls.Add(confirmLabel4);
					confirmingInterface.Controls.Add(gotoactual);
					confirmingInterface.Controls.Add(gotointention);
					confirmingInterface.Controls.Add(backButton);
					confirmingInterface.Controls.Add(cancelButton2);
				}//end if confirminginterface
				// Drops the copies from an earlier visit so that Back followed by OK does not
				// stack duplicate entries on the panel.
				if(intention != null)
				{
					confirmingInterface.Controls.Remove(intention);
					intention.Dispose();
				}
				if(actual != null)
				{
					confirmingInterface.Controls.Remove(actual);
					actual.Dispose();
				}
				// Copies are used because a control can have only one parent; adding the originals
				// here would pull them out of the list.
				intention = recipientArea.Selected.CopyEntry();
				intention.Location = new Point(10, 15);
				intention.BackColor = Color.White;
				// The copies are display-only, so their radio buttons are hidden.
				intention.Radiobutton.Hide();
				actual = recipientArea.Current.CopyEntry();
				actual.Location = new Point(10, 80);
				actual.BackColor = Color.White;
				actual.Radiobutton.Hide();
				confirmLabel3.Text = "In reality " + actual.Domainname + " has no relationship with "
					+ intention.Domainname + ".";
				gotointention.Text = "No. Go to " + intention.Domainname + " instead.";
				gotoactual.Text = "Yes. Continue at " + actual.Domainname + ".";
				confirmingInterface.Controls.Add(intention);
				confirmingInterface.Controls.Add(actual);

				this.Controls.Remove(choosingInterface);
				this.Controls.Add(confirmingInterface);

			}//end if is choosing
			else
			{
				// The choosing panel was only detached, so its list, scroll position and selection
				// come back unchanged.
				isChoosing = true;
				this.Controls.Remove(confirmingInterface);
				this.Controls.Add(choosingInterface);
			}//end if is not choosing
		}

		/// <summary>
		/// The user accepts the site actually loaded, so the caller lets the action proceed.
		/// </summary>
		private void gotoactual_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			isOK = true;
			this.Close();
		}

		private void gotointention_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// The navigation target is the domain the user intended. isOK stays false here, so the
			// caller gets false.
			browser.GotoSafePath(intention.Domainname, true);
			this.Close();
		}
	}
}
