/*
 * Shows the drag-and-drop step inside the secondary area of the data input panel and takes that
 * area's width and height from DataInputInterface. The panel holds an instruction label and two
 * read-only, borderless boxes, each with a drag icon: one for the login ID and one for the
 * password, which is masked. Callers fill the boxes through UpdateIdValue and UpdatePasswordValue.
 */
using System.Drawing;
using System.Windows.Forms;
using PrivacyGuard;


namespace PrivacyGuard.WebWallet.WebWalletToolkit
{
	/// <summary>
	/// This form will be displayed as a tooltip where users need to drag the data displayed to the text field in the web site
	/// to use that field in future.
	/// </summary>
	public class DnDDirectionInterface : Panel
	{
		// Int variables
		public const int DIRECTIONH = 60;

		public const int DATAX = 0;
		public const int DATAY = 70;
		public const int DATAH = 120;

		public const int LABELH = 15;
		public const int VALUEH = 30;

		private string image_uri = "images/dragdrop.gif";


		// Controls
		private Label direction;

		private Panel dataDisplay;
		private Label idLabel;
		private TextBox idValue;
		private Panel idValueP;

		private Label pwdLabel;
		private TextBox pwdValue;
		private Panel pwdValueP;

		private PictureBox idIcon, pwdIcon;

		public DnDDirectionInterface()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Initialize all components' location, size, colors, etc.
		/// </summary>
		private void InitializeComponent()
		{
			// Location of this
			this.Location = new Point(0, 0);
			this.Size = new System.Drawing.Size(DataInputInterface.SECONDW, DataInputInterface.SECONDH);

			// Direction label
			this.direction = new Label();
			this.direction.Location = new Point(0, 0);
			this.direction.Size = new System.Drawing.Size(this.Width, DIRECTIONH);
			this.direction.Text = "Please drag and drop each text field to the input box in the web page so that the Web Wallet can recoginze this page next time.";
			this.direction.Font = new Font( "Tahoma", this.direction.Font.Size);
			this.Controls.Add(this.direction);

			// Data interface in web wallet
			this.dataDisplay = new Panel();
			this.dataDisplay.Location = new Point(0, DATAY);
			this.dataDisplay.Size = new System.Drawing.Size(this.Width, DATAH);
			this.Controls.Add(this.dataDisplay);

			// Display id label
			this.idLabel = new Label();
			this.idLabel.Location = new Point(5, 5);
			this.idLabel.Size = new System.Drawing.Size(this.dataDisplay.Width - 10, LABELH);
			this.idLabel.Text = "Login ID: username or email address";
			this.idLabel.Font = new Font( "Tahoma", this.idLabel.Font.Size, FontStyle.Bold);

			this.idLabel.TextAlign = ContentAlignment.MiddleLeft;
			this.dataDisplay.Controls.Add(this.idLabel);

			// Display ID value
			this.idValueP = new Panel();
			this.idValueP.Location = new Point(5, 25);
			this.idValueP.Size = new System.Drawing.Size(this.dataDisplay.Width - 10, VALUEH);

			this.idValueP.BackColor = Color.White;
			this.dataDisplay.Controls.Add(this.idValueP);

			// idValue icon
			this.idIcon = new PictureBox();
			this.idIcon.Location = new Point(0, 2);
			this.idIcon.Size = new Size(18, 26);

			this.idIcon.Image = Image.FromFile(image_uri);
			this.idValueP.Controls.Add(this.idIcon);

			// Sensitive string display
			this.idValue = new TextBox();
			this.idValue.Location = new Point(20, 0);
			this.idValue.Size = new System.Drawing.Size(this.idValueP.Width - 20, VALUEH);
			this.idValue.Font = new Font( "Tahoma", this.idValue.Font.Size);
			this.idValue.ReadOnly = true;
			this.idValue.BackColor = Color.White;
			this.idValue.Cursor = Cursors.Hand;
			this.idValue.BorderStyle = BorderStyle.None;

			this.idValue.MouseDown += new MouseEventHandler(Data_MouseDown);

			this.idValueP.Controls.Add(this.idValue);

			// Display password label
			this.pwdLabel = new Label();
			this.pwdLabel.Location = new Point(5, 65);
			this.pwdLabel.Size = new System.Drawing.Size(this.dataDisplay.Width - 10, LABELH);
			this.pwdLabel.Text = "Password";
			this.pwdLabel.Font = new Font( "Tahoma", this.pwdLabel.Font.Size, FontStyle.Bold);

			this.pwdLabel.TextAlign = ContentAlignment.MiddleLeft;
			this.dataDisplay.Controls.Add(this.pwdLabel);

			// Display password value
			this.pwdValueP = new Panel();
			this.pwdValueP.Location = new Point(5, 85);
			this.pwdValueP.Size = new System.Drawing.Size(this.dataDisplay.Width - 10, VALUEH);

			this.pwdValueP.BackColor = Color.White;
			this.dataDisplay.Controls.Add(this.pwdValueP);

			// password icon
			this.pwdIcon = new PictureBox();
			this.pwdIcon.Location = new Point(0, 2);
			this.pwdIcon.Size = new Size(18, 26);

			this.pwdIcon.Image = Image.FromFile(image_uri);
			this.pwdValueP.Controls.Add(this.pwdIcon);


			// Sensitive string display
			this.pwdValue = new TextBox();
			this.pwdValue.Location = new Point(20, 0);
			this.pwdValue.Size = new System.Drawing.Size(this.pwdValueP.Width - 20, VALUEH);
			this.pwdValue.Font = new Font( "Tahoma", this.pwdValue.Font.Size);
			this.pwdValue.ReadOnly = true;
			this.pwdValue.PasswordChar = '*';
			this.pwdValue.BackColor = Color.White;
			this.pwdValue.BorderStyle = BorderStyle.None;
			this.pwdValue.Cursor = Cursors.Hand;

			this.pwdValue.MouseDown += new MouseEventHandler(Data_MouseDown);
			this.pwdValueP.Controls.Add(this.pwdValue);
		}
		
		/// <summary>
		/// Drag and Drop event handler.
		/// </summary>
		public void Data_MouseDown(object sender, MouseEventArgs e)
		{
			Control c = (Control)sender;
			// The drag carries the box's Text property, so the password box hands over the real
			// value even though it is shown as '*' characters.
			c.DoDragDrop(c.Text, DragDropEffects.Copy | DragDropEffects.Move);
		}

		/// <summary>
		/// Update the idVale textbox display
		/// </summary>
		public void UpdateIdValue(string s)
		{
			this.idValue.Text = s;
		}
		/// <summary>
		/// Update the password textbox display
		/// </summary>
		public void UpdatePasswordValue(string s)
		{
			this.pwdValue.Text = s;
		}
	}
}
