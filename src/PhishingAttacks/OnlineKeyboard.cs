namespace PrivacyGuard.PhishingAttacks
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Threading;

	using mshtml;

	using PrivacyGuard.IEBrowserToolkit;
	using PrivacyGuard.AnnotationToolkit;
	using PrivacyGuard.PrivacyGuardUtils;

	public class OnlineKeyboard : System.Windows.Forms.Panel
	{
		public const int 	HIGHLIGHTMAX 	= 10;
		public const string FONTNAME  		= "Tahoma";
		public const int 	SIZE 			= 20;
		public const int 	BORDER  		= 3;

		
		private Thread	annotationIconThread;


		private IEBrowser			browser;
		private IHTMLInputElement	passwordInput;		
		
		//Timer for Highlight
		private System.Windows.Forms.Timer timer;
		private int	highlightCounter = 0;


		//The keys
		private OnlineKey[] keys;

		//Gui Components
		private System.Windows.Forms.Panel 		keyboardPanel;		
		private System.Windows.Forms.Label 		prompt1;
		private System.Windows.Forms.Label 		prompt2;
		private System.Windows.Forms.Label 		shiftkey;
		private System.Windows.Forms.Label 		backspacekey;

		public OnlineKeyboard(IEBrowser b, IHTMLInputElement elem) 
		{
			browser  = b;
			passwordInput = elem;

			InitializeData();
			InitializeComponent();		
		}

		private void InitializeData() 
		{
			keys = new OnlineKey[] 
				{	
					//1st Row
					new OnlineKey(0, 0, "1", "!"),
					new OnlineKey(0, 1, "2", "@"),
					new OnlineKey(0, 2, "3", "#"),
					new OnlineKey(0, 3, "4", "$"),
					new OnlineKey(0, 4, "5", "%"),
					new OnlineKey(0, 5, "6", "^"),
					new OnlineKey(0, 6, "7", "&&"),
					new OnlineKey(0, 7, "8", "*"),
					new OnlineKey(0, 8, "9", "("),
					new OnlineKey(0, 9, "0", ")"),
					new OnlineKey(0, 10, "-", "_"),
					new OnlineKey(0, 11, "=", "+"),

						
					//2nd Row					
					new OnlineKey(1, 0, "q", "Q"),
					new OnlineKey(1, 1, "w", "W"),
					new OnlineKey(1, 2, "e", "E"),
					new OnlineKey(1, 3, "r", "R"),
					new OnlineKey(1, 4, "t", "T"),
					new OnlineKey(1, 5, "y", "Y"),
					new OnlineKey(1, 6, "u", "U"),
					new OnlineKey(1, 7, "i", "I"),
					new OnlineKey(1, 8, "o", "O"),
					new OnlineKey(1, 9, "p", "P"),
					new OnlineKey(1, 10, "[", "{"),
					new OnlineKey(1, 11, "]", "}"),
					new OnlineKey(1, 12, "\\","|"),

					//3rd Row
					new OnlineKey(2, 0, "a", "A"),
					new OnlineKey(2, 1, "s", "S"),
					new OnlineKey(2, 2, "d", "D"),
					new OnlineKey(2, 3, "f", "F"),
					new OnlineKey(2, 4, "g", "G"),
					new OnlineKey(2, 5, "h", "H"),
					new OnlineKey(2, 6, "j", "J"),
					new OnlineKey(2, 7, "k", "K"),
					new OnlineKey(2, 8, "l", "L"),
					new OnlineKey(2, 9, ";", ":"),
					new OnlineKey(2, 10, "'","\""),
						
					//4th Row
					new OnlineKey(3, 0, "z", "Z"),
					new OnlineKey(3, 1, "x", "X"),
					new OnlineKey(3, 2, "c", "C"),
					new OnlineKey(3, 3, "v", "V"),
					new OnlineKey(3, 4, "b", "B"),
					new OnlineKey(3, 5, "n", "N"),
					new OnlineKey(3, 6, "m", "M"),
					new OnlineKey(3, 7, ",", "<"),
					new OnlineKey(3, 8, ".", ">"),
					new OnlineKey(3, 9, "/", "?")										
										
				};												

		}

		private void InitializeComponent() 
		{
			prompt1 = new System.Windows.Forms.Label();
			prompt1.Location = new System.Drawing.Point(0, 0);		
			prompt1.Size = new System.Drawing.Size(300, SIZE);		
			prompt1.Text = browser.GetDomainName(true) + "'s Password Guard";
			prompt1.Font = new System.Drawing.Font(FONTNAME, 10, FontStyle.Bold);
		
			prompt2 = new System.Windows.Forms.Label();
			prompt2.Location = new System.Drawing.Point(0, 20);		
			prompt2.Size = new System.Drawing.Size(300, 80);					
			prompt2.Text = "Password Guard is an additional login feature that increases the security of your sensitive account information. It appears on the login page of " + browser.GetDomainName(true) + " and enables you to use your mouse to enter your password by clicking on its key buttons.";			
			prompt2.Font = new System.Drawing.Font(FONTNAME, prompt2.Font.Size);

			keyboardPanel = new System.Windows.Forms.Panel();
			keyboardPanel.Location = new System.Drawing.Point(300, 4);		
			keyboardPanel.Size = new System.Drawing.Size(272, 92);		
			keyboardPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;		

			for (int c=0; c<keys.Length; c++) 
			{				
				OnlineKey key = keys[c];
				key.Location = new System.Drawing.Point(key.Col * SIZE + BORDER, key.Row * SIZE + BORDER);				
				key.Size = new System.Drawing.Size(SIZE, SIZE);				
				key.Text = key.Lowercase;
				key.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				key.Font = new System.Drawing.Font(FONTNAME, 9, FontStyle.Bold);
				key.BackColor = SystemColors.Control;				
				key.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;		
				key.MouseDown += new MouseEventHandler(Key_MouseDown);

				keyboardPanel.Controls.Add(key);
			}			

			shiftkey = new System.Windows.Forms.Label();
			shiftkey.Location = new System.Drawing.Point(223, 43);		
			shiftkey.Size = new System.Drawing.Size(40, SIZE);		
			shiftkey.Text = "Shift";
			shiftkey.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			shiftkey.Font = new System.Drawing.Font(FONTNAME, 8);
			shiftkey.BackColor = SystemColors.Control;				
			shiftkey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;		
			shiftkey.MouseDown += new MouseEventHandler(Key_MouseDown);
			keyboardPanel.Controls.Add(shiftkey);

			backspacekey = new System.Windows.Forms.Label();
			backspacekey.Location = new System.Drawing.Point(203, 63);		
			backspacekey.Size = new System.Drawing.Size(60, SIZE);		
			backspacekey.Text = "Backspace";
			backspacekey.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			backspacekey.Font = new System.Drawing.Font(FONTNAME, 8);
			backspacekey.BackColor = SystemColors.Control;				
			backspacekey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;		
			backspacekey.MouseDown += new MouseEventHandler(Key_MouseDown);			
			keyboardPanel.Controls.Add(backspacekey);
			
			prompt1.MouseDown += new MouseEventHandler(KeyBoard_MouseDown);		
			prompt2.MouseDown += new MouseEventHandler(KeyBoard_MouseDown);		
			keyboardPanel.MouseDown += new MouseEventHandler(KeyBoard_MouseDown);		

			Controls.Add(prompt1);
			Controls.Add(prompt2);
			Controls.Add(keyboardPanel);
			
			this.BackColor = System.Drawing.Color.LightYellow;

			this.timer = browser.WarningTimer;
			timer.Tick += new EventHandler(this.timer_Tick);
			
			this.MouseDown += new MouseEventHandler(this.KeyBoard_MouseDown);
		}	

		public void Key_MouseDown(object sender, MouseEventArgs e) 
		{
			KeyBoard_MouseDown(sender, e);
			Label key = (Label) sender;
			if (key.Text.Equals("Shift")) 
			{
				for (int c=0; c<keys.Length; c++) 
				{				
					keys[c].Text = keys[c].Uppercase;
				}	

				key.Text = "SHIFT";				
			} 
			else if (key.Text.Equals("SHIFT")) 
			{
				for (int c=0; c<keys.Length; c++) 
				{				
					keys[c].Text = keys[c].Lowercase;
				}	

				key.Text = "Shift";				
			} 
			else if (key.Text.Equals("Backspace"))   
			{
				String passwordText  = passwordInput.value;
				if (passwordText != null && passwordText.Length > 0) 
				{				
					passwordText = passwordText.Substring(0, passwordText.Length-1);
					this.passwordInput.value = passwordText;
				}
			} 
			else 
			{
				this.passwordInput.value = this.passwordInput.value + key.Text;
			}

			UpdateKeyboardHighlighting(key);
		}
		
		private void UpdateKeyboardHighlighting(Label l) 
		{
			for (int c=0; c<keys.Length; c++) 
			{
				Label key = keys[c];
				key.BackColor = key == l ? Color.Yellow : SystemColors.Control;
			}

			shiftkey.BackColor 		= shiftkey == l ? Color.Yellow : SystemColors.Control;
			backspacekey.BackColor  = backspacekey == l ? Color.Yellow : SystemColors.Control;
		}

		public void KeyBoard_MouseDown(object sender, MouseEventArgs e) 
		{
			Point clickedPoint = ((Control)sender).PointToScreen(new Point(e.X, e.Y));
			AnimationIcon aicon = IEUtil.FormAnimationIcon(browser.WarningBar, clickedPoint);
		
			if (aicon != null) 
			{
				browser.WarningBar.ActivateHighlight();
				this.ActivateHighlight();
		
				if (browser.AnnotationLayer.AnimationIcon == null) 
				{
					browser.AnnotationLayer.AnimationIcon = aicon;
				}
				else	
				{
					browser.AnnotationLayer.AnimationIcon.UpdateIcon(aicon);
				}

				if ((annotationIconThread == null || !annotationIconThread.IsAlive)) 
				{
					annotationIconThread = new Thread(new ThreadStart(browser.AnnotationLayer.DisplayAnimationIcon));				
					annotationIconThread.Start();
				}
			}
		}

		// Highlight
		public void UpdateHighlight() 
		{
			Color color = this.BackColor;

			if (highlightCounter <= 0) 
			{
				if (color.Equals(Color.Yellow)) 
				{
					this.BackColor = Color.LightYellow;
				}
			} 
			else 
			{
				if (color.Equals(Color.LightYellow)) 
				{
					this.BackColor = Color.Yellow;
				}

				highlightCounter--;
			}			
		}

		public void ActivateHighlight() 
		{
			highlightCounter = HIGHLIGHTMAX;
		}

		private void timer_Tick(object sender, EventArgs e) 
		{
			UpdateHighlight();
		}

		public void StopTimer() 
		{
			timer = null;
		}

		public class OnlineKey : System.Windows.Forms.Label 
		{
			private int		row;
			private int		col;
			private string  lowercase;
			private string  uppercase;

			public int Row 
			{
				get {return row;}
			}

			public int Col 
			{
				get {return col;}
			}

			public string Lowercase 
			{
				get {return lowercase;}
			}

			public string Uppercase 
			{
				get {return uppercase;}
			}

			public OnlineKey(int r, int c, string l, string u) 
			{
				this.row		= r;
				this.col		= c;
				this.lowercase	= l;
				this.uppercase  = u;
			}
		}
	}
}
