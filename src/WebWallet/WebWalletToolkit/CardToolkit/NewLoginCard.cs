/*
 * Builds a card for entering new login details for the browser's current domain. When the page has
 * a login form, one text box is created per ID and password field and linked through the bridge so
 * the page can be filled. Without a form, an ID box and one password box are created unlinked. In
 * both cases every edit is forwarded to the input interface's DndDirection through the two change
 * handlers.
 */
namespace PrivacyGuard.WebWallet.WebWalletToolkit.CardToolkit 
{
    using System;
    using System.Drawing;
    using System.Collections;
    using System.Windows.Forms;
    using mshtml;
    using PrivacyGuard.WebWallet.InlineProtectionToolkit.SensitiveData;
	
	public class NewLoginCard : Card
	{
		public NewLoginCard(LoginToken t, CardPageBridge g, IEBrowser b) : base(t,g,b)
		{
		}
		
		protected override String GetCardTitle()
		{
			return "New Login Card";
		}
		
		public override String GetCardDomain()
		{
			// Read from the browser on each call rather than stored, so it follows the browser's
			// current domain.
			return browser.GetDomainName(false);
		}
		
		protected override void FormValueArea()
		{
			int LEFT = 5;
			
			// TOP is the running y position. Each entry adds ENTRYH for the label, ENTRYH for the
			// box and INTERENTRYH after, for 35 pixels per entry. With an ID and two passwords the
			// rows end at 105, past the 80-pixel value area, so the area scrolls.
			int TOP = 0;
			if (requestToken!=null)
			{
				IHTMLElement id = requestToken.Id;
				
				if (id!=null)
				{
				Label l = new Label();
				l.Location = new Point(LEFT,TOP);
				l.Size = new Size(LABELW,ENTRYH);
				l.Text = "Login ID: username or email address";
				l.Font = new Font("Tahoma",l.Font.Size,FontStyle.Bold);
				l.TextAlign = ContentAlignment.MiddleLeft;
				TOP += ENTRYH;
				
				TextBox t = new TextBox();
				t.Location = new Point(LEFT,TOP);
				t.Size = new Size(LABELW,ENTRYH);
				t.TextChanged += new EventHandler(this.Id_TextChanged);
				TOP += ENTRYH;
				
				valueArea.Controls.Add(l);
				valueArea.Controls.Add(t);
				TOP += INTERENTRYH;
				bridge.AddLink(t,id);
			}
				
				ArrayList passwords = requestToken.Passwords;
				// One password row per password the page's login token reports, each linked to
				// that password's input element.
				foreach(LoginToken.Password pass in passwords)
				{
					Label l = new Label();
					l.Location = new Point(LEFT,TOP);
					l.Size = new Size(LABELW,ENTRYH);
					l.Text = "Password:";
					l.Font = new Font("Tahoma",l.Font.Size,FontStyle.Bold);
					l.TextAlign = ContentAlignment.MiddleLeft;
					TOP += ENTRYH;
					
					TextBox p = new TextBox();
					p.Location = new Point(LEFT,TOP);
					p.Size = new Size(LABELW,ENTRYH);
					p.PasswordChar = '*';
					p.TextChanged += new EventHandler(this.Password_TextChanged);
					TOP += ENTRYH;
					
					valueArea.Controls.Add(l);
					valueArea.Controls.Add(p);
					TOP += INTERENTRYH;
					
					bridge.AddLink(p,pass.PasswordValue);
				}
			}
			else
			{
				Label l = new Label();
				l.Location = new Point(LEFT,TOP);
				l.Size = new Size(LABELW,ENTRYH);
				l.Text = "Login ID: username or email address";
				l.Font = new Font("Tahoma",l.Font.Size,FontStyle.Bold);
				l.TextAlign = ContentAlignment.MiddleLeft;
				TOP += ENTRYH;
				
				TextBox t = new TextBox();
				t.Location = new Point(LEFT,TOP);
				t.Size = new Size(LABELW,ENTRYH);
				// Pushes the box's starting text so DndDirection begins in step with this card
				// before any edit.
				parent.DndDirection.UpdateIdValue(t.Text);
				t.TextChanged += new EventHandler(this.Id_TextChanged);
				TOP += ENTRYH;
				
				valueArea.Controls.Add(l);
				valueArea.Controls.Add(t);
				TOP += INTERENTRYH;
				
				l = new Label();
				l.Location = new Point(LEFT,TOP);
				l.Size = new Size(LABELW,ENTRYH);
				l.Text = "Password:";
				l.Font = new Font("Tahoma",l.Font.Size,FontStyle.Bold);
				l.TextAlign = ContentAlignment.MiddleLeft;
				TOP += ENTRYH;
				
				TextBox p = new TextBox();
				p.Location = new Point(LEFT,TOP);
				p.Size = new Size(LABELW,ENTRYH);
				p.PasswordChar = '*';
				parent.DndDirection.UpdatePasswordValue(p.Text);
				p.TextChanged += new EventHandler(this.Password_TextChanged);
				TOP += ENTRYH;
				
				valueArea.Controls.Add(l);
				valueArea.Controls.Add(p);
				TOP += INTERENTRYH;
				}
		}
		
		private void Id_TextChanged(Object sender, EventArgs e)
		{
			TextBox t = sender as TextBox;
			parent.DndDirection.UpdateIdValue(t.Text);
		}
		
		private void Password_TextChanged(Object sender, EventArgs e)
		{
			TextBox t = sender as TextBox;
			parent.DndDirection.UpdatePasswordValue(t.Text);
		}
	}
}
