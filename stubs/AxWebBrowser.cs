// Stands in for Internet Explorer's WebBrowser ActiveX control (AxSHDocVw.AxWebBrowser), which exists only
// on Windows. It loads the study's site pages from the web folder beside it (a host without pages gets a page
// that says so) and file: addresses from disk, lays a page out plainly with Windows Forms controls, keeps the
// page's input values and its boxes in step, and raises the document and browser events that PrivacyGuard uses.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using HtmlAgilityPack;
using mshtml;

namespace AxSHDocVw
{
	public delegate void DWebBrowserEvents2_BeforeNavigate2EventHandler(object sender, DWebBrowserEvents2_BeforeNavigate2Event e);
	public delegate void DWebBrowserEvents2_NavigateComplete2EventHandler(object sender, DWebBrowserEvents2_NavigateComplete2Event e);
	public delegate void DWebBrowserEvents2_DocumentCompleteEventHandler(object sender, DWebBrowserEvents2_DocumentCompleteEvent e);

	public class DWebBrowserEvents2_BeforeNavigate2Event
	{
		public object uRL;
		public bool cancel;
		public DWebBrowserEvents2_BeforeNavigate2Event(object uRL) { this.uRL = uRL; }
	}

	public class DWebBrowserEvents2_NavigateComplete2Event
	{
		public object uRL;
		public DWebBrowserEvents2_NavigateComplete2Event(object uRL) { this.uRL = uRL; }
	}

	public class DWebBrowserEvents2_DocumentCompleteEvent
	{
		public object uRL;
		public DWebBrowserEvents2_DocumentCompleteEvent(object uRL) { this.uRL = uRL; }
	}

	public class AxWebBrowser : Control
	{
		private const int MARGIN = 8;
		private static readonly string webFolder =
			Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "web");

		private readonly List<string> history = new List<string>();
		private int current = -1;
		private HTMLDocumentClass document;
		private readonly Timer loader = new Timer();
		private string pendingUrl;
		private int pendingIndex;

		public event DWebBrowserEvents2_BeforeNavigate2EventHandler BeforeNavigate2;
		public event DWebBrowserEvents2_NavigateComplete2EventHandler NavigateComplete2;
		public event DWebBrowserEvents2_DocumentCompleteEventHandler DocumentComplete;

		public AxWebBrowser()
		{
			BackColor = Color.White;
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			loader.Interval = 1;
			loader.Tick += new EventHandler(loader_Tick);
		}

		public object Document { get { return document; } }

		public string LocationURL { get { return document == null ? "" : document.url; } }

		public void Navigate(string url)
		{
			if (!url.Contains("://") && !url.StartsWith("file:"))
				url = new Uri(Path.GetFullPath(url)).AbsoluteUri;
			Go(url, current + 1);
		}

		public void GoBack()
		{
			if (current <= 0)
				throw new COMException("Unspecified error");
			Go(history[current - 1], current - 1);
		}

		public void GoForward()
		{
			if (current >= history.Count - 1)
				throw new COMException("Unspecified error");
			Go(history[current + 1], current + 1);
		}

		private void Go(string url, int index)
		{
			DWebBrowserEvents2_BeforeNavigate2Event e = new DWebBrowserEvents2_BeforeNavigate2Event(url);
			if (BeforeNavigate2 != null)
				BeforeNavigate2(this, e);
			if (e.cancel)
				return;
			pendingUrl = url;
			pendingIndex = index;
			loader.Start();
		}

		// The page arrives after Navigate returns, as it does from a network.
		private void loader_Tick(object sender, EventArgs e)
		{
			loader.Stop();
			string url = pendingUrl;
			if (pendingIndex == history.Count || history[pendingIndex] != url)
			{
				history.RemoveRange(pendingIndex, history.Count - pendingIndex);
				history.Add(url);
			}
			current = pendingIndex;

			SuspendLayout();
			Controls.Clear();
			document = new HTMLDocumentClass(url, Read(new Uri(url)), this);
			ResumeLayout(false);
			PerformLayout();
			Invalidate();
			if (Form.ActiveForm != null && Form.ActiveForm == FindForm())
				Focus();

			if (NavigateComplete2 != null)
				NavigateComplete2(this, new DWebBrowserEvents2_NavigateComplete2Event(url));
			if (DocumentComplete != null)
				DocumentComplete(this, new DWebBrowserEvents2_DocumentCompleteEvent(url));
		}

