/*
 * Full-screen form for picking a rectangle from a screenshot, which the caller must set as
 * BackgroundImage before showing the form. The mouse handlers share a small state machine:
 * MouseDown sets CatchStart and the anchor point, MouseMove redraws the selection over a copy of
 * the original, and MouseUp sets CatchFinished. Finishing with a double-click puts the cropped
 * image on the clipboard, while the OK button saves it as a JPEG under shortcut. Both close with
 * DialogResult.OK, as does a right click, and Cancel closes with DialogResult.Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.IO;

namespace WindowsFormsApplication1
{
	public class Catch : Form
	{
		/// <summary>
		/// Unmarked copy of the background. Every crop and every redraw reads from it, and Dispose
		/// releases it.
		/// </summary>
		Bitmap originBmp;
		Point DownPoint = Point.Empty; //按下的坐标，即截图的起点
		Rectangle CatchRect;//截图的矩形区域
		bool CatchFinished = false;//完成截图
		bool CatchStart = false;//开始截图

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button btn_OK;
		private System.Windows.Forms.Button btn_cancel;
		private System.Windows.Forms.Panel panel1;

		public Catch()
		{
			InitializeComponent();
		}

		/// <summary>
		/// BackgroundImage must already be set because it is copied into originBmp here. Double
		/// buffering is switched on so the repeated redraws during a drag do not flicker.
		/// </summary>
		private void Catch_Load(object sender, EventArgs e)
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			this.UpdateStyles();
			originBmp = new Bitmap(this.BackgroundImage);
			if (!Directory.Exists(Application.StartupPath + "\\shortcut")) {
				Directory.CreateDirectory(Application.StartupPath + "\\shortcut");
			}

		}

		/// <summary>
		/// A right click closes the form with OK without saving or copying anything.
		/// </summary>
		private void Catch_MouseClick(object sender, MouseEventArgs e)
		{

			if (e.Button == MouseButtons.Right)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void Catch_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			//双击完成，将截图复制到剪贴板
			if (e.Button == MouseButtons.Left && CatchFinished)
			{
				// The double-click must land inside the finished selection. The crop comes from
				// originBmp, so the blue frame is not in the copied image.
				if (CatchRect.Contains(new Point(e.X, e.Y)))
				{
					Bitmap tempBitmap = new Bitmap(CatchRect.Width, CatchRect.Height);
					Graphics tempGraphics = Graphics.FromImage(tempBitmap);
					tempGraphics.DrawImage(originBmp,
						new Rectangle(0, 0, CatchRect.Width, CatchRect.Height), CatchRect, GraphicsUnit.Pixel);
					Clipboard.SetImage(tempBitmap);
					tempGraphics.Dispose();
					CatchFinished = false;
					this.BackgroundImage = originBmp;
					tempBitmap.Dispose();
					DialogResult = DialogResult.OK;
					Close();
				}
			}
		}

		private void Catch_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// Only the first left press of a selection records the anchor point. MouseUp
				// clears the flag again.
				if (!CatchStart)
				{
					CatchStart = true;//开始截图		
					DownPoint = new Point(e.X, e.Y);
					panel1.Visible = true;
				}

			}

		}

		private void Catch_MouseMove(object sender, MouseEventArgs e)
		{
			if (CatchStart)
			{
				// Each move starts from a fresh clone of the unmarked image, so only the current
				// frame is shown. The clone is painted straight onto the form and then disposed.
				Bitmap tempBmp = (Bitmap)originBmp.Clone();
				Point startPoint = DownPoint;
				Graphics g = Graphics.FromImage(tempBmp);
				Pen pen = new Pen(Color.Blue, 1);
				int pWidth = Math.Abs(e.X - DownPoint.X);
				int pHeight = Math.Abs(e.Y - DownPoint.Y);
				// The rectangle is normalised so a drag in any direction works. For example,
				// pressing at (100, 80) and moving to (40, 120) gives origin (40, 80), width 60
				// and height 40.
				if (e.X < DownPoint.X)
				{
					startPoint.X = e.X;
				}
				if (e.Y < DownPoint.Y)
				{
					startPoint.Y = e.Y;
				}
				CatchRect = new Rectangle(startPoint, new Size(pWidth, pHeight));
				g.DrawRectangle(pen, CatchRect);
				g.Dispose();
				pen.Dispose();
				Graphics gr = this.CreateGraphics();
				gr.DrawImage(tempBmp, new Point(0, 0));
				gr.Dispose();
				tempBmp.Dispose();
				// The button panel follows the cursor, 20 pixels to its right.
				panel1.Location = new Point(e.X + 20, e.Y);
			}

		}

		private void Catch_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				if (CatchStart)
				{
					CatchStart = false;//结束截图
					CatchFinished = true;//完成截图
				}
			}
		}

		private void btn_cancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Saves the selection under shortcut and puts the file path, not the image, on the
		/// clipboard. A click without a drag gives zero size, and then nothing is saved.
		/// </summary>
		private void btn_OK_Click(object sender, EventArgs e)
		{
			if (CatchFinished && CatchRect.Width > 0 && CatchRect.Height > 0)
			{
				Bitmap tempBitmap = new Bitmap(CatchRect.Width, CatchRect.Height);
				Graphics tempGraphics = Graphics.FromImage(tempBitmap);
				tempGraphics.DrawImage(originBmp,
					new Rectangle(0, 0, CatchRect.Width, CatchRect.Height), CatchRect, GraphicsUnit.Pixel);
				var fileName = Application.StartupPath + "\\shortcut\\" +  DateTime.Now.ToFileTimeUtc().ToString()+".jpg";
				tempBitmap.Save(fileName, ImageFormat.Jpeg);
				Clipboard.SetText(fileName);
				tempGraphics.Dispose();
				CatchFinished = false;
				this.BackgroundImage = originBmp;
				tempBitmap.Dispose();
				DialogResult = DialogResult.OK;
				Close();
			} 
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			// originBmp is owned by the form, so it is released here along with the components.
			if (disposing && (originBmp != null))
			{
				originBmp.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The button panel starts hidden and is shown on the first MouseDown. The form is
		/// borderless and maximized so the background fills the screen.
		/// </summary>
		private void InitializeComponent()
		{
			this.btn_OK = new System.Windows.Forms.Button();
			this.btn_cancel = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btn_OK
			// 
			this.btn_OK.Location = new System.Drawing.Point(0, 2);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(55, 24);
			this.btn_OK.TabIndex = 0;
			this.btn_OK.Text = "确定";
			this.btn_OK.UseVisualStyleBackColor = true;
			this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
			// 
			// btn_cancel
			// 
			this.btn_cancel.Location = new System.Drawing.Point(70, 2);
			this.btn_cancel.Name = "btn_cancel";
			this.btn_cancel.Size = new System.Drawing.Size(55, 24);
			this.btn_cancel.TabIndex = 0;
			this.btn_cancel.Text = "取消";
			this.btn_cancel.UseVisualStyleBackColor = true;
			this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btn_cancel);
			this.panel1.Controls.Add(this.btn_OK);
			this.panel1.Location = new System.Drawing.Point(12, 70);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(125, 26);
			this.panel1.TabIndex = 1;
			this.panel1.Visible = false;
			// 
			// Catch
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(183, 145);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "Catch";
			this.Text = "Catch";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.Catch_Load);
			this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Catch_MouseClick);
			this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.Catch_MouseDoubleClick);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Catch_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Catch_MouseMove);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Catch_MouseUp);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}

}
