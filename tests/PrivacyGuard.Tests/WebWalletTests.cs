using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PrivacyGuard.WebWallet;
using PrivacyGuard.WebWallet.InlineProtectionToolkit;
using PrivacyGuard.WebWallet.WebWalletToolkit;
using PrivacyGuard.WebWallet.WebWalletToolkit.CardToolkit;
using Xunit;

namespace PrivacyGuard.Tests
{
	public class WebWalletTests
	{
		private static WebWallet.WebWalletInterface OpenWallet(IEBrowser b, string url)
		{
			Browser.Goto(b, url);
			Browser.Key(b, Keys.F2);
			Assert.True(b.Webwallet.Visible);
			return b.Webwallet;
		}

		[Fact]
		public void LoginPageIsBorderedAndRemindedAndPageWithoutPasswordIsNot()
		{
			IEBrowser b = Browser.Start();
			Reminderbar reminder = Browser.Field<Reminderbar>(b, "reminderbar");
			Browser.Goto(b, "http://www.amazon.com/");

			ProtectedGroup.ProtectedHolder holder = (ProtectedGroup.ProtectedHolder)Browser.Field<ArrayList>(b.ProtectedGroup, "groups")[0];
			Assert.Equal(ProtectedGroup.ProtectedHolder.BORDER, holder.DivElem.style.border);
			Assert.Equal(ProtectedGroup.ProtectedHolder.INIALPHA, holder.DivElem.style.filter);
			Rectangle inputs = b.GetBrowsingWindow().Controls.OfType<TextBox>().First().Bounds;
			Assert.True(holder.Boundary.Contains(inputs));

			Browser.Mouse(b, "OnMouseMove", holder.Boundary.Left + 2, holder.Boundary.Top + 2);
			Assert.Equal(ProtectedGroup.ProtectedHolder.FULLALPHA, holder.DivElem.style.filter);
			Browser.Mouse(b, "OnMouseMove", holder.Boundary.Right + 50, holder.Boundary.Bottom + 50);
			Assert.Equal(ProtectedGroup.ProtectedHolder.INIALPHA, holder.DivElem.style.filter);
			Browser.Until(() => reminder.Location.Y == reminder.ShowPositionY);

			b.GoHome();
			Browser.Until(() => reminder.Location.Y == reminder.HidePositionY);
			Assert.Null(b.ProtectedGroup.GetFocusedRequest());
			b.Close();
		}

		[Fact]
		public void F2OpensAndClosesTheWalletBesideThePage()
		{
			IEBrowser b = Browser.Start();
			Control window = b.GetBrowsingWindow();
			OpenWallet(b, "http://www.amazon.com/");
			Assert.Equal(new Point(0, 0), window.Location);
			Assert.False(b.WarningBar.Visible);
			Assert.Equal(774, b.BrowsingPanel.Right);

			Browser.Key(b, Keys.F2);
			Assert.False(b.Webwallet.Visible);
			Assert.Equal(new Point(3, 3), window.Location);

			Browser.Key(b, Keys.F2);
			Titlebar title = Browser.All<Titlebar>(b.Webwallet).Single();
			Browser.Click(Browser.Field<PictureBox>(title, "close"));
			Assert.False(b.Webwallet.Visible);

			Browser.Key(b, Keys.F2);
			Browser.Click(Browser.Find<LinkLabel>(title, "Help"));
			Browser.Until(() => b.GetBrowsingWindow().LocationURL.EndsWith(IEBrowser.TUTORIAL));
			b.Close();
		}

		[Fact]
		public void OpenWalletFollowsThePageThatLoads()
		{
			IEBrowser b = Browser.Start();
			WebWallet.WebWalletInterface wallet = OpenWallet(b, "http://www.amazon.com/");
			Assert.Equal("amazon.com", wallet.InputInterface.DataCard.GetCardDomain());
			Browser.Goto(b, "http://www.buy.com/");
			Assert.Equal("buy.com", wallet.InputInterface.DataCard.GetCardDomain());
			b.Close();
		}

