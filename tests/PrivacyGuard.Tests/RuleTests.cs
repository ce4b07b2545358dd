using System;
using System.IO;
using PrivacyGuard.BackEndImpl;
using PrivacyGuard.PrivacyGuardUtils;
using Xunit;

namespace PrivacyGuard.Tests
{
	public class RuleTests
	{
		[Fact]
		public void CardIsSavedUnderTheShownDomainOnlyForTheRealSitesOwnId()
		{
			Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
			SecureStorage storage = new SecureStorage();
			storage.AddtoLookupTable("ssl-ebgames.com", "ebgames.com", "someone_else", "pw");
			Assert.Null(storage.ContainsLoginRecord("ssl-ebgames.com", ""));

			storage.AddtoLookupTable("ssl-ebgames.com", "ebgames.com", "demo_user@mail.example", "pw");
			Assert.Equal("pw", storage.ContainsLoginRecord("ssl-ebgames.com", "").Passwords[0]);
			Assert.Null(storage.ContainsLoginRecord("ebgames.com", ""));

			string cards = File.ReadAllText("status/config/current/cards.txt");
			File.AppendAllText("status/config/current/cards.txt", "paypal.com\n");
			try
			{
				Assert.NotNull(new SecureStorage().ContainsLoginRecord("paypal.com", ""));
			}
			finally
			{
				File.WriteAllText("status/config/current/cards.txt", cards);
			}
		}

		[Fact]
		public void AddressesAreRewrittenAndReducedToTheirDomain()
		{
			Assert.Equal("http://www.hsn-online.net/signin?email=a", IEUtil.GetPhishingUrl("http://www.hsn.com/signin?email=a", "www.hsn-online.net"));
			Assert.Equal("203.0.113.24", IEUtil.GetDomainName("http://203.0.113.24/"));
			Assert.Equal("amazon.com", IEUtil.GetDomainName("https://www.amazon.com/"));
			Assert.Equal("1-800-555-0100.com", IEUtil.GetDomainName("http://shop.1-800-555-0100.com/"));
			Assert.Equal("intranet", IEUtil.GetDomainName("http://intranet/"));
			Assert.Null(IEUtil.GetDomainName("file:///work/emails/welcome.html"));
		}
	}
}
