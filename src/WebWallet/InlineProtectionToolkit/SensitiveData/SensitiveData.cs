using System;
using System.Collections;
using mshtml;

namespace PrivacyGuard.WebWallet.InlineProtectionToolkit.SensitiveData
{
	/// <summary>
	/// Base of the sensitive data that a protected web form requests.
	/// </summary>
	public abstract class SensitiveData
	{
	}

	/// <summary>
	/// Structure for login forms with single-factor authentication.
	/// </summary>
	public class LoginToken : SensitiveData
	{
		private string domain;
		// Passwords may be multiple due to multi-step login.
		// On each step, the username and/or the surrounding contents may replenish.
		private IHTMLElement id;
		private ArrayList passwords;

		public string Domain
		{
			set { domain = value; }
		}

		public IHTMLElement Id
		{
			get { return id; }
		}

		public ArrayList Passwords
		{
			get { return passwords; }
		}

		public LoginToken()
		{
			passwords = new ArrayList();
		}


		// Public members
		public void AddId(IHTMLElement id)
		{
			this.id = id;
		}

		public void AddPassword (IHTMLElement pwd)
		{
			passwords.Add (new Password(pwd));
		}

		/* passwords that perhaps only partially show*/
        public void AddPassword (IHTMLElement pwd, string s)
		{
			passwords.Add (new Password(pwd, s));
		}

		public string GetAuthScope()
		{
			string rlt = "";
			IEnumerator items = passwords.GetEnumerator();
			while (items.MoveNext())
			{
				Password pwd = (Password) items.Current;
				rlt = pwd.PasswordScope;
				if (rlt.Equals(""))
					return "";
			}
			return rlt;
		}

		public class Password
		{
			private IHTMLElement passwordValue;
			private string passwordScope = "";

			public IHTMLElement PasswordValue
			{
				get { return passwordValue; }
			}

			public string PasswordScope
			{
				get { return passwordScope; }
			}

			public Password(IHTMLElement v)
			{
				passwordValue = v;
			}

            public Password(IHTMLElement v, string s) : this(v)
			{
				passwordScope = s;
			}
		}
	}
}