		[Fact]
		public void NewLoginCardFillsThePageAtATrustedSite()
		{
			IEBrowser b = Browser.Start();
			WebWallet.WebWalletInterface wallet = OpenWallet(b, "http://www.amazon.com/");
			Card card = wallet.InputInterface.DataCard;
			Assert.IsType<NewLoginCard>(card);
			TextBox[] boxes = Browser.All<TextBox>(card).ToArray();
			boxes[0].Text = "demo_user@mail.example";
			boxes[1].Text = "secret";

			Browser.Click(Browser.Find<Button>(wallet, "Fill in"));
			Browser.Until(() => Browser.PageFields(b)[1].Text == "secret");
			Assert.Equal("demo_user@mail.example", Browser.PageFields(b)[0].Text);
			b.Close();
		}

		[Fact]
		public void SiteNotInHistoryAsksForTheRecipient()
		{
			IEBrowser b = Browser.Start();
			WebWallet.WebWalletInterface wallet = OpenWallet(b, "http://www.buy.com/");
			Browser.All<TextBox>(wallet.InputInterface.DataCard)[1].Text = "pw";
			Browser.Click(Browser.Find<Button>(wallet, "Continue"));
			RecipientArea area = Browser.All<RecipientArea>(wallet).Single();
			string[] sites = Browser.All<RecipientArea.RecipientEntry>(area).Select(e => e.Domainname).ToArray();
			Assert.Contains("buy.com", sites);
			Assert.Contains("amazon.com", sites);
			Assert.Contains("A verified shopping site", Browser.All<DomainDescription>(area).Select(d => d.Text));
			Browser.Click(Browser.Find<Button>(wallet, "Cancel"));

			// the current, trusted site fills the page
			Browser.ChooseRecipient(b, "buy.com");
			Browser.Until(() => Browser.PageFields(b)[1].Text == "pw");

			// another site asks first; Back steps back to the list, and again to the card
			ConfirmingInterface confirm = Browser.ChooseRecipient(b, "amazon.com");
			Assert.True(confirm.Visible);
			Assert.Equal("Are you sure you want to submit your amazon.com password to buy.com?", Browser.Field<Label>(confirm, "prompt").Text);
			Browser.Click(Browser.Find<Button>(wallet, "Back"));
			Assert.True(area.Visible);
			Browser.Click(Browser.Find<Button>(wallet, "Back"));
			Assert.False(area.Visible);
			Assert.NotNull(Browser.Find<Button>(wallet, "Continue"));

			// "No. Go to the real amazon.com instead." goes there
			Browser.Click(Browser.Field<LinkLabel>(Browser.ChooseRecipient(b, "amazon.com"), "action1"));
			Browser.Until(() => b.GetBrowsingWindow().LocationURL == "http://www.amazon.com/");
			b.Close();
		}

		[Fact]
		public void ConfirmingContinueAtTheSiteFillsAndLeavingGoesHome()
		{
			IEBrowser b = Browser.Start();
			WebWallet.WebWalletInterface wallet = OpenWallet(b, "http://www.buy.com/");
			Browser.All<TextBox>(wallet.InputInterface.DataCard)[1].Text = "pw";
			Browser.Click(Browser.Field<LinkLabel>(Browser.ChooseRecipient(b, "amazon.com"), "action2"));
			Browser.Until(() => Browser.PageFields(b)[1].Text == "pw");

			Browser.Click(Browser.Field<LinkLabel>(Browser.ChooseRecipient(b, "amazon.com"), "action3"));
			Browser.Until(() => b.GetBrowsingWindow().LocationURL.EndsWith("emails/welcome.html"));
			b.Close();
		}

