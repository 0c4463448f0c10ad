/*
 * A custom-drawn Sudoku cell that paints its own background, border and text. OnPaint picks the
 * background from the read-only and wrong flags and the border from Highlight and focus. It then
 * shows either Text centered, or, when Text is empty, up to ten characters of Alt in small type
 * around the cell's edges. The Text, Alt and Wrong setters invalidate the control so it repaints,
 * while the ReadOnly and Highlight setters do not.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Sudoku
{
	public class SudokuText : UserControl
	{
		private System.ComponentModel.IContainer components;
		private bool _readOnly;
		private HorizontalAlignment _alignment;
		private string _altText = "";
		private bool _highlight;
		private bool _wrong;
		
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent() {
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "SudokuText";
			this.ResumeLayout(false);
		}
		public override string Text {
			get { return base.Text; }
			set { base.Text = value; this.Invalidate(); }
		}
		public bool ReadOnly {
			get { return this._readOnly; }
			set { this._readOnly = value; }
		}
		public HorizontalAlignment TextAlign {
			get { return this._alignment; }
			set { this._alignment = value; }
		}
		public string Alt {
			get { return _altText; }
			set { _altText = value; this.Invalidate();}
		}
		public bool Highlight {
			get { return _highlight; }
			set { _highlight = value;}
		}
		public bool Wrong {
			get { return _wrong; }
			set { _wrong = value; this.Invalidate();}
		}
		
		public SudokuText()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Repainting on focus loss removes the violet focus border drawn in OnPaint.
		/// </summary>
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			this.Invalidate();
		}
		
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			Brush backBrush = Brushes.White;
			// Wrong is checked after ReadOnly, so a read-only wrong cell is still red. The
			// read-only color is read from Parent, so the cell must have a parent when it paints.
			if (this._readOnly)
			{
				backBrush = new SolidBrush(this.Parent.BackColor);
			}
			if (this._wrong)
			{
				backBrush = Brushes.Red;
			}
			pe.Graphics.FillRectangle(backBrush, 0,0, this.Size.Width, this.Size.Height);
			// DrawRectangle covers width+1 by height+1 pixels, hence Width-1; the second, inset
			// rectangle makes a border two pixels thick.
			if (Highlight)
			{
				pe.Graphics.DrawRectangle(Pens.Blue, 0,0, this.Size.Width-1, this.Size.Height-1);
				pe.Graphics.DrawRectangle(Pens.Blue, 1,1, this.Size.Width-3, this.Size.Height-3);
			}
			else
			{
				pe.Graphics.DrawRectangle(SystemPens.MenuHighlight, 0,0, this.Size.Width-1, this.Size.Height-1);
			}
			// The focus border is drawn after the highlight, so on a focused editable cell it
			// paints over the blue.
			if (this.Focused && !this._readOnly)
			{
				pe.Graphics.DrawRectangle(Pens.Violet, 0,0, this.Size.Width-1, this.Size.Height-1);
				pe.Graphics.DrawRectangle(Pens.Violet, 1,1, this.Size.Width-3, this.Size.Height-3);
			}
			
			float TextX, TextY;
			StringFormat format;
			if (Text.Length > 0)
			{
				format = new StringFormat(StringFormatFlags.NoWrap);
				format.LineAlignment = StringAlignment.Center;
				format.Alignment = StringAlignment.Center;
				TextY = this.Height/2f;
				TextX = this.Width/2f;
				pe.Graphics.DrawString(Text, Font, Brushes.Black, TextX, TextY, format);
			}
			else if (this._altText.Length > 0)
			{
				// The small font is half the control's size plus two, so a 12pt font gives 8pt.
				Font AltFont = new Font(this.Font.Name, this.Font.Size/2 + 2);
				
				TextY = 0;
				TextX = 1;
				string s = _altText;
				// Alt characters 0-3 go on the top line, 4-7 on the bottom line, 8 at the middle
				// left and 9 at the middle right; the rest are not drawn.
				if (_altText.Length > 4)
				{
					s = _altText.Substring(0,4);
				}
				
				pe.Graphics.DrawString(s, AltFont, Brushes.Black, TextX, TextY);
				if (_altText.Length > 4)
				{
					TextY = this.Height - AltFont.GetHeight();
					TextX = 1;
					int len = Math.Min(_altText.Length-4, 4);
					s = _altText.Substring(4,len);
					pe.Graphics.DrawString(s, AltFont, Brushes.Black, TextX, TextY);
				}
				if (_altText.Length > 8)
				{
					// The font size is scaled by the ratio of cell ascent to em height, which
					// places character 8 just below the top line.
					float inc = (this.Font.Size/2 + 2) * AltFont.FontFamily.GetCellAscent(AltFont.Style)/AltFont.FontFamily.GetEmHeight(AltFont.Style);
					TextY = inc + 2;

					TextX = 1;
					s = _altText.Substring(8,1);
					pe.Graphics.DrawString(s, AltFont, Brushes.Black, TextX, TextY);
				}
				if (_altText.Length > 9)
				{
					float inc = (this.Font.Size/2 + 2) * AltFont.FontFamily.GetCellAscent(AltFont.Style)/AltFont.FontFamily.GetEmHeight(AltFont.Style);
					TextY = inc + 2;

					// Far alignment anchors the text's right end at X, so character 9 sits against
					// the right edge.
					TextX = this.Width - 1;
					StringFormat sf = new StringFormat(StringFormatFlags.NoWrap);
					sf.Alignment = StringAlignment.Far;
					s = _altText.Substring(9,1);
					pe.Graphics.DrawString(s, AltFont, Brushes.Black, TextX, TextY, sf);
				}
			}
		}
	}
}
