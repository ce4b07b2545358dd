using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;
using PrivacyGuard.AnnotationToolkit;

namespace PrivacyGuard
{
	public class AnnotationLayer : System.Windows.Forms.Form
	{
		public static Rectangle INVALIDRECT = new Rectangle(-1,-1,-1,-1);
		private static Point OFFSCREEN = new Point(-10000,-10000);
		public const int ANIMATIONLENGTH = 10;
		public const int DATAFILLINGLENGTH = 10;

		//tool for fancy animation
		private AnimationChar animationChar = null;
		public AnimationChar AnimationChar
		{
			get
			{
				return animationChar;
			}
			set
			{
				animationChar = value;
			}
		}
		private AnimationIcon animationIcon = null;
		public AnimationIcon AnimationIcon
		{
			get
			{
				return animationIcon;
			}
			set
			{
				animationIcon = value;
			}
		}
		private SolidBrush rectBrush;
		private Pen rectPen;
		private Rectangle dataFillingRectCurr = INVALIDRECT;
		
		public const double OPAQUE = 50/100.0;

		private System.ComponentModel.Container components = null;

		public AnnotationLayer()
		{
			rectBrush = 
				new SolidBrush(Color.LightGreen);
			rectPen = 
				new Pen(Color.LightGreen, 5);

			InitializeComponent();

			SetStyle(ControlStyles.DoubleBuffer, true);
			CreateHandle();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				rectBrush.Dispose();
				rectPen.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1024,768);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			Name = "AnnotationLayer";
			Text = "AnnotationLayer";
			TopMost = true;
			TransparencyKey = SystemColors.Control;
			Opacity = OPAQUE;
			StartPosition = FormStartPosition.Manual;
			Location = OFFSCREEN;
		}
		#endregion

		public void DisplayAnimationIcon()
		{
			if( animationIcon != null)
			{
				ShowLayer(true);
				double start = 0.0;
				double end = 1.0;
				double step = (end-start)/ANIMATIONLENGTH;

				double angle = step;
				while ( angle <= end )
				{
					Thread.Sleep(20);
					if ( animationIcon.InvalidateIcon ) 
					{
						angle = step;
						animationIcon.InvalidateIcon = false;
					}
					animationIcon.UpdateAnimation(angle);
					Refresh(); //paint one frame
					angle += step;
				}

				animationIcon = null;
				Refresh(); //erase last frame
				ShowLayer(false);
			}
		}

		public void DisplayAnimationChar() 
		{
			if( animationChar != null)
			{
				ShowLayer(true);
				double start = 0.0;
				double end = Math.PI/2;
				double step = (end-start)/ANIMATIONLENGTH;

				double angle = step;
				while ( angle <= end )
				{
					Thread.Sleep(20);
					if ( animationChar.InvalidateChar ) 
					{
						angle = step;
						animationChar.InvalidateChar = false;
					}
					animationChar.UpdateAnimation(angle);
					Refresh(); //paint one frame
					angle += step;
				}

				animationChar = null;
				Refresh(); //erase last frame
				ShowLayer(false);
			}
		}

		public void DisplayDataFilling(Rectangle from, Rectangle to)
		{
			ShowLayer(true);
			for (int i = 1; i <= DATAFILLINGLENGTH; i++)
			{
				Thread.Sleep(20);
				dataFillingRectCurr = new Rectangle(
					from.X + (to.X - from.X) * i / DATAFILLINGLENGTH,
					from.Y + (to.Y - from.Y) * i / DATAFILLINGLENGTH,
					from.Width + (to.Width - from.Width) * i / DATAFILLINGLENGTH,
					from.Height + (to.Height - from.Height) * i / DATAFILLINGLENGTH);
				Refresh(); //paint one frame
			}

			dataFillingRectCurr = INVALIDRECT;
			Refresh(); //erase last frame
			ShowLayer(false);
		}

		// On X11 a TransparencyKey window is opaque and takes every click, and a form takes the
		// keyboard focus each time it is shown: the layer is shown once, off the screen, with the
		// browser, and is moved over the screen only while it paints an animation.
		private void ShowLayer(bool show)
		{
			if (InvokeRequired)
				Invoke(new Action<bool>(ShowLayer), show);
			else if (show)
				Bounds = Screen.PrimaryScreen.Bounds;
			else if (animationIcon == null && animationChar == null && dataFillingRectCurr.Equals(INVALIDRECT))
				Location = OFFSCREEN;
		}

		// an animation's thread has the layer repainted on the layer's own thread
		public override void Refresh()
		{
			if (InvokeRequired)
				Invoke(new MethodInvoker(Refresh));
			else
				base.Refresh();
		}

		// WS_POPUP: the window manager neither focuses the layer nor keeps it on the screen
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				cp.Style |= unchecked((int)0x80000000);
				return cp;
			}
		}

		///////////////////
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
		{
			Graphics g = pe.Graphics; //get the graphics

			//paint animation
			if ( animationChar != null) 
				animationChar.DisplayAnimation(g);
			if ( animationIcon != null) 
				animationIcon.DisplayAnimation(g);

			//data filling
			if ( !dataFillingRectCurr.Equals(INVALIDRECT) )
				g.FillRectangle( rectBrush, dataFillingRectCurr );
		}
	}
}
