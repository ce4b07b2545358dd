/*
 * A LinkLabel that stores two domain strings, set through the constructor or the properties; the
 * class itself never reads or compares them.
 */
using System.Windows.Forms;

namespace PrivacyGuard.WebWallet.WebWalletToolkit
{
	/// <summary>
	/// Summary description for DomainComparison.
	/// </summary>
	public class DomainComparison : LinkLabel
	{
		private string domain1;
		private string domain2;

		/// <summary>
		/// With this constructor both domains stay null until their properties are set.
		/// </summary>
		public DomainComparison()
		{
		}

		public DomainComparison(string d1, string d2)
		{
			this.domain1 = d1;
			this.domain2 = d2;
		}

		public string Domain1
		{
			get
			{
				return domain1;
			}
			set
			{
				domain1 = value;
			}
		}

		public string Domain2
		{
			get
			{
				return domain2;
			}
			set
			{
				domain2 = value;
			}
		}
	}
}
