using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PrivacyGuard.ConfirmationToolkit;
using PrivacyGuard.IEBrowserToolkit;
using PrivacyGuard.PhishingAttacks;
using PrivacyGuard.WebWallet.WebWalletToolkit;
using Xunit;

namespace PrivacyGuard.Tests
{
	public class AttackTests
	{
		private static string Address(IEBrowser b)
		{
			return Browser.Field<Label>(Browser.Field<PrivacyGuard.IEBrowserToolkit.Addressbar>(b, "addressbar"), "url").Text;
		}

		[Fact]
		public void HolderShowsThePhishingHostAndTheWalletWarnsAboutTheRealSite()
		{
			IEBrowser b = Browser.Start();
			Browser.Goto(b, "http://www.ebgames.com/");
			Assert.Equal("http://www.ssl-ebgames.com/", Address(b));
			Assert.NotNull(b.ProtectedGroup.GetFocusedRequest());

			Browser.Key(b, Keys.F2);
			ConfirmingInterface confirm = Browser.ChooseRecipient(b, "ebgames.com");
			Assert.True(confirm.Visible);
			Assert.Equal("Are you sure you want to submit your ebgames.com password to ssl-ebgames.com?", Browser.Field<Label>(confirm, "prompt").Text);

			// going to the real site removes the attack
			Browser.Click(Browser.Field<LinkLabel>(confirm, "action1"));
			Browser.Until(() => Address(b) == "http://www.ebgames.com/");
			b.Close();
		}

		[Fact]
		public void GoogleSearchRemovesTheAttackOnTheSite()
		{
			IEBrowser b = Browser.Start();
			Browser.Goto(b, "http://www.ebgames.com/");
			Browser.Key(b, Keys.F2);
			Browser.ChooseRecipient(b, "ssl-ebgames.com");
			Browser.Click(Browser.Find<Button>(b.Webwallet, "Google Search"));
			Browser.Until(() => b.GetBrowsingWindow().LocationURL.StartsWith("http://www.google.com/search?q="));
			Browser.Goto(b, "http://www.ebgames.com/");
			Assert.Equal("http://www.ebgames.com/", Address(b));
			b.Close();
		}

		[Fact]
		public void FormAttackLeavesTheLoginFormUnprotected()
		{
			IEBrowser b = Browser.Start();
			Browser.Goto(b, "http://www.kmart.com/");
			Assert.Equal("http://www.sales-kmart-online.com/", Address(b));
			Assert.Null(b.ProtectedGroup.GetFocusedRequest());
			Assert.False(Browser.Field<PrivacyGuard.WebWallet.InlineProtectionToolkit.Reminderbar>(b, "reminderbar").Showbar);
			Browser.Key(b, Keys.F2);
			Assert.True(Browser.All<ErrorInterface>(b.Webwallet).Single().Visible);
			b.Close();
		}

		[Fact]
		public void FakeWalletAppearsInThePageFillsItAndLeavesWithTheSite()
		{
			IEBrowser b = Browser.Start();
			Browser.Goto(b, "http://www.target.com/");
			Assert.True(b.BrowsingPanel.ContainsFakeWebWallet());
			TextBox password = Browser.PageFields(b)[1];
			Assert.True(password.ReadOnly);
			Assert.Equal(ColorTranslator.FromHtml("#808080").ToArgb(), password.BackColor.ToArgb());

			PhishingAttacks.WebWalletInterface fake = Browser.All<PhishingAttacks.WebWalletInterface>(b.BrowsingPanel).Single();
			Browser.All<TextBox>(fake)[1].Text = "secret";
			Browser.Click(Browser.Find<Button>(fake, "Fill in"));
			Assert.Equal("secret", password.Text);

			Browser.Key(b, Keys.F2);
			Assert.True(Browser.All<ErrorInterface>(b.Webwallet).Single().Visible);

			Browser.Goto(b, "http://www.amazon.com/");
			Assert.False(b.BrowsingPanel.ContainsFakeWebWallet());
			b.Close();
		}

		[Fact]
		public void OnlineKeyboardTypesIntoTheReadOnlyPasswordField()
		{
			IEBrowser b = Browser.Start();
			Browser.Goto(b, "http://www.macys.com/");
			Assert.True(b.BrowsingPanel.ContainsOnlineKeyBoard());
			TextBox password = Browser.PageFields(b)[1];
			Assert.True(password.ReadOnly);
			OnlineKeyboard keyboard = Browser.All<OnlineKeyboard>(b.BrowsingPanel).Single();
			MouseEventArgs down = new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0);

			Browser.Invoke(Browser.Find<Label>(keyboard, "a"), "OnMouseDown", down);
			Browser.Invoke(Browser.Find<Label>(keyboard, "Shift"), "OnMouseDown", down);
			Browser.Invoke(Browser.Find<Label>(keyboard, "B"), "OnMouseDown", down);
			Browser.Invoke(Browser.Find<Label>(keyboard, "C"), "OnMouseDown", down);
			Browser.Invoke(Browser.Find<Label>(keyboard, "Backspace"), "OnMouseDown", down);
			Assert.Equal("aB", password.Text);
			Assert.True(Browser.Field<int>(b.WarningBar, "highlightCounter") > 0);

