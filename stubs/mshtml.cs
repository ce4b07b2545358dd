// Stands in for Internet Explorer's MSHTML DOM (mshtml), which exists only on Windows.
// The interfaces keep the real names and member signatures, with only the members that PrivacyGuard calls;
// the classes behind them wrap a page parsed by HtmlAgilityPack and laid out by AxSHDocVw.AxWebBrowser.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using HtmlAgilityPack;

namespace mshtml
{
	public interface IHTMLDocument2
	{
		IHTMLElement activeElement { get; }
		IHTMLElement body { get; }
		IHTMLElementCollection forms { get; }
		string url { get; set; }
		IHTMLElement createElement(string eTag);
	}

	public interface IHTMLElementCollection : IEnumerable
	{
	}

	public interface IHTMLElement
	{
		IHTMLStyle style { get; }
		string tagName { get; }
		string title { get; set; }
		int offsetLeft { get; }
		int offsetTop { get; }
		int offsetWidth { get; }
		int offsetHeight { get; }
		IHTMLElement offsetParent { get; }
		void insertAdjacentHTML(string where, string html);
	}

	public interface IHTMLElement2
	{
		IHTMLRect getBoundingClientRect();
	}

	public interface IHTMLDOMNode
	{
		IHTMLDOMNode nextSibling { get; }
		IHTMLDOMNode appendChild(IHTMLDOMNode newChild);
	}

	public interface IHTMLInputElement
	{
		string type { get; set; }
		string value { get; set; }
		bool readOnly { get; set; }
		IHTMLFormElement form { get; }
	}

	public interface IHTMLFormElement : IEnumerable
	{
	}

	public interface IHTMLRect
	{
		int left { get; set; }
		int top { get; set; }
		int right { get; set; }
		int bottom { get; set; }
	}

	public interface IHTMLStyle
	{
		string filter { get; set; }
		string border { get; set; }
		object backgroundColor { get; set; }
		int pixelLeft { get; set; }
		int pixelTop { get; set; }
		int pixelWidth { get; set; }
		int pixelHeight { get; set; }
	}

	public interface IHTMLStyle2
	{
		string position { get; set; }
	}

	public interface IHTMLEventObj
	{
		IHTMLElement srcElement { get; }
		int clientX { get; }
		int clientY { get; }
		int keyCode { get; set; }
	}

	public delegate bool HTMLDocumentEvents2_onclickEventHandler(IHTMLEventObj pEvtObj);
	public delegate bool HTMLDocumentEvents2_onkeypressEventHandler(IHTMLEventObj pEvtObj);
	public delegate void HTMLDocumentEvents2_onmousedownEventHandler(IHTMLEventObj pEvtObj);
	public delegate void HTMLDocumentEvents2_onmousemoveEventHandler(IHTMLEventObj pEvtObj);

	public interface HTMLDocumentEvents2_Event
	{
		event HTMLDocumentEvents2_onclickEventHandler onclick;
		event HTMLDocumentEvents2_onkeypressEventHandler onkeypress;
		event HTMLDocumentEvents2_onmousedownEventHandler onmousedown;
		event HTMLDocumentEvents2_onmousemoveEventHandler onmousemove;
	}

	public class HTMLDocumentClass : IHTMLDocument2, HTMLDocumentEvents2_Event
	{
		private readonly HtmlAgilityPack.HtmlDocument page = new HtmlAgilityPack.HtmlDocument();
		private readonly Dictionary<HtmlNode, HTMLElementClass> elements = new Dictionary<HtmlNode, HTMLElementClass>();
		internal readonly Control Window;
		internal HTMLElementClass Focused;

		public event HTMLDocumentEvents2_onclickEventHandler onclick;
		public event HTMLDocumentEvents2_onkeypressEventHandler onkeypress;
		public event HTMLDocumentEvents2_onmousedownEventHandler onmousedown;
		public event HTMLDocumentEvents2_onmousemoveEventHandler onmousemove;

		internal HTMLDocumentClass(string address, string html, Control window)
		{
			url = address;
			Window = window;
			page.LoadHtml(html);
			if (page.DocumentNode.SelectSingleNode("//body") == null)
				page.DocumentNode.AppendChild(HtmlNode.CreateNode("<body></body>"));
		}

