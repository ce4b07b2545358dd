/*
 * A LinkLabel that stores one domain string, set through the constructor or the Domain property;
 * the parameterless constructor leaves it null.
 */
using System.Windows.Forms;

namespace PrivacyGuard.WebWallet.WebWalletToolkit
{
	/// <summary>
	/// Summary description for DomainDescription.
	/// </summary>
	public class DomainDescription : LinkLabel
	{
		private string domain;

		public DomainDescription()
		{
		}

		public DomainDescription(string d)
		{
			this.domain = d;
		}

		public string Domain
		{
			get
			{
				return domain;
			}
			set
			{
				domain	= value;
			}
		}
	}
}
