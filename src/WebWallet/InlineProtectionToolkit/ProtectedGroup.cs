/*
 * Groups the sensitive input fields found on a page into holders and drives their on-page
 * highlighting. The analyzer's hard-coded analysis produces the holders. The first holder becomes
 * the focus, and each holder is annotated. Mouse coordinates then switch each holder's overlay and
 * icons between 30% and full opacity. Each holder also collects its inputs and builds a login
 * token from any login id or password fields. Focus and highlight queries act on an empty list
 * until FormProtectedGroup has run.
 */
using System;
using System.Collections;

using mshtml;

using PrivacyGuard.BackEndImpl;
using PrivacyGuard.PrivacyGuardUtils;
using PrivacyGuard.WebWallet.ConstantAttributes;
using PrivacyGuard.WebWallet.InlineProtectionToolkit.SensitiveData;
using System.Drawing;
using PrivacyGuard.WebWallet.InlineProtectionToolkit;

namespace PrivacyGuard.WebWallet.InlineProtectionToolkit
{
	/// <summary>
	/// ProtectedGroup consists of one or more ProtectedHolders.
	/// Highlights only one of the holders at a time.
	/// </summary>
	public partial class ProtectedGroup
	{
		/// <summary>
		/// This class forms and records a group of protected chunks
		/// that are collected from browser's webpage analyzer.
		/// </summary>         
		public partial class ProtectedHolder
		{
			//CONSTANTS
			public const int PADDING = 5;
			public const string FULLALPHA = "alpha(opacity=100)";
			public const string INIALPHA = "alpha(opacity=30)";
			public const string BORDER = "#008000 2px solid";
			public const string TOOLTIP = "Press the F2 key to open the Web Wallet";

			//VARIABLES
			private string image_uri = "https://images.example/protect-smaller.png"; 
			private string image_elem;
			private bool inside = false;
			private bool alwaysHighlight = false;

			private SensitiveData.SensitiveData sdata;
			private ArrayList items;
			private Rectangle boundary;
			private IHTMLElement divElem;
			private ArrayList imageIcons;

			//PROPERTIES
			public SensitiveData.SensitiveData Sdata{set{sdata = value;} get{return sdata;}}
			public ArrayList Items{ get { return items; }}
			public Rectangle Boundary { get { return boundary; } }
			public IHTMLElement DivElem { get { return divElem; } }

			public ProtectedHolder()
			{
				items = new ArrayList();
				imageIcons = new ArrayList();
				// Icon markup starts at the faint 30% filter. InlineHighlight and ForceHighlight
				// later switch the icons between the two filters.
				image_elem = "<img src=\""+image_uri+"\" style=\"filter:"+INIALPHA+"\"></img>";
			}

			public void setDomain(string domain)
			{
				if(sdata is LoginToken) 
					((LoginToken)sdata).Domain = domain;
			}

			public void addInput(ProtectedInput pi, string scope)
			{
				INPUTTYPE insType= pi.SensitiveType;
				// The login token is created lazily by the first login id or password input. Other
				// input types leave Sdata null but are still added to Items.
				if(sdata == null)
					if (insType.Equals(INPUTTYPE.LOGIN_ID) || 
						   insType.Equals(INPUTTYPE.LOGIN_PASSWORD))
							sdata = new LoginToken();
				if(sdata is LoginToken) 
				{
					if (insType.Equals(INPUTTYPE.LOGIN_ID))
						((LoginToken)sdata).AddId(pi.Elem as IHTMLElement);
					if (insType.Equals(INPUTTYPE.LOGIN_PASSWORD))
						((LoginToken)sdata).AddPassword(pi.Elem as IHTMLElement, scope);
				} 
				items.Add(pi);
			}

			public bool InlineHighlight(int x, int y)
			{
				// Opacity changes only when the point crosses the boundary, which is tracked by
				// inside, so repeated moves on the same side do not rewrite styles. While
				// alwaysHighlight is set, leaving the boundary keeps full opacity.
				if(boundary.Contains(x, y) && !inside) 
				{
					divElem.style.filter = FULLALPHA;
					foreach(IHTMLElement img in imageIcons)
						img.style.filter = FULLALPHA;
					inside = true;
				}
				if(!alwaysHighlight && !boundary.Contains(x,y) && inside) 
				{
					divElem.style.filter = INIALPHA;
					foreach(IHTMLElement img in imageIcons)
						img.style.filter = INIALPHA;
					inside = false;
				}
				// Reports whether the point is inside the boundary, whatever the highlight state.
				return boundary.Contains(x, y);
			}

			public void ForceHighlight(bool b)
			{
				alwaysHighlight = b;
				ForceHighlight();
			}