		private static string Read(Uri uri)
		{
			string path;
			if (uri.IsFile)
				path = uri.LocalPath;
			else
			{
				string rest = Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/');
				if (rest.Length == 0 || rest.EndsWith("/"))
					rest += "index.html";
				path = Path.Combine(Path.Combine(webFolder, uri.Host), rest);
			}
			if (File.Exists(path))
				return File.ReadAllText(path);
			return "<html><body><p>The address " + WebUtility.HtmlEncode(uri.AbsoluteUri)
				+ " is not available here.</p></body></html>";
		}

		////////////////// layout

		private int x, y, lineHeight;
		private bool arranging;

		protected override void OnLayout(LayoutEventArgs levent)
		{
			if (document == null || arranging)
				return;
			arranging = true;
			x = MARGIN;
			y = MARGIN;
			lineHeight = 0;
			List<Control> placed = new List<Control>();
			Place(((HTMLElementClass)document.body).Node, Font, placed);
			for (int i = Controls.Count - 1; i >= 0; i--)
				if (!placed.Contains(Controls[i]))
					Controls.RemoveAt(i);
			arranging = false;
		}

		private void NewLine()
		{
			if (x > MARGIN)
				y += lineHeight + 4;
			x = MARGIN;
			lineHeight = 0;
		}

		private void Place(HtmlNode parent, Font font, List<Control> placed)
		{
			foreach (HtmlNode node in parent.ChildNodes)
			{
				if (node.NodeType == HtmlNodeType.Text)
				{
					string text = Regex.Replace(HtmlEntity.DeEntitize(node.InnerText), @"\s+", " ").Trim();
					if (text.Length > 0)
						PlaceText(text, font, placed);
					continue;
				}
				HTMLElementClass element = document.Wrap(node);
				if (element == null)
					continue;
				string tag = node.Name;
				switch (tag)
				{
					case "head": case "script": case "style": case "title":
						break;
					case "br":
						NewLine();
						break;
					case "a":
						PlaceBox(element, CreateBox(element, node, font), placed);
						break;
					case "input":
						if (((IHTMLInputElement)element).type != "hidden")
							PlaceBox(element, CreateBox(element, node, font), placed);
						break;
					case "img":
						PlaceBox(element, CreateBox(element, node, font), placed);
						break;
					case "b": case "strong":
						Place(node, new Font(font, FontStyle.Bold), placed);
						break;
					default:
						if (element.Style.Get("position") == "absolute")
							break;
						bool block = Regex.IsMatch(tag, "^(p|div|form|h[1-6]|ul|ol|li|table|tr|center|body)$");
						if (block)
							NewLine();
						int top = y;
						Place(node, tag.StartsWith("h") && tag.Length == 2 ? new Font(font.FontFamily, font.Size + 4, FontStyle.Bold) : font, placed);
						if (block)
						{
							NewLine();
							element.Bounds = new Rectangle(MARGIN, top, Width - 2 * MARGIN, y - top);
						}
						break;
				}
			}
		}

		private void PlaceText(string text, Font font, List<Control> placed)
		{
			int room = Math.Max(Width - 2 * MARGIN, 50);
			Size size = TextRenderer.MeasureText(text, font, new Size(room, 0), TextFormatFlags.WordBreak);
			if (x + size.Width > room + MARGIN)
			{
				NewLine();
				size = TextRenderer.MeasureText(text, font, new Size(room, 0), TextFormatFlags.WordBreak);
			}
			Label label = new Label();
			label.Text = text;
			label.Font = font;
			label.BackColor = Color.Transparent;
			label.Bounds = new Rectangle(x, y, size.Width + 2, size.Height);
			Join(label, null);
			Add(label, placed);
		}

		private void PlaceBox(HTMLElementClass element, Control box, List<Control> placed)
		{
			if (x + box.Width > Width - MARGIN && x > MARGIN)
				NewLine();
			box.Location = new Point(x, y);
			element.Bounds = box.Bounds;
			Add(box, placed);
		}

		private void Add(Control box, List<Control> placed)
		{
			x += box.Width + 4;
			lineHeight = Math.Max(lineHeight, box.Height);
			placed.Add(box);
			if (!Controls.Contains(box))
				Controls.Add(box);
		}

