using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PrivacyGuard.IEBrowserToolkit;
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
			int listed = File.ReadAllLines("status/config/current/emails.txt").Length;
			Assert.Equal(listed, Browser.All<EmailInbox.EmailEntry>(inbox).Count);
			Label subject = Browser.Find<Label>(inbox, "Fwd: New Releases Update");

			Browser.Click(subject);
			Browser.Until(() => b.GetBrowsingWindow().LocationURL.EndsWith("emails/amazon.html"));
			Assert.True(subject.Font.Italic);

			Browser.Click(Browser.Find<LinkLabel>(b.GetBrowsingWindow(), "http://www.amazon.com/"));
			Browser.Until(() => b.GetBrowsingWindow().LocationURL == "http://www.amazon.com/");
			Assert.NotNull(Browser.Find<Label>(b.GetBrowsingWindow(), "Amazon.com"));
			b.Close();
		}

		private static Color StatusColor(IEBrowser b)
		{
			PictureBox status = Browser.Field<PictureBox>(Browser.Field<Statusbar>(b, "statusbar"), "status");
			return ((Bitmap)status.Image).GetPixel(0, 0);
		}

		[Fact]
		public void AddressBarShowsTheAddressAndStatusBarTheProtocol()
		{
			IEBrowser b = Browser.Start();
			Color unprotected = StatusColor(b);
			Label url = Browser.Field<Label>(Browser.Field<Addressbar>(b, "addressbar"), "url");

			Browser.Goto(b, "https://www.amazon.com/");
			Assert.Equal("https://www.amazon.com/", url.Text);
			Assert.Equal(((Bitmap)Image.FromFile("images/protected_statusbar.png")).GetPixel(0, 0), StatusColor(b));

			Browser.Goto(b, "http://www.amazon.com/");
			Assert.Equal("http://www.amazon.com/", url.Text);
			Assert.Equal(unprotected, StatusColor(b));
			b.Close();
		}

		[Fact]
		public void ToolbarGoesBackForwardReloadsAndHome()
		{
			IEBrowser b = Browser.Start();
			Toolbar toolbar = Browser.Field<Toolbar>(b, "toolbar");
			string welcome = b.GetBrowsingWindow().LocationURL;
			Browser.Click(Browser.Field<PictureBox>(toolbar, "back"));
			Browser.Click(Browser.Field<PictureBox>(toolbar, "forw"));
			Assert.Equal(welcome, b.GetBrowsingWindow().LocationURL);

			Browser.Goto(b, "http://www.amazon.com/");
			Browser.Click(Browser.Field<PictureBox>(toolbar, "back"));
			Browser.Until(() => b.GetBrowsingWindow().LocationURL == welcome);
			Browser.Click(Browser.Field<PictureBox>(toolbar, "forw"));
			Browser.Until(() => b.GetBrowsingWindow().LocationURL == "http://www.amazon.com/");

			Browser.PageFields(b)[0].Text = "typed";
			Browser.Click(Browser.Field<PictureBox>(toolbar, "reload"));
			Browser.Until(() => Browser.PageFields(b)[0].Text == "");

			Browser.Click(Browser.Field<PictureBox>(toolbar, "home"));
			Browser.Until(() => b.GetBrowsingWindow().LocationURL == welcome);
			b.Close();
		}

		[Fact]
		public void ReportFraudAppendsTheReasonBetweenMarkers()
		{
			IEBrowser b = Browser.Start();
			Browser.OnDialog<ReportFraudDialog>(d =>
			{
				Browser.All<TextBox>(d).Single().Text = "The link leads to a strange address.";
				Browser.Click(Browser.Find<Button>(d, "Submit"));
			});
			Browser.Click(Browser.Find<Button>(Browser.Field<Toolbar>(b, "toolbar"), "Report Fraud"));

			string[] report = File.ReadAllLines("status/report.txt");
			Assert.Equal(new[] { "========== New Report ==========", "The link leads to a strange address.", "========== End Report ==========" },
				report.Skip(report.Length - 3));
			b.Close();
		}

		[Fact]
		public void LearnMoreOpensTheTutorialUnderTheLessonHostAddress()
		{
			IEBrowser b = Browser.Start();
			Browser.Click(b.WarningBar.Help);
			Browser.Until(() => b.IsTutorUrl(b.GetBrowsingWindow().LocationURL));
			Assert.Equal("http://www.lessonhost.example/tutorial.html",
				Browser.Field<Label>(Browser.Field<Addressbar>(b, "addressbar"), "url").Text);
			b.Close();
		}
	}
}
