using System.IO;
using System.Linq;
using System.Windows.Forms;
using PrivacyGuard.UserStudyToolkit;
using Xunit;

namespace PrivacyGuard.Tests
{
	public class BrowsingTests
	{
		[Fact]
		public void StartShowsWelcomeAndInboxEmailLeadsToLoginPage()
		{
			IEBrowser b = Browser.Start();
			EmailInbox inbox = Browser.Field<EmailInbox>(b, "emailInbox");
			Assert.True(inbox.Visible);
			Label subject = Browser.Find<Label>(inbox, "Fwd: New Releases Update");
			Assert.NotNull(subject);

			Browser.Click(subject);
			Browser.Until(() => b.GetBrowsingWindow().LocationURL.EndsWith("emails/amazon.html"));
			Assert.True(subject.Font.Italic);

			Browser.Click(Browser.Find<LinkLabel>(b.GetBrowsingWindow(), "http://www.amazon.com/"));
			Browser.Until(() => b.GetBrowsingWindow().LocationURL == "http://www.amazon.com/");
			Assert.Equal("amazon.com", b.GetDomainName(false));
			b.Close();
		}
	}
}
