namespace PrivacyGuard.WebWallet.ConstantAttributes
{
	/// <summary>
	/// The kind of sensitive data that a protected input takes.
	/// </summary>
	public enum INPUTTYPE
	{
		LOGIN_ID,
		LOGIN_PASSWORD
	}

	/// <summary>
	/// The attribute of a protected input (P/R).
	/// </summary>
	public enum ATTRIBUTE
	{
		P
	}
}
