/*
 * Asks the user to confirm which site will receive the password. A prompt label sits above a
 * RecipientArea built for the browser, whose selected and current entries the caller compares
 * through SelectionMatch and SelectionTrusted.
 */
namespace PrivacyGuard.WebWallet.WebWalletToolkit 
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using PrivacyGuard.WebWallet.InlineProtectionToolkit.SensitiveData;
	
	public class ChoosingInterface : Panel
	{
		private Label promptLabel;
		private RecipientArea recipientArea;
		
		private DataInputInterface inputInterface;
		
	    public DataInputInterface InputInterface
	    {
	        get { return this.inputInterface; }
	    }
		
		public ChoosingInterface (DataInputInterface p)
		{
			this.inputInterface = p;
			this.InitializeComponent();
		}
		
		/// <summary>
		/// The recipient area fills all of the panel below the 30-pixel prompt.
		/// </summary>
		private void InitializeComponent()
		{
			this.Location = new Point(0,0);
			this.Size = new System.Drawing.Size(DataInputInterface.SECONDW,DataInputInterface.SECONDH);
			
			this.promptLabel = new Label();
			
			this.recipientArea = new RecipientArea(inputInterface.ParentInterface.Browser);
			
			this.promptLabel.Font = new Font("Tahoma",this.promptLabel.Font.Size);		
			this.promptLabel.Location = new Point(0,0);
			this.promptLabel.Size = new Size(this.Width,30);
			
			this.promptLabel.Text = "Please make sure that the password will be filled in to the correct website:";
			
			this.recipientArea.Location = new Point(0,30);
			this.recipientArea.Size = new Size(this.Width, this.Height-30);
			
			this.Controls.Add(this.promptLabel);
			this.Controls.Add(this.recipientArea);
		}
		
		public void UpdateDisplay(bool trusted)
		{
			this.recipientArea.UpdateDisplay();
		}
		
		public bool SelectionMatch()
		{
			// Compares domain names with String.Equals, which is ordinal and case-sensitive.
			return (this.recipientArea.Selected.Domainname.Equals(this.recipientArea.Current.Domainname));
		}
		
		public bool SelectionTrusted()
		{
			return recipientArea.Selected.IsTrusted();
		}
		
		public RecipientArea.RecipientEntry GetSelectedEntry()
		{
			return this.recipientArea.Selected;
		}
		
		public RecipientArea.RecipientEntry GetActualEntry()
		{
			return this.recipientArea.Current;
		}
	}
}
