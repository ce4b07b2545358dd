/*
 * Shows a saved login for a domain as read-only labels. When the page has a login form, the stored
 * ID and passwords are placed in labels linked through the bridge to the page's fields, so a
 * submit copies them into the page. Otherwise the stored ID and first password are handed straight
 * to DndDirection. Each password appears as asterisks of its length, and the real text is kept in
 * a hidden label at the same position.
 */
namespace PrivacyGuard.WebWallet.WebWalletToolkit.CardToolkit 
{
    using System;
    using System.Drawing;
    using System.Collections;
    using System.Windows.Forms;
    using mshtml;
    using PrivacyGuard.WebWallet.InlineProtectionToolkit.SensitiveData;
    using SecureStorage = PrivacyGuard.BackEndImpl.SecureStorage;
	
	public class StoredLoginCard : Card
	{
		/// <summary>
		/// The saved credentials; its Id and Passwords supply the label text.
		/// </summary>
		private SecureStorage.LoginToken storedToken;
		/// <summary>
		/// The domain passed at construction, returned unchanged as the card's domain.
		/// </summary>
		private String domainname;
		
		public StoredLoginCard(SecureStorage.LoginToken st, String d, LoginToken t, CardPageBridge g, IEBrowser b):base(t,g,b)
		{
			storedToken = st;
			domainname = d;
		}
		
		protected override String GetCardTitle()
		{
			return "Login Card";
		}
		
		public override String GetCardDomain()
		{
			return domainname;
		}
		
		protected override void FormValueArea()
		{
			int LEFT = 5;
			
			int TOP = 0;
			
			if (requestToken!=null)
			{
				IHTMLElement requestId = requestToken.Id;
				if (requestId!=null)
				{
					Label idLabel = new Label();
					idLabel.Location = new Point(LEFT,TOP);
					idLabel.Size = new Size(LABELW,ENTRYH);
					idLabel.Text = "Login ID: username or email address";
					idLabel.Font = new Font("Tahoma",idLabel.Font.Size,FontStyle.Bold);
					idLabel.TextAlign = ContentAlignment.MiddleLeft;
					TOP += ENTRYH;
					
					Label id = new Label();
					id.Location = new Point(LEFT,TOP);
					id.Size = new Size(LABELW,ENTRYH);
					id.Text = storedToken.Id;
					id.TextAlign = ContentAlignment.MiddleLeft;
					TOP += ENTRYH;
					
					valueArea.Controls.Add(idLabel);
					valueArea.Controls.Add(id);	
					TOP += INTERENTRYH;
					bridge.AddLink(id,requestId);
				}
				
				ArrayList requestPasswords = requestToken.Passwords;
				ArrayList tokenPasswords = this.storedToken.Passwords;
				
				//requested and stored passwords are paired in order, as far as both lists reach
				IEnumerator request = requestPasswords.GetEnumerator();
				IEnumerator stored = tokenPasswords.GetEnumerator();
				// Because of the short-circuit, the stored list advances only when a request
				// password remains, so the row count is the shorter list's length. Three page
				// fields and two stored passwords give two rows, leaving the third field unlinked.
				while(request.MoveNext() && stored.MoveNext())
				{
					LoginToken.Password p = (LoginToken.Password) request.Current;
					String IdPass = (String) stored.Current;
					
					Label label = new Label();
					label.Location = new Point(LEFT,TOP);
					label.Size = new Size(LABELW,ENTRYH);
					label.Text = "Password:";
					label.Font = new Font("Tahoma",label.Font.Size,FontStyle.Bold);
					label.TextAlign = ContentAlignment.MiddleLeft;
					TOP += ENTRYH;
							
					// The asterisk label has the same length as the stored password and sits at
					// the same point as the hidden label below it, so only the mask is visible.
					Label pswPlaceHolder = new Label();
					pswPlaceHolder.Location = new Point(LEFT,TOP);
					pswPlaceHolder.Size = new Size(LABELW,ENTRYH);
					pswPlaceHolder.Text = new String('*',IdPass.Length);
					pswPlaceHolder.TextAlign = ContentAlignment.MiddleLeft;
					
					Label t = new Label();
					t.Location = new Point(LEFT,TOP);
					t.Size = new Size(LABELW,ENTRYH);
					t.Text = IdPass;
					t.TextAlign = ContentAlignment.MiddleLeft;
					TOP += ENTRYH;
					
					valueArea.Controls.Add(label);
					valueArea.Controls.Add(pswPlaceHolder);
					valueArea.Controls.Add(t);
					// Hidden but still linked, so Submit reads its Text, the stored password, into
					// the page's password field.
					t.Hide();
					TOP += INTERENTRYH;
					bridge.AddLink(t, p.PasswordValue);
				}
				
				return;
			}
			else
			{
				// With no login form there is nothing to link, so the values go only to
				// DndDirection.
				String id = this.storedToken.Id;
				Label idLabel = new Label();
				idLabel.Location = new Point(LEFT,TOP);
				idLabel.Size = new Size(LABELW,ENTRYH);
				idLabel.Text = "Login ID: username or email address";
				idLabel.Font = new Font("Tahoma",idLabel.Font.Size,FontStyle.Bold);
				idLabel.TextAlign = ContentAlignment.MiddleLeft;
				TOP += ENTRYH;
				
				Label label2 = new Label();
				label2.Location = new Point(LEFT,TOP);
				label2.Size = new Size(LABELW,ENTRYH);
				label2.Text = id;
				label2.TextAlign = ContentAlignment.MiddleLeft;
				parent.DndDirection.UpdateIdValue(label2.Text);
				
				TOP += ENTRYH;
				
				valueArea.Controls.Add(idLabel);
				valueArea.Controls.Add(label2);
				TOP += INTERENTRYH;
				
				Label l = new Label();
				l.Location = new Point(LEFT,TOP);
				l.Size = new Size(LABELW,ENTRYH);
				l.Text = "Password:";
				l.Font = new Font("Tahoma",l.Font.Size,FontStyle.Bold);
				l.TextAlign = ContentAlignment.MiddleLeft;
				TOP += ENTRYH;
				
				ArrayList storedPasswords = storedToken.Passwords;
				// Only the first stored password is shown and pushed. The list needs at least one
				// entry, since indexing an empty ArrayList throws.
				String passwordText = (String) storedPasswords[0];
				
				Label pswPlaceHolder = new Label();
				pswPlaceHolder.Location = new Point(LEFT,TOP);
				pswPlaceHolder.Size = new Size(LABELW,ENTRYH);
				pswPlaceHolder.Text = new String('*',passwordText.Length);
				pswPlaceHolder.TextAlign = ContentAlignment.MiddleLeft;
				
				Label p = new Label();
				p.Location = new Point(LEFT,TOP);
				p.Size = new Size(LABELW,ENTRYH);
				p.Text = passwordText;
				p.TextAlign = ContentAlignment.MiddleLeft;
				parent.DndDirection.UpdatePasswordValue(p.Text);
				TOP += ENTRYH;
				
				valueArea.Controls.Add(l);
				valueArea.Controls.Add(pswPlaceHolder);
				valueArea.Controls.Add(p);
				p.Hide();
				TOP += INTERENTRYH;
				
				return;
			}
		}
	}
}