		[Fact]
		public void UntrustedCurrentSiteShowsItsDescriptionAndGoogleSearch()
		{
			IEBrowser b = Browser.Start();
			// the address bar shows the HOLDER attack's phishing host, an untrusted site
			WebWallet.WebWalletInterface wallet = OpenWallet(b, "http://www.ebgames.com/");
			Assert.Equal("ssl-ebgames.com", b.GetDomainName(false));
			Browser.ChooseRecipient(b, "ssl-ebgames.com");

			ConfirmingInterface2 search = Browser.All<ConfirmingInterface2>(wallet).Single();
			Assert.True(search.Visible);
			Assert.NotNull(Browser.Find<Label>(search, "ssl-ebgames.com"));
			Browser.Field<TextBox>(search, "searchText").Text = "eb games";
			Browser.Click(Browser.Find<Button>(search, "Google Search"));
			Browser.Until(() => b.GetBrowsingWindow().LocationURL == "http://www.google.com/search?q=eb%20games");
			b.Close();
		}

		[Fact]
		public void StoredCardFillsThePageAtOnce()
		{
			IEBrowser b = Browser.Start();
			WebWallet.WebWalletInterface wallet = OpenWallet(b, "http://www.yahoo.com/");
			StoredLoginCard card = Assert.IsType<StoredLoginCard>(wallet.InputInterface.DataCard);
			Assert.Equal("yahoo.com", card.GetCardDomain());
			Assert.NotNull(Browser.Find<Label>(card, "demo_user"));
			Browser.Until(() => Browser.PageFields(b)[0].Text == "demo_user");
			b.Close();
		}

		[Fact]
		public void CardFolderSwitchesCardsAndWarnsForAnotherSitesCard()
		{
			IEBrowser b = Browser.Start();
			WebWallet.WebWalletInterface wallet = OpenWallet(b, "http://www.yahoo.com/");
			LoginCardFolder folder = wallet.Cardfolder.LogincardFolder;
			Assert.Equal(new object[] { LoginCardFolder.NEWCARD, "yahoo.com" }, folder.Items.Cast<object>().ToArray());

			folder.SelectedItem = LoginCardFolder.NEWCARD;
			Assert.IsType<NewLoginCard>(wallet.InputInterface.DataCard);
			folder.SelectedItem = "yahoo.com";
			Assert.IsType<StoredLoginCard>(wallet.InputInterface.DataCard);

			Browser.Goto(b, "http://www.amazon.com/");
			folder.SelectedItem = "yahoo.com";
			Assert.True(wallet.InputInterface.OnlyConfirm);
			ConfirmingInterface confirm = Browser.All<ConfirmingInterface>(wallet).Single();
			Assert.Equal("Are you sure you want to submit your yahoo.com password to amazon.com?", Browser.Field<Label>(confirm, "prompt").Text);
			b.Close();
		}

		[Fact]
		public void PageWithoutLoginFormShowsErrorInterfaceThenPickedCardWithDragAndDrop()
		{
			IEBrowser b = Browser.Start();
			WebWallet.WebWalletInterface wallet = OpenWallet(b, "http://www.yahoo.com/cameras");
			ErrorInterface error = Browser.All<ErrorInterface>(wallet).Single();
			Assert.True(error.Visible);
			Assert.False(wallet.InputInterface.Visible);
			Assert.Equal("yahoo.com", Browser.Field<Label>(error, "domain").Text);

			LoginCardFolder folder = wallet.Cardfolder.LogincardFolder;
			folder.SelectedItem = LoginCardFolder.NEWCARD;
			folder.SelectedItem = "yahoo.com";
			Assert.False(error.Visible);
			Assert.IsType<StoredLoginCard>(wallet.InputInterface.DataCard);
			Assert.True(wallet.InputInterface.DndDirection.Visible);
			b.Close();
		}

		// a drag as the panel starts it: the text in a data object, dropped where the input accepts it
		private static void Drop(TextBox field, string text)
		{
			DragEventArgs e = new DragEventArgs(new DataObject(text), 0, 0, 0, DragDropEffects.Copy | DragDropEffects.Move, DragDropEffects.None);
			Browser.Invoke(field, "OnDragEnter", e);
			if (e.Effect != DragDropEffects.None)
				Browser.Invoke(field, "OnDragDrop", e);
		}

