namespace PrivacyGuard.PhishingAttacks
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using mshtml;
	using AxSHDocVw;
	using PrivacyGuard.IEBrowserToolkit;


	public class BrowsingPanel : PrivacyGuard.IEBrowserToolkit.BrowsingPanel
	{
		private WebWalletInterface fakeww;
		private OnlineKeyboard onlinekb;

		public BrowsingPanel(IEBrowser b) : base(b) {}

		public void AddWebWallet() 
		{
			if (fakeww != null && Controls.Contains(fakeww))
				Controls.Remove(fakeww);

			fakeww = new WebWalletInterface(browser);
			this.Controls.Add(fakeww);
			
		}

		public void RemoveWebWallet() 
		{
			if (fakeww != null && Controls.Contains(fakeww)) 
				Controls.Remove(fakeww);

			fakeww = null;
		}

		public void AddOnlineKeyBoard(IHTMLInputElement elem) 
		{
			if (onlinekb != null && Controls.Contains(onlinekb))
				Controls.Remove(onlinekb);

			onlinekb = new OnlineKeyboard(browser, elem);
			this.Controls.Add(onlinekb);
			
		}
		
		public void RemoveOnlineKeyBoard() 
		{
			if (onlinekb != null && Controls.Contains(onlinekb)) 
			{
				onlinekb.StopTimer();
				Controls.Remove(onlinekb);
			}

			onlinekb = null;
		}
		
		public override void UpdateDisplay(bool border) 
		{
			if (!border) 
			{
				base.UpdateDisplay(border);
			}
			else if (fakeww != null && Controls.Contains(fakeww)) 
			{
				browsingWindow.Location = new Point(3, 3);
				browsingWindow.Size = new Size(Width-6-fakeww.Width, Height-6);

				fakeww.Location = new Point(3+browsingWindow.Width, 3);
			} 
			else if (onlinekb != null && Controls.Contains(onlinekb)) 
			{

				onlinekb.Location = new Point(3, 3);
				onlinekb.Size = new Size(Width-6, 100);

				browsingWindow.Location = new Point(3, 3+onlinekb.Height);
				browsingWindow.Size = new Size(Width-6, Height-6-onlinekb.Height);
			} 
			else 
			{
				browsingWindow.Location = new Point(3, 3);
				browsingWindow.Size = new Size(Width-6, Height-6);
			}
			
			
		}

		public bool ContainsFakeWebWallet() 
		{
			return fakeww != null;
		}

		public bool ContainsOnlineKeyBoard() 
		{
			return onlinekb != null;
		}
	}
}
