/*
 * Keeps a two-way map between card controls and the HTML input elements they stand for. Submit
 * copies every control's text into its linked field and ClearPage blanks those fields. Reset drops
 * all links and the submitted flag before new cards are linked.
 */
namespace PrivacyGuard.WebWallet.WebWalletToolkit.CardToolkit 
{
    using System;
    using System.Collections;
    using System.Windows.Forms;
    using PrivacyGuard.WebWallet.InlineProtectionToolkit.SensitiveData;
    using mshtml;
	
	//this class is a construction specially for new login card and stored login card
	public class CardPageBridge
	{
		private Hashtable cardtoPage;
		private Hashtable pagetoCard;
		
		private bool hasSubmit = false;
		
		public bool HasSubmit
		{
			get {return this.hasSubmit;}
		}
		
		public CardPageBridge()
		{
			cardtoPage = new Hashtable();
			pagetoCard = new Hashtable();
		}
		
		public void Reset()
		{
			hasSubmit = false;
			cardtoPage = new Hashtable();
			pagetoCard = new Hashtable();
		}
		
		/// <summary>
		/// Hashtable.Add throws on a duplicate key, so each control and each element can be linked
		/// only once until Reset.
		/// </summary>
		public void AddLink(Control c, IHTMLElement e)
		{
			cardtoPage.Add(c,e);
			pagetoCard.Add(e,c);			
		}
		
		public void Submit()
		{
			hasSubmit = true;
			IDictionaryEnumerator idm = cardtoPage.GetEnumerator();
			while(idm.MoveNext())
			{
				Control c = (Control) idm.Key;
				IHTMLInputElement f = idm.Value as IHTMLInputElement;
				f.value = c.Text;
			}
		}
		
		public void ClearPage()
		{
			hasSubmit = false;
			IDictionaryEnumerator idm = cardtoPage.GetEnumerator();
			while(idm.MoveNext())
			{
				IHTMLInputElement f = idm.Value as IHTMLInputElement;
				f.value = "";
			}
		}
		
		/// <summary>
		/// Copies one control's text into the input element linked to it.
		/// </summary>
		private void formControl_TextChanged(object sender, EventArgs e)
		{
			Control c = (Control) sender;
			IHTMLInputElement f = (IHTMLInputElement) cardtoPage[c];
			f.value = c.Text;
		}
	}
}
