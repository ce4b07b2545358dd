using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PrivacyGuard.AnnotationToolkit;
using Xunit;

namespace PrivacyGuard.Tests
{
	public class AnnotationTests
	{
		[Fact]
		public void ClickInThePageFliesTheIconAndHighlightsTheWarningBarForAWhile()
		{
			IEBrowser b = Browser.Start();
			Label clicks = Browser.Find<Label>(b.WarningBar, IEBrowserSecurityToolkit.Warningbar.WARNINGTEXT3);
			Browser.Mouse(b, "OnMouseDown", 300, 300);
			Assert.IsType<FlyingIcon>(b.AnnotationLayer.AnimationIcon);

			Browser.Until(() => b.WarningBar.BackColor == Color.Yellow);
			Assert.True(clicks.Visible);
			Browser.Until(() => b.WarningBar.BackColor == Color.LightYellow);
			Assert.False(clicks.Visible);
			b.Close();
		}

		private static string Typed(IEBrowser b, TextBox field, char key)
		{
			Browser.Invoke(field, "OnEnter", System.EventArgs.Empty);
			Browser.Invoke(field, "OnKeyPress", new KeyPressEventArgs(key));
			return Browser.Field<string>(b.AnnotationLayer.AnimationChar, "letter");
		}

		[Fact]
		public void TypedCharacterZoomsMaskedInPasswordFieldsButNotUnderTheFormAttack()
		{
			IEBrowser b = Browser.Start();
			Browser.Goto(b, "http://www.amazon.com/");
			Assert.Equal("j", Typed(b, Browser.PageFields(b)[0], 'j'));
			Assert.Equal("*", Typed(b, Browser.PageFields(b)[1], 'k'));

			Browser.Goto(b, "http://www.kmart.com/");
			Assert.Equal("k", Typed(b, Browser.PageFields(b)[1], 'k'));

			Browser.Goto(b, "http://www.target.com/");
			PhishingAttacks.WebWalletInterface fake = Browser.All<PhishingAttacks.WebWalletInterface>(b.BrowsingPanel).Single();
			Assert.Equal("*", Typed(b, Browser.All<TextBox>(fake)[1], 'q'));
			TextBox id = Browser.All<TextBox>(fake)[0];
			Assert.Equal("~", Typed(b, id, '~'));
			Assert.Equal(id.PointToScreen(new Point(0, id.Height / 2)), Browser.Field<Point>(b.AnnotationLayer.AnimationChar, "orgPos"));
			Assert.Equal(b.BrowsingPanel.PointToScreen(new Point(b.BrowsingPanel.Width / 2, b.BrowsingPanel.Height / 2)), Browser.Field<Point>(b.AnnotationLayer.AnimationChar, "destPos"));
			b.Close();
		}

		[Fact]
		public void KeysTypedIntoTheRealWalletDoNotAnimate()
		{
			IEBrowser b = Browser.Start();
			Browser.Goto(b, "http://www.amazon.com/");
			Browser.Key(b, Keys.F2);
			Browser.Invoke(Browser.All<TextBox>(b.Webwallet.InputInterface.DataCard)[1], "OnKeyPress", new KeyPressEventArgs('p'));
			Assert.Null(b.AnnotationLayer.AnimationChar);
			b.Close();
		}

		[Fact]
		public void FillingInMovesTheRectangleFromTheCardToTheFormOnTheShownLayer()
		{
			IEBrowser b = Browser.Start();
			Browser.Goto(b, "http://www.amazon.com/");
			Browser.Key(b, Keys.F2);
			Rectangle card = b.Webwallet.InputInterface.DataCard.RectangleToScreen(b.Webwallet.InputInterface.DataCard.ClientRectangle);
			Rectangle first = Rectangle.Empty, last = Rectangle.Empty;
			// the fill reads the card and fills the page on their own thread
			Control.CheckForIllegalCrossThreadCalls = true;
			try
			{
				Browser.Click(Browser.Find<Button>(b.Webwallet, "Fill in"));
				Browser.Until(() =>
				{
					Rectangle now = Browser.Field<Rectangle>(b.AnnotationLayer, "dataFillingRectCurr");
					if (!now.Equals(AnnotationLayer.INVALIDRECT))
					{
						Assert.True(OnScreen(b));
						if (first.IsEmpty)
							first = now;
						last = now;
					}
					return !last.IsEmpty && now.Equals(AnnotationLayer.INVALIDRECT);
				});
			}
			finally
			{
				Control.CheckForIllegalCrossThreadCalls = false;
			}
			Assert.True(first.Left < card.Left + card.Width && first.Left > last.Left);
			Assert.True(b.GetBrowsingWindowToScreen().Contains(last.Location));
			Browser.Until(() => !OnScreen(b));
			b.Close();
		}

		private static bool OnScreen(IEBrowser b)
		{
			return Screen.PrimaryScreen.Bounds.IntersectsWith(b.AnnotationLayer.Bounds);
		}

		// the layer is mapped once: moving it over the screen takes the focus from nothing
		[Fact]
		public void LayerCoversTheScreenOnlyWhileItPaintsAndThePageFieldKeepsTheFocus()
		{
			IEBrowser b = Browser.Start();
			Browser.Goto(b, "http://www.buy.com/");
			TextBox field = Browser.PageFields(b)[0];
			field.Focus();
			Browser.Until(() => field.Focused);
			Browser.Invoke(field, "OnKeyPress", new KeyPressEventArgs('a'));
			Browser.Until(() => OnScreen(b));
			Assert.True(field.Focused);
			Browser.Until(() => !OnScreen(b) && b.AnnotationLayer.AnimationChar == null);
			Assert.True(field.Focused);
			Browser.Goto(b, "http://www.amazon.com/");
			b.Close();
		}
	}
}