		private Control CreateBox(HTMLElementClass element, HtmlNode node, Font font)
		{
			if (element.Box != null)
				return element.Box;
			Control box;
			if (node.Name == "a")
			{
				LinkLabel link = new LinkLabel();
				link.Text = HtmlEntity.DeEntitize(node.InnerText).Trim();
				link.Font = font;
				link.Size = TextRenderer.MeasureText(link.Text, font) + new Size(4, 2);
				link.LinkClicked += delegate { Follow(element, node.GetAttributeValue("href", "")); };
				box = link;
			}
			else if (node.Name == "img")
			{
				Panel blank = new Panel();
				blank.BorderStyle = BorderStyle.FixedSingle;
				blank.Size = new Size(node.GetAttributeValue("width", 16), node.GetAttributeValue("height", 16));
				box = blank;
			}
			else
			{
				HTMLInputElementClass input = (HTMLInputElementClass)element;
				if (input.type == "submit" || input.type == "button")
				{
					Button button = new Button();
					button.Text = input.value;
					button.Size = TextRenderer.MeasureText(button.Text, font) + new Size(24, 10);
					button.Click += delegate { Press(input); };
					box = button;
				}
				else
				{
					TextBox text = new TextBox();
					text.Size = new Size(node.GetAttributeValue("size", 25) * 8, 20);
					text.Text = input.value;
					if (input.type == "password")
						text.PasswordChar = '*';
					text.ReadOnly = input.readOnly;
					text.TextChanged += delegate { input.value = text.Text; };
					text.KeyPress += delegate(object sender, KeyPressEventArgs e) { e.Handled = !document.RaiseKeyPress(input, e.KeyChar); };
					// dropped text becomes the value, as Internet Explorer's inputs take it; read-only ones take none
					text.AllowDrop = true;
					text.DragEnter += delegate(object sender, DragEventArgs e)
					{
						e.Effect = !text.ReadOnly && e.Data.GetDataPresent(DataFormats.Text) ? DragDropEffects.Copy : DragDropEffects.None;
					};
					text.DragDrop += delegate(object sender, DragEventArgs e) { text.Text = (string)e.Data.GetData(DataFormats.Text); };
					box = text;
				}
				string background = element.Style.Get("background-color");
				if (background.Length > 0)
					box.BackColor = ColorTranslator.FromHtml(background);
			}
			box.Font = font;
			element.Box = box;
			Join(box, element);
			return box;
		}

		// Passes the box's mouse and focus events on to the document, in the browser window's coordinates.
		private void Join(Control box, HTMLElementClass element)
		{
			HTMLDocumentClass doc = document;
			box.MouseDown += delegate(object sender, MouseEventArgs e) { doc.RaiseMouseDown(element, new Point(box.Left + e.X, box.Top + e.Y)); };
			box.MouseMove += delegate(object sender, MouseEventArgs e) { doc.RaiseMouseMove(element, new Point(box.Left + e.X, box.Top + e.Y)); };
			if (element != null)
				box.Enter += delegate { doc.Focused = element; };
		}

		private void Follow(HTMLElementClass link, string href)
		{
			if (document.RaiseClick(link, link.Bounds.Location))
				Navigate(new Uri(new Uri(document.url), href).AbsoluteUri);
		}

		private void Press(HTMLInputElementClass button)
		{
			if (!document.RaiseClick(button, button.Bounds.Location) || button.type != "submit")
				return;
			HTMLFormElementClass form = (HTMLFormElementClass)button.form;
			if (form == null)
				return;
			List<string> fields = new List<string>();
			foreach (HTMLInputElementClass input in form)
			{
				string name = input.Node.GetAttributeValue("name", "");
				if (name.Length > 0 && input.type != "submit" && input.type != "button")
					fields.Add(Uri.EscapeDataString(name) + "=" + Uri.EscapeDataString(input.value));
			}
			string action = new Uri(new Uri(document.url), form.Node.GetAttributeValue("action", document.url)).AbsoluteUri;
			Navigate(action.Split('?')[0] + "?" + string.Join("&", fields.ToArray()));
		}

		////////////////// painting and the window's own mouse events

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (document == null)
				return;
			foreach (HTMLElementClass div in document.Select("//div"))
			{
				if (div.Style.Get("position") != "absolute")
					continue;
				Match border = Regex.Match(div.Style.Get("border"), @"(#[0-9a-fA-F]{6})\s+(\d+)px");
				Match alpha = Regex.Match(div.Style.Get("filter"), @"opacity=(\d+)");
				if (!border.Success)
					continue;
				int opacity = alpha.Success ? int.Parse(alpha.Groups[1].Value) : 100;
				Color color = Color.FromArgb(opacity * 255 / 100, ColorTranslator.FromHtml(border.Groups[1].Value));
				using (Pen pen = new Pen(color, int.Parse(border.Groups[2].Value)))
					e.Graphics.DrawRectangle(pen, div.style.pixelLeft, div.style.pixelTop, div.style.pixelWidth, div.style.pixelHeight);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			if (document != null)
			{
				document.Focused = null;
				document.RaiseMouseDown(null, e.Location);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (document != null)
				document.RaiseMouseMove(null, e.Location);
		}
	}
}