		public string url { get; set; }
		public IHTMLElement body { get { return Wrap(page.DocumentNode.SelectSingleNode("//body")); } }
		public IHTMLElement activeElement { get { return Focused ?? (IHTMLElement)body; } }
		public IHTMLElementCollection forms { get { return new HTMLElementCollection(Select("//form")); } }

		public IHTMLElement createElement(string eTag)
		{
			return Wrap(page.CreateElement(eTag));
		}

		internal IEnumerable<HTMLElementClass> Select(string xpath)
		{
			HtmlNodeCollection nodes = page.DocumentNode.SelectNodes(xpath);
			if (nodes != null)
				foreach (HtmlNode node in nodes)
					yield return Wrap(node);
		}

		internal HTMLElementClass Wrap(HtmlNode node)
		{
			if (node == null || node.NodeType != HtmlNodeType.Element)
				return null;
			HTMLElementClass element;
			if (!elements.TryGetValue(node, out element))
			{
				if (node.Name == "input")
					element = new HTMLInputElementClass(this, node);
				else if (node.Name == "form")
					element = new HTMLFormElementClass(this, node);
				else
					element = new HTMLElementClass(this, node);
				elements.Add(node, element);
			}
			return element;
		}

		internal void Changed(bool layout)
		{
			if (layout)
				Window.PerformLayout();
			Window.Invalidate();
		}

		internal bool RaiseClick(HTMLElementClass src, Point p)
		{
			HTMLEventObj e = new HTMLEventObj(src ?? (HTMLElementClass)body, p, 0);
			return onclick == null || onclick(e);
		}

		internal bool RaiseKeyPress(HTMLElementClass src, char key)
		{
			HTMLEventObj e = new HTMLEventObj(src, Point.Empty, key);
			return onkeypress == null || onkeypress(e);
		}

		internal void RaiseMouseDown(HTMLElementClass src, Point p)
		{
			if (onmousedown != null)
				onmousedown(new HTMLEventObj(src ?? (HTMLElementClass)body, p, 0));
		}

		internal void RaiseMouseMove(HTMLElementClass src, Point p)
		{
			if (onmousemove != null)
				onmousemove(new HTMLEventObj(src ?? (HTMLElementClass)body, p, 0));
		}
	}

	public class HTMLElementClass : IHTMLElement, IHTMLElement2, IHTMLDOMNode
	{
		internal readonly HTMLDocumentClass Document;
		internal readonly HtmlNode Node;
		internal readonly HTMLStyleClass Style;
		internal Control Box;
		internal Rectangle Bounds;

		internal HTMLElementClass(HTMLDocumentClass doc, HtmlNode node)
		{
			Document = doc;
			Node = node;
			Style = new HTMLStyleClass(this, node.GetAttributeValue("style", ""));
		}

		public IHTMLStyle style { get { return Style; } }
		public string tagName { get { return Node.Name.ToUpperInvariant(); } }
		public string title
		{
			get { return Node.GetAttributeValue("title", ""); }
			set { Node.SetAttributeValue("title", value); }
		}
		public int offsetLeft { get { return Bounds.Left; } }
		public int offsetTop { get { return Bounds.Top; } }
		public int offsetWidth { get { return Bounds.Width; } }
		public int offsetHeight { get { return Bounds.Height; } }
		public IHTMLElement offsetParent { get { return Node.Name == "body" ? null : Document.body; } }

		public void insertAdjacentHTML(string where, string html)
		{
			HtmlNode created = HtmlNode.CreateNode(html);
			switch (where.ToLowerInvariant())
			{
				case "beforebegin": Node.ParentNode.InsertBefore(created, Node); break;
				case "afterbegin": Node.PrependChild(created); break;
				case "beforeend": Node.AppendChild(created); break;
				default: Node.ParentNode.InsertAfter(created, Node); break;
			}
			Document.Changed(true);
		}

		public IHTMLRect getBoundingClientRect()
		{
			return new HTMLRect { left = Bounds.Left, top = Bounds.Top, right = Bounds.Right, bottom = Bounds.Bottom };
		}

		public IHTMLDOMNode nextSibling { get { return Document.Wrap(Node.NextSibling); } }

		public IHTMLDOMNode appendChild(IHTMLDOMNode newChild)
		{
			Node.AppendChild(((HTMLElementClass)newChild).Node);
			Document.Changed(true);
			return newChild;
		}
	}

