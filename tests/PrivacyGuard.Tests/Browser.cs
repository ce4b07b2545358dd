using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using PrivacyGuard;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PrivacyGuard.Tests
{
	/// <summary>
	/// Starts the browser as Main does and drives it the way a person would.
	/// </summary>
	public static class Browser
	{
		// an exception in an event handler fails the test that caused it
		static Browser()
		{
			Application.ThreadException += delegate(object sender, ThreadExceptionEventArgs e)
			{
				ExceptionDispatchInfo.Capture(e.Exception).Throw();
			};
		}

		public static IEBrowser Start()
		{
			Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
			IEBrowser b = new IEBrowser();
			b.Show();
			Until(() => b.GetBrowsingWindow().LocationURL.EndsWith("emails/welcome.html"));
			return b;
		}

		public static void Until(Func<bool> done)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!done())
			{
				if (watch.ElapsedMilliseconds > 10000)
					throw new TimeoutException();
				Application.DoEvents();
				Thread.Sleep(5);
			}
		}

		public static void Wait(int ms)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (watch.ElapsedMilliseconds < ms)
			{
				Application.DoEvents();
				Thread.Sleep(5);
			}
		}

		public static void Goto(IEBrowser b, string url)
		{
			b.GotoUrl(url);
			Until(() => b.GetBrowsingWindow().LocationURL == url);
		}

		public static void Key(IEBrowser b, Keys key)
		{
			Message msg = new Message();
			Invoke(b, "ProcessCmdKey", msg, key);
			Application.DoEvents();
		}

		// a mouse event on the page, in the browsing window's coordinates
		public static void Mouse(IEBrowser b, string method, int x, int y)
		{
			Invoke(b.GetBrowsingWindow(), method, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
		}

		public static List<TextBox> PageFields(IEBrowser b)
		{
			return All<TextBox>(b.GetBrowsingWindow());
		}

		// "Continue" on the wallet's new card, the recipient picked from the list of sites, then "Fill in"
		public static WebWallet.WebWalletToolkit.ConfirmingInterface ChooseRecipient(IEBrowser b, string domain)
		{
			Click(Find<Button>(b.Webwallet, "Continue"));
			WebWallet.WebWalletToolkit.RecipientArea area = All<WebWallet.WebWalletToolkit.RecipientArea>(b.Webwallet)[0];
			area.SelectEntry(All<WebWallet.WebWalletToolkit.RecipientArea.RecipientEntry>(area).Find(e => e.Domainname == domain));
			Click(Find<Button>(b.Webwallet, "Fill in"));
			return All<WebWallet.WebWalletToolkit.ConfirmingInterface>(b.Webwallet)[0];
		}

		// answers the next modal dialog of type T from inside its own message loop
		public static void OnDialog<T>(Action<T> answer) where T : Form
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 20;
			timer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
					if (f is T && f.Visible)
					{
						timer.Stop();
						answer((T)f);
						return;
					}
			};
			timer.Start();
		}

		public static T Field<T>(object o, string name)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (f != null)
					return (T)f.GetValue(o);
			}
			throw new MissingFieldException(name);
		}

		public static List<T> All<T>(Control root) where T : Control
		{
			List<T> found = new List<T>();
			foreach (Control c in root.Controls)
			{
				if (c is T)
					found.Add((T)c);
				found.AddRange(All<T>(c));
			}
			return found;
		}

		public static T Find<T>(Control root, string text) where T : Control
		{
			foreach (T c in All<T>(root))
				if (c.Text == text)
					return c;
			return null;
		}

		// a click as the control itself would take it
		public static void Click(Control c)
		{
			if (c is LinkLabel)
				Invoke(c, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(((LinkLabel)c).Links[0]));
			else if (c is Button)
				((Button)c).PerformClick();
			else
				Invoke(c, "OnClick", EventArgs.Empty);
			Application.DoEvents();
		}

		public static void Invoke(object o, string method, params object[] args)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (m != null)
				{
					m.Invoke(o, args);
					return;
				}
			}
			throw new MissingMethodException(method);
		}
	}
}