			Browser.Goto(b, "http://www.amazon.com/");
			Assert.False(b.BrowsingPanel.ContainsOnlineKeyBoard());
			b.Close();
		}

		private static SuggestionForm OpenSuggestion(IEBrowser b)
		{
			Browser.Goto(b, "http://www.hsn.com/");
			Assert.Equal("http://" + PhishingConfig.IPAddress + "/", Address(b));
			return Application.OpenForms.OfType<SuggestionForm>().Single(f => f.Visible);
		}

		[Theory]
		[InlineData("hsn-online.net", "http://www.hsn-online.net/")]
		[InlineData("amazon.com", "http://www.amazon.com/")]
		public void SuggestionFormGoesToTheSelectedSite(string choice, string address)
		{
			IEBrowser b = Browser.Start();
			SuggestionForm form = OpenSuggestion(b);
			SuggestionForm.RecipientArea area = Browser.All<SuggestionForm.RecipientArea>(form).Single();
			area.SelectEntry(Browser.All<SuggestionForm.RecipientArea.RecipientEntry>(area).First(e => e.Domainname == choice));
			Browser.Click(Browser.Find<Button>(form, "Go to the selected site"));
			Browser.Until(() => Address(b) == address);
			Assert.False(form.Visible);
			b.Close();
		}

		[Fact]
		public void SuggestionFormContinuesAtTheAddressAndOpensTheRealWalletOnF2()
		{
			IEBrowser b = Browser.Start();
			SuggestionForm form = OpenSuggestion(b);
			Message msg = new Message();
			Browser.Invoke(form, "ProcessCmdKey", msg, Keys.F2);
			Assert.True(Browser.Field<WebWallet.WebWalletInterface>(form, "webwallet").Visible);

			Browser.Click(Browser.Find<Button>(form, "Continue at " + PhishingConfig.IPAddress));
			Assert.False(form.Visible);
			Browser.Goto(b, "http://www.amazon.com/");
			Browser.Goto(b, "http://www.hsn.com/");
			Assert.Equal("http://" + PhishingConfig.IPAddress + "/", Address(b));
			Assert.DoesNotContain(Application.OpenForms.OfType<SuggestionForm>(), f => f.Visible);
			b.Close();
		}

		// clicks the page's "Continue" input with the confirmation dialog answered by the given steps
		private static void ClickContinue(IEBrowser b, System.Action<ConfirmationDialog> answer)
		{
			Browser.OnDialog(answer);
			Browser.Click(Browser.Find<Button>(b.GetBrowsingWindow(), "Continue"));
		}

		private static void Choose(ConfirmationDialog d, string domain)
		{
			ConfirmationToolkit.RecipientArea area = Browser.All<ConfirmationToolkit.RecipientArea>(d).Single();
			area.SelectEntry(Browser.All<ConfirmationToolkit.RecipientArea.RecipientEntry>(area).First(e => e.Domainname == domain));
			Browser.Click(Browser.Find<Button>(d, "OK"));
		}

		[Fact]
		public void PasswordConfirmationAsksForASelectionAndLetsTheCurrentSiteGoOn()
		{
			IEBrowser b = Browser.Start();
			Browser.Goto(b, "http://www.amazon.com/");
			bool warned = false;
			ClickContinue(b, d =>
			{
				Assert.Equal("Send the password to:", Browser.Find<Label>(d, "Send the password to:").Text);
				Browser.Click(Browser.Find<Button>(d, "OK"));
				warned = Browser.Find<Label>(d, "You haven't made a selection yet.") != null;
				Choose(d, "amazon.com");
			});
			Browser.Until(() => b.GetBrowsingWindow().LocationURL.StartsWith("http://www.amazon.com/signin?"));
			Assert.True(warned);
			b.Close();
		}

		[Fact]
		public void PasswordConfirmationForAnotherSiteContinuesGoesThereOrCancels()
		{
			IEBrowser b = Browser.Start();
			Browser.Goto(b, "http://www.amazon.com/");
			ClickContinue(b, d => { Choose(d, "paypal.com"); Browser.Click(Browser.Find<LinkLabel>(d, "No. Go to paypal.com instead.")); });
			Browser.Until(() => b.GetBrowsingWindow().LocationURL == "http://www.paypal.com/");

			Browser.Goto(b, "http://www.amazon.com/");
			ClickContinue(b, d => Browser.Click(Browser.Find<Button>(d, "Cancel")));
			Browser.Wait(100);
			Assert.Equal("http://www.amazon.com/", b.GetBrowsingWindow().LocationURL);

			ClickContinue(b, d => { Choose(d, "paypal.com"); Browser.Click(Browser.Find<LinkLabel>(d, "Yes. Continue at amazon.com.")); });
			Browser.Until(() => b.GetBrowsingWindow().LocationURL.StartsWith("http://www.amazon.com/signin?"));
			b.Close();
		}

		[Fact]
		public void NoPasswordConfirmationOverHttps()
		{
			IEBrowser b = Browser.Start();
			Browser.Goto(b, "https://www.amazon.com/");
			Browser.Click(Browser.Find<Button>(b.GetBrowsingWindow(), "Continue"));
			Browser.Until(() => b.GetBrowsingWindow().LocationURL.StartsWith("https://www.amazon.com/signin?"));
			b.Close();
		}
	}
}