	public class HTMLInputElementClass : HTMLElementClass, IHTMLInputElement
	{
		internal HTMLInputElementClass(HTMLDocumentClass doc, HtmlNode node) : base(doc, node) { }

		public string type
		{
			get { return Node.GetAttributeValue("type", "text").ToLowerInvariant(); }
			set { Node.SetAttributeValue("type", value); }
		}

		public string value
		{
			get { return HtmlEntity.DeEntitize(Node.GetAttributeValue("value", "")); }
			set
			{
				Node.SetAttributeValue("value", value ?? "");
				if (Box != null && Box.Text != value)
					Box.Text = value;
			}
		}

		public bool readOnly
		{
			get { return Node.Attributes["readonly"] != null; }
			set
			{
				if (value)
					Node.SetAttributeValue("readonly", "readonly");
				else
					Node.Attributes.Remove("readonly");
				if (Box is TextBox)
					((TextBox)Box).ReadOnly = value;
			}
		}

		public IHTMLFormElement form
		{
			get
			{
				HtmlNode n = Node.ParentNode;
				while (n != null && n.Name != "form")
					n = n.ParentNode;
				return (IHTMLFormElement)Document.Wrap(n);
			}
		}
	}

	public class HTMLFormElementClass : HTMLElementClass, IHTMLFormElement
	{
		internal HTMLFormElementClass(HTMLDocumentClass doc, HtmlNode node) : base(doc, node) { }

		public IEnumerator GetEnumerator()
		{
			foreach (HtmlNode n in Node.Descendants("input"))
				yield return Document.Wrap(n);
		}
	}

	public class HTMLStyleClass : IHTMLStyle, IHTMLStyle2
	{
		private readonly HTMLElementClass owner;
		private readonly Dictionary<string, string> values = new Dictionary<string, string>();

		internal HTMLStyleClass(HTMLElementClass element, string css)
		{
			owner = element;
			foreach (string declaration in css.Split(';'))
			{
				int colon = declaration.IndexOf(':');
				if (colon > 0)
					values[declaration.Substring(0, colon).Trim().ToLowerInvariant()] = declaration.Substring(colon + 1).Trim();
			}
		}

		internal string Get(string name)
		{
			string v;
			return values.TryGetValue(name, out v) ? v : "";
		}

		private void Set(string name, string v)
		{
			values[name] = v;
			if (name == "background-color" && owner.Box != null)
				owner.Box.BackColor = ColorTranslator.FromHtml(v);
			owner.Document.Changed(name == "position");
		}

		private int Pixels(string name)
		{
			int n;
			return int.TryParse(Get(name).Replace("px", ""), out n) ? n : 0;
		}

		public string filter { get { return Get("filter"); } set { Set("filter", value); } }
		public string border { get { return Get("border"); } set { Set("border", value); } }
		public object backgroundColor { get { return Get("background-color"); } set { Set("background-color", (string)value); } }
		public string position { get { return Get("position"); } set { Set("position", value); } }
		public int pixelLeft { get { return Pixels("left"); } set { Set("left", value + "px"); } }
		public int pixelTop { get { return Pixels("top"); } set { Set("top", value + "px"); } }
		public int pixelWidth { get { return Pixels("width"); } set { Set("width", value + "px"); } }
		public int pixelHeight { get { return Pixels("height"); } set { Set("height", value + "px"); } }
	}

	public class HTMLRect : IHTMLRect
	{
		public int left { get; set; }
		public int top { get; set; }
		public int right { get; set; }
		public int bottom { get; set; }
	}

	public class HTMLElementCollection : List<object>, IHTMLElementCollection
	{
		internal HTMLElementCollection(IEnumerable<HTMLElementClass> items)
		{
			foreach (HTMLElementClass item in items)
				Add(item);
		}
	}

	public class HTMLEventObj : IHTMLEventObj
	{
		internal HTMLEventObj(IHTMLElement src, Point p, int key)
		{
			srcElement = src;
			clientX = p.X;
			clientY = p.Y;
			keyCode = key;
		}

		public IHTMLElement srcElement { get; private set; }
		public int clientX { get; private set; }
		public int clientY { get; private set; }
		public int keyCode { get; set; }
	}
}
