using System.Drawing;

using mshtml;

namespace PrivacyGuard.WebWallet.InlineProtectionToolkit
{
	public partial class ProtectedGroup
	{
		public partial class ProtectedHolder
		{
			/// <summary>
			/// Draws the green border over the holder's inputs and the protection icon after each input.
			/// </summary>
			public void InlineAnnotation(IHTMLDocument2 doc)
			{
				foreach (ProtectedInput pi in items)
				{
					IHTMLElement input = pi.Elem as IHTMLElement;
					input.insertAdjacentHTML("afterEnd", image_elem);
					imageIcons.Add((input as IHTMLDOMNode).nextSibling);
				}

				divElem = doc.createElement("div");
				(divElem.style as IHTMLStyle2).position = "absolute";
				divElem.style.border = BORDER;
				divElem.style.filter = INIALPHA;
				divElem.title = TOOLTIP;
				(doc.body as IHTMLDOMNode).appendChild(divElem as IHTMLDOMNode);
				UpdateHighlight(doc);
			}

			/// <summary>
			/// Places the border again over the inputs, for a page that moved.
			/// </summary>
			public void UpdateHighlight(IHTMLDocument2 doc)
			{
				if (divElem == null)
					return;
				boundary = Rectangle.Empty;
				foreach (ProtectedInput pi in items)
				{
					Rectangle r = GetInlinePosition(pi.Elem as IHTMLElement);
					boundary = boundary.IsEmpty ? r : Rectangle.Union(boundary, r);
				}
				boundary.Inflate(PADDING, PADDING);
				divElem.style.pixelLeft = boundary.Left;
				divElem.style.pixelTop = boundary.Top;
				divElem.style.pixelWidth = boundary.Width;
				divElem.style.pixelHeight = boundary.Height;
			}
		}
	}
}
