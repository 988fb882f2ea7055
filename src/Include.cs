/*
 * Supplies a Form base class whose FormInit sizes a window, centers it on the primary screen and
 * fixes its border. It also holds nested control subclasses whose constructors set position,
 * optional size and text in one call. The numeric and decimal text boxes filter keystrokes in a
 * KeyPress handler that each of their constructors attaches. The combo box swallows every typed
 * character, so its value can only come from its list or from code. Interface derives from this
 * class, calls FormInit from its constructor and then builds its controls with these types before
 * adding them to Controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Demo
{

/// ******************************************************************* ///
///  Start of Class Declaration
/// ******************************************************************* ///



internal class Include : Form
{


	/// <summary>
	/// Centers a client area of Size_x by Size_y inside the primary screen bounds, reduced by 5
	/// pixels across and 60 down. On a 1024 x 768 screen with 800 x 500 requested, Max_x is 1019
	/// and Max_y is 708, which gives a position of (109, 104). A size at or above the reduced
	/// bounds leaves that coordinate at 0 instead of going negative.
	/// </summary>
	protected void FormInit (string Title, int Size_x, int Size_y)
	{
		int Max_x = Screen.PrimaryScreen.Bounds.Width - 5;
		int Max_y = Screen.PrimaryScreen.Bounds.Height - 60;

		int Pos_x = 0;
		int Pos_y = 0;

		if (Size_x < Max_x) Pos_x = (Max_x - Size_x) / 2;
		if (Size_y < Max_y) Pos_y = (Max_y - Size_y) / 2;

		ClientSize    = new Size(Size_x, Size_y);
		Location      = new Point(Pos_x, Pos_y);
		Text          = Title;
		// A fixed single border, together with the maximize box removed below, keeps the user from
		// resizing the window away from the client size set here.
		FormBorderStyle = FormBorderStyle.FixedSingle;
		// Manual start position is needed so the Location computed above is kept instead of being
		// replaced by the system's default placement.
		StartPosition   = FormStartPosition.Manual;
		ResumeLayout (false);

		MaximizeBox           = false;
		ShowInTaskbar         = true;
	}




	/// ************************************************************* ///
	///  Start of subClass Label
	/// ************************************************************* ///

	protected class label : Label
	{
		/// <summary>
		/// AutoSize is turned off first so the explicit Size given here is kept rather than
		/// recomputed from the text.
		/// </summary>
		public label (string TEXT, int X, int Y, int SIZE_X, int SIZE_Y)
		{
			AutoSize    = false;
			Location     = new Point (X, Y);
			Size         = new Size  (SIZE_X, SIZE_Y);
			Text         = TEXT;
		}

		public label (string TEXT, int X, int Y)
		{
			Location    = new Point (X, Y);
			Text        = TEXT;
		}

		public label ()
		{
		}
	}


	/// ************************************************************* ///
	///  Start of subClass Button
	/// ************************************************************* ///

	protected class button : Button
	{
		public button (string TEXT, int X, int Y, int SIZE_X, int SIZE_Y)
		{
			Location     = new Point (X, Y);
			Size         = new Size  (SIZE_X, SIZE_Y);
			Text         = TEXT;
		}

		public button (string TEXT, int X, int Y)
		{
			Location    = new Point (X, Y);
			Text        = TEXT;
		}

		public button ()
		{
		}
	}


	/// ************************************************************* ///
	///  Start of subClass TextBox
	/// ************************************************************* ///

	protected class textbox : TextBox
	{
		public textbox (string TEXT, int X, int Y, int SIZE_X, int SIZE_Y)
		{
			// Turning AutoSize off lets a single-line text box take the given height instead of
			// one derived from its font.
			AutoSize    = false;
			Location    = new Point (X, Y);
			Size        = new Size  (SIZE_X, SIZE_Y);
			Text        = TEXT;
		}

		public textbox (string TEXT, int X, int Y)
		{
			Location    = new Point (X, Y);
			Text        = TEXT;
		}

		public textbox (int X, int Y, int SIZE_X, int SIZE_Y)
		{
			AutoSize    = false;
			Location    = new Point (X, Y);
			Size        = new Size  (SIZE_X, SIZE_Y);
		}

		public textbox (int X, int Y)
		{
			Location    = new Point (X, Y);
		}

		public textbox ()
		{
		}
	}

	/// ************************************************************* ///
	///  Start of subClass NumberBox
	/// ************************************************************* ///

	protected class numberbox : TextBox
	{

		/// <summary>
		/// Every numberbox constructor caps input at 8 characters and attaches numberbox_KeyPress,
		/// so the filter applies however the box is built; text passed in through TEXT is assigned
		/// directly and does not go through the key filter.
		/// </summary>
		public numberbox (string TEXT, int X, int Y, int SIZE_X, int SIZE_Y)
		{
			AutoSize       = false;
			Location       = new Point (X, Y);
			Size           = new Size  (SIZE_X, SIZE_Y);
			Text           = TEXT;
			MaxLength      = 8;
			KeyPress       += new KeyPressEventHandler(numberbox_KeyPress);
		}

		public numberbox (string TEXT, int X, int Y)
		{
			Location       = new Point (X, Y);
			Text           = TEXT;
			MaxLength      = 8;
			KeyPress       += new KeyPressEventHandler(numberbox_KeyPress);
		}

		public numberbox (int X, int Y, int SIZE_X, int SIZE_Y)
		{
			AutoSize       = false;
			Location       = new Point (X, Y);
			Size           = new Size  (SIZE_X, SIZE_Y);
			MaxLength      = 8;
			KeyPress       += new KeyPressEventHandler(numberbox_KeyPress);
		}

		public numberbox (int X, int Y)
		{
			Location  = new Point (X, Y);
			MaxLength = 8;
			KeyPress  += new KeyPressEventHandler(numberbox_KeyPress);
		}

		public numberbox ()
		{
			MaxLength = 8;
			KeyPress  += new KeyPressEventHandler(numberbox_KeyPress);
		}

		void numberbox_KeyPress (object sender, KeyPressEventArgs e)
		{
			int KeyASCII = e.KeyChar;

			// Marking the event handled drops the character, so only codes 48 through 57 and
			// Backspace reach the box; any other key, including the comma and minus that floatbox
			// accepts, is discarded.
			if ( (KeyASCII < 48 || 57 < KeyASCII) && KeyASCII != (int)Keys.Back )
			{
				e.Handled = true;
			}
		}
	}


	/// ************************************************************* ///
	///  Start of subClass Floatbox
	/// ************************************************************* ///

	protected class floatbox : TextBox
	{

		/// <summary>
		/// floatbox allows up to 80 characters and wires floatbox_KeyPress in each constructor, in
		/// the same way as numberbox.
		/// </summary>
		public floatbox (string TEXT, int X, int Y, int SIZE_X, int SIZE_Y)
		{
			AutoSize       = false;
			Location       = new Point (X, Y);
			Size           = new Size  (SIZE_X, SIZE_Y);
			Text           = TEXT;
			MaxLength      = 80;
			KeyPress       += new KeyPressEventHandler(floatbox_KeyPress);
		}

		public floatbox (string TEXT, int X, int Y)
		{
			Location       = new Point (X, Y);
			Text           = TEXT;
			MaxLength      = 80;
			KeyPress       += new KeyPressEventHandler(floatbox_KeyPress);
		}

		public floatbox (int X, int Y, int SIZE_X, int SIZE_Y)
		{
			AutoSize       = false;
			Location       = new Point (X, Y);
			Size           = new Size  (SIZE_X, SIZE_Y);
			MaxLength      = 80;
			KeyPress       += new KeyPressEventHandler(floatbox_KeyPress);
		}

		public floatbox (int X, int Y)
		{
			Location  = new Point (X, Y);
			MaxLength = 80;
			KeyPress  += new KeyPressEventHandler(floatbox_KeyPress);
		}

		public floatbox ()
		{
			MaxLength = 80;
			KeyPress  += new KeyPressEventHandler(floatbox_KeyPress);
		}

		void floatbox_KeyPress (object sender, KeyPressEventArgs e)
		{
			int KeyASCII = e.KeyChar;

			// Accepts codes 48 through 57 (the test is above 47 and below 58), Backspace, and the
			// comma and minus codes 44 and 45; anything else is dropped.
			if ( !(KeyASCII > 47 && KeyASCII < 58) && KeyASCII != (int)Keys.Back && KeyASCII != 44 && KeyASCII != 45 )
			{
				e.Handled = true;
			}
			else
			{
				// A comma or minus is dropped as well when the current text already holds one, so
				// at most one of each can be typed in, at any place in the text.
				if (KeyASCII == 44) e.Handled = Text.IndexOf(",")>-1;
				if (KeyASCII == 45) e.Handled = Text.IndexOf("-")>-1;
			}
		}
	}

	/// ************************************************************* ///
	///  Start of subClass CheckBox
	/// ************************************************************* ///

	protected class checkbox : CheckBox
	{
		public checkbox (string TEXT, int X, int Y, int SIZE_X, int SIZE_Y)
		{
			Location     = new Point (X, Y);
			Size         = new Size  (SIZE_X, SIZE_Y);
			Text         = TEXT;
		}

		public checkbox (string TEXT, int X, int Y)
		{
			Location    = new Point (X, Y);
			Text        = TEXT;
		}

		public checkbox ()
		{
		}
	}


	/// ************************************************************* ///
	///  Start of subClass GroupBox
	/// ************************************************************* ///

	protected class groupbox : GroupBox
	{
		public groupbox (string TEXT, int X, int Y, int SIZE_X, int SIZE_Y)
		{
			Location     = new Point (X, Y);
			Size         = new Size  (SIZE_X, SIZE_Y);
			Text         = TEXT;
		}

		public groupbox (string TEXT, int X, int Y)
		{
			Location    = new Point (X, Y);
			Text        = TEXT;
		}

		public groupbox (int X, int Y, int SIZE_X, int SIZE_Y)
		{
			Location     = new Point (X, Y);
			Size         = new Size  (SIZE_X, SIZE_Y);
		}

		public groupbox (int X, int Y)
		{
			Location    = new Point (X, Y);
		}

		public groupbox ()
		{
		}
	}

	/// ************************************************************* ///
	///  Start of subClass PictureBox
	/// ************************************************************* ///

	protected class picturebox : PictureBox
	{
		/// <summary>
		/// Stretch chooses between scaling the image to fill the box and centering it unscaled. Any
		/// failure in Image.FromFile, such as a missing or unreadable file, is swallowed and leaves
		/// the box without an image.
		/// </summary>
		public picturebox (string FILE, int X, int Y, int SIZE_X, int SIZE_Y, bool Stretch)
		{
			Location     = new Point (X, Y);
			Size         = new Size  (SIZE_X, SIZE_Y);

			if (Stretch) SizeMode = PictureBoxSizeMode.StretchImage;
			else         SizeMode = PictureBoxSizeMode.CenterImage;

			try {Image = System.Drawing.Image.FromFile (FILE);}
			catch	{}
		}

		/// <summary>
		/// With no size mode argument the box keeps PictureBox's default of Normal, which draws the
		/// image from the top-left corner and clips it to the given size.
		/// </summary>
		public picturebox (string FILE, int X, int Y, int SIZE_X, int SIZE_Y)
		{
			Location     = new Point (X, Y);
			Size         = new Size  (SIZE_X, SIZE_Y);
			try {Image = System.Drawing.Image.FromFile (FILE);}
			catch	{}
		}

		public picturebox (string FILE, int X, int Y)
		{
			Location     = new Point (X, Y);
			// AutoSize mode makes the box take the size of the loaded image.
			SizeMode     = PictureBoxSizeMode.AutoSize;
			try {Image = System.Drawing.Image.FromFile (FILE);}
			catch	{}
		}

		public picturebox (int X, int Y, int SIZE_X, int SIZE_Y)
		{
			Location     = new Point (X, Y);
			Size         = new Size  (SIZE_X, SIZE_Y);
		}

		public picturebox (int X, int Y)
		{
			Location     = new Point (X, Y);
		}

		public picturebox ()
		{
		}
	}

	/// ************************************************************* ///
	///  Start of subClass ComboBox
	/// ************************************************************* ///

	protected class combobox : ComboBox
	{
		public combobox (int X, int Y, int SIZE_X, int SIZE_Y)
		{
			Location     = new Point (X, Y);
			Size         = new Size  (SIZE_X, SIZE_Y);
			KeyPress     += new KeyPressEventHandler(combobox_KeyPress);
		}

		public combobox (int X, int Y)
		{
			Location    = new Point (X, Y);
			KeyPress     += new KeyPressEventHandler(combobox_KeyPress);
		}

		public combobox ()
		{
			KeyPress     += new KeyPressEventHandler(combobox_KeyPress);
		}

		/// <summary>
		/// Marking every key press handled throws away typed characters, so the text changes only
		/// when an item is picked from the list or code assigns Text. Keys that raise no KeyPress,
		/// such as the arrow keys, still move the selection.
		/// </summary>
		void combobox_KeyPress (object sender, KeyPressEventArgs e)
		{
			e.Handled = true;
		}
	}

}

}