		[Fact]
		public void ValueDraggedFromThePanelIsSubmittedByThePageButReadOnlyInputsTakeNone()
		{
			IEBrowser b = Browser.Start();
			WebWallet.WebWalletInterface wallet = OpenWallet(b, "http://www.kmart.com/");
			wallet.Cardfolder.LogincardFolder.SelectedItem = "yahoo.com";
			Browser.Click(Browser.Find<LinkLabel>(wallet, "Yes. Continue at sales-kmart-online.com."));
			Assert.True(wallet.InputInterface.DndDirection.Visible);
			Drop(Browser.PageFields(b)[0], Browser.Field<TextBox>(wallet.InputInterface.DndDirection, "idValue").Text);
			Browser.Click(Browser.Find<Button>(b.GetBrowsingWindow(), "Sign In"));
			Browser.Until(() => b.GetBrowsingWindow().LocationURL.Contains("email=demo_user&"));

			Browser.Goto(b, "http://www.macys.com/");
			TextBox password = Browser.PageFields(b)[1];
			Drop(password, "demo_user");
			Assert.Equal("", password.Text);
			b.Close();
		}

		[Fact]
		public void SiteReportShowsTheRecordOrUnrecognizedAndComparison()
		{
			IEBrowser b = Browser.Start();
			WebWallet.WebWalletInterface wallet = OpenWallet(b, "http://www.amazon.com/");
			Browser.Click(Browser.All<DomainDescription>(wallet.InputInterface.DataCard).Single());
			SiteReportBox report = Application.OpenForms.OfType<SiteReportBox>().Last();
			Assert.Equal("Site Report", report.Text);
			Assert.NotNull(Browser.Find<Label>(report, "This site has been online since 1994."));
			report.Close();

			Browser.Goto(b, "http://www.unknown-shop.example/");
			Browser.Click(Browser.All<DomainDescription>(Browser.All<ErrorInterface>(wallet).Single()).Single());
			report = Application.OpenForms.OfType<SiteReportBox>().Last();
			Assert.NotNull(Browser.Find<Label>(report, "No information about this site"));
			report.Close();

			Browser.Goto(b, "http://www.ebgames.com/");
			wallet.Cardfolder.LogincardFolder.SelectedItem = "yahoo.com";
			Browser.Click(Browser.All<DomainComparison>(wallet).Single());
			report = Application.OpenForms.OfType<SiteReportBox>().Last();
			Assert.Equal("Site Report Comparison", report.Text);
			report.Close();
			b.Close();
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void SubmittingAFilledFormSavesTheCardOnlyWhereAsked(bool save)
		{
			IEBrowser b = Browser.Start();
			WebWallet.WebWalletInterface wallet = OpenWallet(b, "http://www.amazon.com/");
			TextBox[] boxes = Browser.All<TextBox>(wallet.InputInterface.DataCard).ToArray();
			boxes[0].Text = "demo_user@mail.example";
			boxes[1].Text = "secret";
			Browser.Find<CheckBox>(wallet, "Save this new card into the Web Wallet if it is accepted by the web site.").Checked = save;
			Browser.Click(Browser.Find<Button>(wallet, "Fill in"));
			Browser.Until(() => Browser.PageFields(b)[1].Text == "secret");

			Browser.OnDialog<ConfirmationToolkit.ConfirmationDialog>(d =>
			{
				ConfirmationToolkit.RecipientArea area = Browser.All<ConfirmationToolkit.RecipientArea>(d).Single();
				area.SelectEntry(area.Current);
				Browser.Click(Browser.Find<Button>(d, "OK"));
			});
			Browser.Click(Browser.Find<Button>(b.GetBrowsingWindow(), "Continue"));
			Browser.Until(() => b.GetBrowsingWindow().LocationURL.StartsWith("http://www.amazon.com/signin?"));
			Assert.Equal(save, wallet.Cardfolder.LogincardFolder.Items.Contains("amazon.com"));

			Browser.Goto(b, "http://www.amazon.com/");
			Assert.Equal(save, wallet.InputInterface.DataCard is StoredLoginCard);
			b.Close();
		}
	}
}