			private void ForceHighlight()
			{
				if(alwaysHighlight) 
				{
					divElem.style.filter = FULLALPHA;
					foreach(IHTMLElement img in imageIcons)
						img.style.filter = FULLALPHA;
				}
				else
				{
					divElem.style.filter = INIALPHA;
					foreach(IHTMLElement img in imageIcons)
						img.style.filter = INIALPHA;
				}
			}

			private Rectangle GetInlinePosition(IHTMLElement el)
			{
				int left = el.offsetLeft;
				int top = el.offsetTop;
				int width = el.offsetWidth;
				int height = el.offsetHeight;
				// Adds offsetLeft and offsetTop from el up through each offsetParent, stopping
				// before BODY, which gives a position relative to the body. Example: el at left 10
				// inside a div at left 100 whose parent is BODY gives left 110. Width and height
				// come from el alone.
				for (IHTMLElement element = el;
					!element.offsetParent.tagName.Equals("BODY");
					left = left + element.offsetLeft,
					top = top + element.offsetTop)
				{
					element = element.offsetParent;
				}
				return new Rectangle(left, top, width, height);
			}
		} //class ProtectedHolder

		/// <summary>
		/// Input element, its sensitiveType and its attribute.
		/// </summary>
		public class ProtectedInput
		{
			private IHTMLInputElement elem;
			private INPUTTYPE sensitiveType; /*LOGIN_ID, LOGIN_PASSWORD, CREDIT_CARD_NUMBER, SS_NUMBER, EMAIL */
			private ATTRIBUTE attribute; /* P/R */

			public IHTMLInputElement Elem {get {return elem;}}
			public INPUTTYPE SensitiveType {get {return sensitiveType;}}
			public ATTRIBUTE Attribute {get {return attribute;}}

			public ProtectedInput(IHTMLInputElement e, INPUTTYPE st, ATTRIBUTE attr)
			{
				elem = e;
				sensitiveType = st;
				attribute = attr;
			}

		} //class ProtectedInput

		/// <summary>
		/// Grey used for password fields that are made read-only.
		/// </summary>
		public const string READYONLYCOLOR	= "#808080";

		protected IEBrowser browser;
		protected WebpageAnalyzer analyzer;
		protected ArrayList groups;
		protected ProtectedHolder focus;

		public ProtectedGroup(IEBrowser b)
		{
			browser = b;
			analyzer = browser.WebpageAnalyzer;
			groups = new ArrayList();
			focus = null;
		}

		public void ResetProtectedGroup()
		{
			groups = new ArrayList();
			focus = null;
		}

		public virtual void FormProtectedGroup(IHTMLDocument2 doc, bool h)
		{
			if(doc == null) return;

			groups = analyzer.HardcodedAnalyze(doc);
			if(groups.Count == 0) focus = null;
			else 
			{
				// The first holder from the analysis becomes the focus. Only the focus receives
				// the forced highlight, while every holder is annotated.
				focus = groups[0] as ProtectedHolder;
				InlineAnnotation(doc);
				focus.ForceHighlight(h);
			}

		}

		//call AnnotationLayer to collect target element's boundary
		protected void InlineAnnotation(IHTMLDocument2 doc)
		{
			foreach(ProtectedHolder group in groups)
				group.InlineAnnotation(doc);
		}

		public bool InlineHighlight(int x, int y)
		{
			bool ret = false;
			// Uses |= rather than || so that every holder receives the point and updates its own
			// opacity, even after one has matched.
			foreach(ProtectedHolder group in groups)
				ret |= group.InlineHighlight(x,y);
			return ret;
		}

		public void UpdateHighlight(IHTMLDocument2 doc)
		{
			foreach(ProtectedHolder group in groups)
				group.UpdateHighlight(doc);
		}

		public void ForceHighlight(bool b)
		{
			if(focus != null) focus.ForceHighlight(b);
		}

		public SensitiveData.SensitiveData GetFocusedRequest()
		{
			if(focus != null) return focus.Sdata;
			 else return null;
		}

		//To hide popup dialog
		public Rectangle GetFocusedRectangle()
		{
			if (focus != null && focus.DivElem != null)
			{
				IHTMLRect rect = (focus.DivElem as IHTMLElement2).getBoundingClientRect();
				// Converts the client rect's edges to a size; for example, left 20 and right 120
				// give a width of 100.
				return new Rectangle(rect.left, rect.top, rect.right - rect.left, rect.bottom - rect.top);
			}
			// With no focus, or no overlay element, the annotation layer's invalid rectangle is
			// returned.
			return AnnotationLayer.INVALIDRECT;
		}
	} //class ProtectedGroup
} //namespace PrivacyGuard.WebWallet.InlineProtectionToolkit
