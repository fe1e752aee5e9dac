/*
 * Lets the user pick points on an image in PictureBox_obj, keep them in ListView_data, draw a
 * curve through them and export their coordinates. Images pass through three bitmaps:
 * OriginalBitmap is the untouched source, CurveBitmap adds the curve and point dots, and
 * ShownBitmap is a throwaway copy of CurveBitmap that carries the crosshair or region rectangle
 * and is what the box displays. MouseShow picks what mouse movement does. Start_x and End_x use -1
 * to mean a region corner is unset. Each list row holds its index as text and the pixel x and y as
 * sub-items 1 and 2, which drawing, nudging and export all read back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using plugin.My;

namespace plugin
{
	public partial class FormPlotData : Form
	{
		/// <summary>
		/// Keeps each coordinate spinner's Maximum equal to the box size, so a cursor position
		/// inside the box fits the allowed range when MouseMove writes it; a Value above Maximum
		/// would make the NumericUpDown setter throw.
		/// </summary>
		private void PictureBox_obj_SizeChanged(object sender, EventArgs e)
		{
			this.NumericUpDown_x1.Maximum = this.PictureBox_obj.Width;
			this.NumericUpDown_x2.Maximum = this.PictureBox_obj.Width;
			this.NumericUpDown_y1.Maximum = this.PictureBox_obj.Height;
			this.NumericUpDown_y2.Maximum = this.PictureBox_obj.Height;
			this.NumericUpDown_x3.Maximum = this.PictureBox_obj.Width;
			this.NumericUpDown_y3.Maximum = this.PictureBox_obj.Height;
			Application.DoEvents();
		}

		/// <summary>
		/// 上移 needs exactly one selected row and 绘制曲线 needs at least two rows; an empty list
		/// disables the whole menu.
		/// </summary>
		private void ContextMenuStrip2_Opening(object sender, CancelEventArgs e)
		{
			if (this.ListView_data.Items.Count == 0)
			{
				this.ContextMenuStrip2.Enabled = false;
			}
			else
			{
				this.ContextMenuStrip2.Enabled = true;
				if (this.ListView_data.SelectedItems.Count == 1)
				{
					this.上移ToolStripMenuItem.Enabled = true;
				}
				else
				{
					this.上移ToolStripMenuItem.Enabled = false;
				}
				if (this.ListView_data.Items.Count > 1)
				{
					this.绘制曲线ToolStripMenuItem.Enabled = true;
				}
				else
				{
					this.绘制曲线ToolStripMenuItem.Enabled = false;
				}
				if (this.ListView_data.Items.Count == 0)
				{
					this.获取数据ToolStripMenuItem.Enabled = false;
				}
				else
				{
					this.获取数据ToolStripMenuItem.Enabled = true;
				}
			}
		}

		/// <summary>
		/// These eight handlers differ only in the factor passed to Zooms: items 4 to 7 pass 1.05
		/// to 1.2 and items 8 to 11 pass 0.95 to 0.8.
		/// </summary>
		private void ToolStripMenuItem4_Click(object sender, EventArgs e)
		{
			Zooms(1.05);
		}

		private void ToolStripMenuItem5_Click(object sender, EventArgs e)
		{
			Zooms(1.1);
		}

		private void ToolStripMenuItem6_Click(object sender, EventArgs e)
		{
			Zooms(1.15);
		}

		private void ToolStripMenuItem7_Click(object sender, EventArgs e)
		{
			Zooms(1.2);
		}

		private void ToolStripMenuItem8_Click(object sender, EventArgs e)
		{
			Zooms(0.95);
		}

		private void ToolStripMenuItem9_Click(object sender, EventArgs e)
		{
			Zooms(0.9);
		}

		private void ToolStripMenuItem10_Click(object sender, EventArgs e)
		{
			Zooms(0.85);
		}

		private void ToolStripMenuItem11_Click(object sender, EventArgs e)
		{
			Zooms(0.8);
		}

		private void 启用ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The menu text itself is the on/off state, so MouseShow moves to 1 or 0 by comparing
			// it. Both branches then reset the region menu to its off text and disable the corner
			// items, so region mode does not look active beside the crosshair.
			if (Operators.CompareString(this.启用ToolStripMenuItem.Text, "关闭", false) == 0)
			{
				this.启用ToolStripMenuItem.Text = "开启";
				this.MouseShow = 0U;
			}
			else
			{
				this.启用ToolStripMenuItem.Text = "关闭";
				this.MouseShow = 1U;
			}
			this.取值区域ToolStripMenuItem.Text = "开启取值区域";
			this.起点ToolStripMenuItem.Enabled = false;
			this.终点ToolStripMenuItem.Enabled = false;
		}

		/// <summary>
		/// MouseShow selects the cursor behaviour: 1 draws a crosshair, 2 draws a region rectangle,
		/// 3 samples a pixel colour, 0 only leaves the image untouched. Each redraw starts from a
		/// fresh copy of CurveBitmap, so earlier lines never pile up; the copy it replaces and the
		/// Graphics are disposed.
		/// </summary>
		private void PictureBox_obj_MouseMove(object sender, MouseEventArgs e)
		{
			if (this.MouseShow == 1U)
			{
				// Writing the position into the spinners lets 取点 and the corner items read the
				// current cursor location later.
				this.NumericUpDown_x3.Value = e.X;
				this.NumericUpDown_y3.Value = e.Y;
				using Bitmap shown = this.ShownBitmap;
				this.ShownBitmap = new Bitmap(this.CurveBitmap);
				using Graphics graphics = Graphics.FromImage(this.ShownBitmap);
				graphics.DrawLine(Pens.Red, 0, e.Y, this.PictureBox_obj.Width, e.Y);
				graphics.DrawLine(Pens.Red, e.X, 0, e.X, this.PictureBox_obj.Height);
				this.PictureBox_obj.Image = this.ShownBitmap;
			}
			else
			{
				if (this.MouseShow == 2U)
				{
					this.NumericUpDown_x3.Value = e.X;
					this.NumericUpDown_y3.Value = e.Y;
					// Start_x or End_x equal to -1 means that corner is not set yet. With only
					// the start set, the rectangle runs from the start to the cursor.
					if (this.Start_x != -1)
					{
						// When both corners are set, no branch here redraws, so the last rectangle
						// stays on screen while the mouse moves.
						if (this.End_x == -1)
						{
							using Bitmap shown = this.ShownBitmap;
							this.ShownBitmap = new Bitmap(this.CurveBitmap);
							using Graphics graphics2 = Graphics.FromImage(this.ShownBitmap);
							graphics2.DrawLine(Pens.Red, this.Start_x, this.Start_y, e.X, this.Start_y);
							graphics2.DrawLine(Pens.Red, this.Start_x, e.Y, e.X, e.Y);
							graphics2.DrawLine(Pens.Red, e.X, this.Start_y, e.X, e.Y);
							graphics2.DrawLine(Pens.Red, this.Start_x, this.Start_y, this.Start_x, e.Y);
							this.PictureBox_obj.Image = this.ShownBitmap;
							return;
						}
					}
					else
					{
						// With only the end corner set, the rectangle is anchored at the end point
						// instead of the start.
						if (this.End_x != -1)
						{
							using Bitmap shown = this.ShownBitmap;
							this.ShownBitmap = new Bitmap(this.CurveBitmap);
							using Graphics graphics3 = Graphics.FromImage(this.ShownBitmap);
							graphics3.DrawLine(Pens.Red, this.End_x, this.End_y, e.X, this.End_y);
							graphics3.DrawLine(Pens.Red, this.End_x, e.Y, e.X, e.Y);
							graphics3.DrawLine(Pens.Red, e.X, this.End_y, e.X, e.Y);
							graphics3.DrawLine(Pens.Red, this.End_x, this.End_y, this.End_x, e.Y);
							this.PictureBox_obj.Image = this.ShownBitmap;
						}
						else
						{
							using Bitmap shown = this.ShownBitmap;
							// With neither corner set, region mode falls back to a plain crosshair
							// so the user can aim the first corner.
							this.ShownBitmap = new Bitmap(this.CurveBitmap);
							using Graphics graphics4 = Graphics.FromImage(this.ShownBitmap);
							graphics4.DrawLine(Pens.Red, 0, e.Y, this.PictureBox_obj.Width, e.Y);
							graphics4.DrawLine(Pens.Red, e.X, 0, e.X, this.PictureBox_obj.Height);
							this.PictureBox_obj.Image = this.ShownBitmap;
						}
					}
				}
				else
				{
					if (this.MouseShow == 3U)
					{
						// GetPixel throws for a coordinate outside ShownBitmap, for example when
						// the box is larger than the image. The exception is swallowed and
						// Label_Color keeps its previous colour.
						try
						{
							this.NumericUpDown_x3.Value = e.X;
							this.NumericUpDown_y3.Value = e.Y;
							this.Label_Color.BackColor = this.ShownBitmap.GetPixel(e.X, e.Y);
						}
						catch (Exception ex)
						{
							ProjectData.SetProjectError(ex);
							ProjectData.ClearProjectError();
						}
					}
				}
			}
		}

		private void 取点ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Clearing the selection first leaves the new row as the only selected item, which
			// Button_x and Button_y then edit through SelectedItems[0].
			foreach (object obj in this.ListView_data.SelectedItems)
			{
				((ListViewItem)obj).Selected = false;
			}
			ListViewItem listViewItem = new ListViewItem();
			// The row text is the count before adding, so it equals the row's index; with three
			// rows the new one is labelled "3".
			listViewItem.Text = Conversions.ToString(this.ListView_data.Items.Count);
			listViewItem.SubItems.Add(Conversions.ToString(this.NumericUpDown_x3.Value));
			listViewItem.SubItems.Add(Conversions.ToString(this.NumericUpDown_y3.Value));
			this.ListView_data.Items.Add(listViewItem);
			listViewItem.Selected = true;
			if (this.RadioButton_SelectID.Checked && this.CheckBox_Draw.Checked)
			{
				this.绘制曲线ToolStripMenuItem_Click(null, null);
			}
		}

		private void 移除ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Removes the selected rows, then renumbers every remaining row from 0 so labels keep
			// matching positions. It then reselects the row now at the first removed index, or the
			// one before it if that index is past the end. For example, with 5 rows and row 4
			// removed, 4 rows remain, index 4 is not below 4, and row 3 is selected.
			if (this.ListView_data.SelectedItems.Count != 0)
			{
				int num = 0;
				int index = this.ListView_data.SelectedItems[0].Index;
				foreach (object obj in this.ListView_data.SelectedItems)
				{
					ListViewItem listViewItem = (ListViewItem)obj;
					this.ListView_data.Items.Remove(listViewItem);
				}
				foreach (object obj2 in this.ListView_data.Items)
				{
					checked
					{
						ListViewItem listViewItem2 = (ListViewItem)obj2;
						listViewItem2.Text = Conversions.ToString(num);
						num++;
					}
				}
				if (index < this.ListView_data.Items.Count)
				{
					this.ListView_data.Items[index].Selected = true;
				}
				else
				{
					checked
					{
						if (index > 0)
						{
							this.ListView_data.Items[index - 1].Selected = true;
						}
					}
				}
			}
		}

		private void 清空ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Clears only the list; the picture keeps whatever curve was last drawn.
			this.ListView_data.Items.Clear();
		}

		/// <summary>
		/// Starts again from OriginalBitmap, so any earlier curve is wiped before the current points
		/// are drawn.
		/// </summary>
		private void 绘制曲线ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.CurveBitmap = new Bitmap(this.OriginalBitmap);
			Graphics graphics = Graphics.FromImage(this.CurveBitmap);
			int num = this.ListView_data.Items.Count;
			// The array has one slot per row, since num - 1 + 1 is num.
			Point[] points = new Point[num - 1 + 1];
			checked
			{
				for (int i = num - 1; i >= 0; i += -1)
				{
					// Conversions.ToInteger throws if a sub-item is not numeric text.
					points[i].X = Conversions.ToInteger(this.ListView_data.Items[i].SubItems[1].Text);
					points[i].Y = Conversions.ToInteger(this.ListView_data.Items[i].SubItems[2].Text);
				}
				// DrawCurve and DrawLines need at least two points; with zero or one row only the
				// dots below can be drawn.
				if (num > 1)
				{
					// When the menu text equals "折线", DrawCurve draws a smooth spline through the
					// points; any other text joins them with straight segments.
					if (Operators.CompareString(this.折线ToolStripMenuItem.Text, "折线", false) == 0)
					{
						graphics.DrawCurve(this.PenDraw, points);
					}
					else
					{
						graphics.DrawLines(this.PenDraw, points);
					}
				}
				if (this.IsShowPoint)
				{
					num = points.Length - 1;
					for (int i = num; i >= 0; i += -1)
					{
						// Each dot is a 6 by 6 ellipse whose bounding box starts 3 pixels up and
						// left, which centres it on the point.
						graphics.FillEllipse(Brushes.Black, points[i].X - 3, points[i].Y - 3, 6, 6);
					}
				}
				// ShownBitmap is taken as a copy, so the crosshair and rectangle drawing can rebuild
				// from CurveBitmap later.
				this.ShownBitmap = new Bitmap(this.CurveBitmap);
				this.PictureBox_obj.Image = this.ShownBitmap;
			}
		}

		private void Button_x_Click(object sender, EventArgs e)
		{
			// In mouse mode this moves the crosshair x by the NumericUpDown_x_Int step, and
			// NumericUpDown_x3 changes only if DrawLine accepts the new position. For example, x3
			// = 100 with a step of 5 gives 105; if the box is 100 wide, DrawLine rejects it and x3
			// stays 100.
			if (this.RadioButton_Mouse.Checked)
			{
				checked
				{
					// Adding the two decimals and passing the sum to Convert.ToInt32 rounds any
					// fraction to the nearest integer, with ties going to the even one.
					int x = Convert.ToInt32(this.NumericUpDown_x_Int.Value + this.NumericUpDown_x3.Value);
					int y = Convert.ToInt32(this.NumericUpDown_y3.Value);
					if (this.DrawLine(ref x, ref y))
					{
						this.NumericUpDown_x3.Value = x;
					}
				}
			}
			else
			{
				if (this.ListView_data.SelectedItems.Count == 0)
				{
					// With no row selected, the radio buttons switch to mouse mode and the handler
					// re-enters itself, so the step moves the crosshair instead.
					this.RadioButton_SelectID.Checked = false;
					this.RadioButton_Mouse.Checked = true;
					this.Button_x_Click(null, null);
				}
				else
				{
					checked
					{
						// Selected-point mode shifts the first selected row's x, writes it back to
						// the list and redraws through the updated point.
						int x = Convert.ToInt32(Conversions.ToInteger(this.ListView_data.SelectedItems[0].SubItems[1].Text) + this.NumericUpDown_x_Int.Value);
						int y = Conversions.ToInteger(this.ListView_data.SelectedItems[0].SubItems[2].Text);
						if (this.DrawLine(ref x, ref y))
						{
							this.ListView_data.SelectedItems[0].SubItems[1].Text = x.ToString();
							this.DrawLine(ref x, ref y); // the curve again, through the stored point
						}
						this.ListView_data.Focus();
					}
				}
			}
		}

		/// <summary>
		/// Rejects a position outside 0..Width or 0..Height, both ends inclusive, by showing a
		/// message and returning false. Otherwise it draws a crosshair at the position and returns
		/// true. x and y are passed by reference but only read here.
		/// </summary>
		private bool DrawLine(ref int x, ref int y)
		{
			checked
			{
				bool result;
				if (x > this.PictureBox_obj.Width)
				{
					MessageBox.Show("x坐标值大于图片的宽度了");
					result = false;
				}
				else
				{
					if (x < 0)
					{
						MessageBox.Show("x坐标值小于0了");
						result = false;
					}
					else
					{
						if (y > this.PictureBox_obj.Height)
						{
							MessageBox.Show("y坐标值大于图片的高度了");
							result = false;
						}
						else
						{
							if (y < 0)
							{
								MessageBox.Show("y坐标值小于0了");
								result = false;
							}
							else
							{
								// Redrawing the curve first makes a point that was just edited in
								// the list show up in CurveBitmap before the crosshair copy is
								// taken; with drawing off, the older curve stays.
								if (this.CheckBox_Draw.Enabled && this.CheckBox_Draw.Checked)
								{
									this.绘制曲线ToolStripMenuItem_Click(null, null);
								}
								this.ShownBitmap = new Bitmap(this.CurveBitmap);
								Graphics graphics = Graphics.FromImage(this.ShownBitmap);
								graphics.DrawLine(Pens.Red, 0, y, this.PictureBox_obj.Width, y);
								graphics.DrawLine(Pens.Red, x, 0, x, this.PictureBox_obj.Height);
								this.PictureBox_obj.Image = this.ShownBitmap;
								result = true;
							}
						}
					}
				}
				return result;
			}
		}

		private void Button_y_Click(object sender, EventArgs e)
		{
			// Mirrors Button_x_Click on the y axis, using the NumericUpDown_y_int step and
			// sub-item 2.
			if (this.RadioButton_Mouse.Checked)
			{
				checked
				{
					int x = Convert.ToInt32(this.NumericUpDown_x3.Value);
					int y = Convert.ToInt32(this.NumericUpDown_y3.Value + this.NumericUpDown_y_int.Value);
					if (this.DrawLine(ref x, ref y))
					{
						this.NumericUpDown_y3.Value = y;
					}
				}
			}
			else
			{
				if (this.ListView_data.SelectedItems.Count == 0)
				{
					this.RadioButton_SelectID.Checked = false;
					this.RadioButton_Mouse.Checked = true;
					this.Button_y_Click(null, null);
				}
				else
				{
					checked
					{
						int x = Conversions.ToInteger(this.ListView_data.SelectedItems[0].SubItems[1].Text);
						int y = Convert.ToInt32(Conversions.ToInteger(this.ListView_data.SelectedItems[0].SubItems[2].Text) + this.NumericUpDown_y_int.Value);
						if (this.DrawLine(ref x, ref y))
						{
							this.ListView_data.SelectedItems[0].SubItems[2].Text = y.ToString();
							this.DrawLine(ref x, ref y); // the curve again, through the stored point
						}
						this.ListView_data.Focus();
					}
				}
			}
		}

		private void 像素值ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.ExportData(0);
		}

		/// <summary>
		/// Type_ 0 writes raw pixel coordinates, Type_ 1 flips y against ShownBitmap.Height, and
		/// any other value maps pixels to real values through the two reference points. A file name
		/// ending in .xls goes through FormNumber's Excel writer; any other name gets a plain text
		/// file.
		/// </summary>
		private void ExportData(int Type_)
		{
			string xValues = "";
			string yValues = "";
			double x = 0.0;
			double y = 0.0;
			double scaleX = 0.0;
			double offsetX = 0.0;
			double scaleY = 0.0;
			double offsetY = 0.0;
			using SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.Filter = "*.txt|*.txt|*.xls|*.xls";
			// The default name is built from the current date and time parts without zero padding,
			// so 5 past 9 appears as "9_5".
			saveFileDialog.FileName = "ExportData_" + DateAndTime.Now.Year.ToString() + "_" + DateAndTime.Now.Month.ToString() + "_" + DateAndTime.Now.Day.ToString() + "_" + DateAndTime.Now.Hour.ToString() + "_" + DateAndTime.Now.Minute.ToString() + "_" + DateAndTime.Now.Second.ToString();
			checked
			{
				if (saveFileDialog.ShowDialog() == DialogResult.OK)
				{
					if (Type_ == 3)
					{
						// The pixel gaps between reference points 1 and 2 are stored in scaleX and
						// scaleY as denominators; equal pixel coordinates would give a zero gap
						// and a division by zero below.
						scaleX = Convert.ToDouble(this.NumericUpDown_x2.Value - this.NumericUpDown_x1.Value);
						scaleY = Convert.ToDouble(this.NumericUpDown_y2.Value - this.NumericUpDown_y1.Value);
						if (scaleX == 0.0 || scaleY == 0.0)
						{
							MessageBox.Show("参照点1、2的x或者y像素坐标值不能一致.");
							return;
						}
						try
						{
							// These variables temporarily hold the typed real values: x and y for
							// point 1, offsetX and offsetY for point 2.
							x = Conversions.ToDouble(this.TextBox_x1.Text);
							y = Conversions.ToDouble(this.TextBox_y1.Text);
							offsetX = Conversions.ToDouble(this.TextBox_x2.Text);
							offsetY = Conversions.ToDouble(this.TextBox_y2.Text);
						}
						catch (Exception ex)
						{
							ProjectData.SetProjectError(ex);
							MessageBox.Show("参照点1、2的x或者y的实值存在错误.");
							ProjectData.ClearProjectError();
							return;
						}
						// The scale is the real gap over the pixel gap, and the offset makes pixel
						// 1 land on real value 1. For example, pixel x 100 means 0 and pixel x 300
						// means 10, so scaleX = 10 / 200 = 0.05 and offsetX = 0 - 100 * 0.05 = -5.
						// Pixel 200 then maps to 0.05 * 200 - 5 = 5.
						scaleX = (offsetX - x) / scaleX;
						offsetX = x - Convert.ToDouble(this.NumericUpDown_x1.Value) * scaleX;
						scaleY = (offsetY - y) / scaleY;
						offsetY = y - Convert.ToDouble(this.NumericUpDown_y1.Value) * scaleY;
					}
					if (saveFileDialog.FileName.ToLower().EndsWith(".xls"))
					{
						// K1 has one row per list item, with x in column 0 and y in column 1.
						Matrix matrix = new Matrix();
						int lastIndex = this.ListView_data.Items.Count - 1;
						matrix.m = lastIndex + 1;
						matrix.K1 = new double[lastIndex + 1, 2];
						int row = 0;
						if (Type_ == 0)
						{
							foreach (object obj in this.ListView_data.Items)
							{
								ListViewItem listViewItem = (ListViewItem)obj;
								matrix.K1[row, 0] = Conversions.ToDouble(listViewItem.SubItems[1].Text);
								matrix.K1[row, 1] = Conversions.ToDouble(listViewItem.SubItems[2].Text);
								row++;
							}
						}
						else
						{
							if (Type_ == 1)
							{
								foreach (object obj2 in this.ListView_data.Items)
								{
									ListViewItem listViewItem2 = (ListViewItem)obj2;
									matrix.K1[row, 0] = Conversions.ToDouble(listViewItem2.SubItems[1].Text);
									// Subtracting from the bitmap height makes y grow upward; with
									// a height of 400, pixel y 100 becomes 300.
									matrix.K1[row, 1] = this.ShownBitmap.Height - Conversions.ToInteger(listViewItem2.SubItems[2].Text);
									row++;
								}
							}
							else
							{
								foreach (object obj3 in this.ListView_data.Items)
								{
									ListViewItem listViewItem3 = (ListViewItem)obj3;
									x = Conversions.ToDouble(listViewItem3.SubItems[1].Text);
									y = Conversions.ToDouble(listViewItem3.SubItems[2].Text);
									x = scaleX * x + offsetX;
									y = scaleY * y + offsetY;
									matrix.K1[row, 0] = x;
									matrix.K1[row, 1] = y;
									row++;
								}
							}
						}
						matrix.Name = "x,y";
						// The matrix is appended to FormNumber.Math1 while the existing elements
						// are kept, so its index can be passed to SaveAsExcelFile as the single
						// sheet to write. The array is then cut back by one, which drops the
						// temporary matrix again.
						lastIndex = MyProject.Forms.FormNumber.Math1.Length;
						MyProject.Forms.FormNumber.Math1 = (Matrix[])Utils.CopyArray(MyProject.Forms.FormNumber.Math1, new Matrix[lastIndex + 1]);
						MyProject.Forms.FormNumber.Math1[lastIndex] = matrix;
						int[] sheets = new int[1];
						int[] none = null;
						sheets[0] = lastIndex;
						MyProject.Forms.FormNumber.SaveAsExcelFile(saveFileDialog.FileName, ref sheets, ref none, ref none);
						MyProject.Forms.FormNumber.Math1 = (Matrix[])Utils.CopyArray(MyProject.Forms.FormNumber.Math1, new Matrix[lastIndex - 1 + 1]);
					}
					else
					{
						if (Type_ == 0)
						{
							// Each value is followed by a comma; the trailing comma is cut off
							// after the loops.
							foreach (object obj4 in this.ListView_data.Items)
							{
								ListViewItem listViewItem4 = (ListViewItem)obj4;
								xValues = xValues + listViewItem4.SubItems[1].Text + ",";
								yValues = yValues + listViewItem4.SubItems[2].Text + ",";
							}
						}
						else
						{
							if (Type_ == 1)
							{
								foreach (object obj5 in this.ListView_data.Items)
								{
									ListViewItem listViewItem5 = (ListViewItem)obj5;
									xValues += listViewItem5.SubItems[1].Text + ",";
									yValues = yValues + (this.ShownBitmap.Height - Conversions.ToInteger(listViewItem5.SubItems[2].Text)).ToString() + ",";
								}
							}
							else
							{
								foreach (object obj6 in this.ListView_data.Items)
								{
									ListViewItem listViewItem6 = (ListViewItem)obj6;
									x = Conversions.ToDouble(listViewItem6.SubItems[1].Text);
									y = Conversions.ToDouble(listViewItem6.SubItems[2].Text);
									x = scaleX * x + offsetX;
									y = scaleY * y + offsetY;
									xValues = xValues + x.ToString() + ",";
									yValues = yValues + y.ToString() + ",";
								}
							}
						}
						xValues = Strings.Mid(xValues, 1, xValues.Length - 1);
						yValues = Strings.Mid(yValues, 1, yValues.Length - 1);
						xValues = "x = [ " + xValues + " ];";
						yValues = "y = [ " + yValues + " ];";
						// The file has two lines in the form "x = [ a,b ];" and "y = [ c,d ];",
						// and any existing file is overwritten because append is false.
						xValues = xValues + "\r\n" + yValues;
						global::plugin.My.MyProject.Computer.FileSystem.WriteAllText(saveFileDialog.FileName, xValues, false);
					}
				}
			}
		}

		private void 参照值ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.ExportData(3);
		}

		private void 取值区域ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The menu text again acts as the state. Turning region mode off returns MouseShow to
			// 0. Turning it on clears both corners to -1, sets MouseShow to 2, enables the corner
			// items and sets 启用's text to the value its own off branch uses. ToolStripMenuItem16
			// is disabled either way, because no complete region exists yet.
			checked
			{
				if (Operators.CompareString(this.取值区域ToolStripMenuItem.Text, "关闭取值区域", false) == 0)
				{
					this.MouseShow = 0U;
					this.取值区域ToolStripMenuItem.Text = "开启取值区域";
					this.ToolStripMenuItem16.Enabled = false;
					this.起点ToolStripMenuItem.Enabled = false;
					this.终点ToolStripMenuItem.Enabled = false;
				}
				else
				{
					this.Start_x = -1;
					this.End_x = -1;
					this.ToolStripMenuItem16.Enabled = false;
					this.MouseShow = 2U;
					this.取值区域ToolStripMenuItem.Text = "关闭取值区域";
					this.起点ToolStripMenuItem.Enabled = true;
					this.终点ToolStripMenuItem.Enabled = true;
					this.启用ToolStripMenuItem.Text = "开启";
				}
				this.Search_X = -1;
			}
		}

		private void 起点ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The start corner is taken from the spinners, which hold the last cursor position.
			// The item is then disabled until 重置, and ToolStripMenuItem16 is enabled only once
			// both corners are set.
			this.Start_x = Convert.ToInt32(this.NumericUpDown_x3.Value);
			this.Start_y = Convert.ToInt32(this.NumericUpDown_y3.Value);
			this.起点ToolStripMenuItem.Enabled = false;
			if (this.End_x != -1)
			{
				this.ToolStripMenuItem16.Enabled = true;
			}
		}

		private void 终点ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Mirrors the start-corner handler for the end corner.
			this.End_x = Convert.ToInt32(this.NumericUpDown_x3.Value);
			this.End_y = Convert.ToInt32(this.NumericUpDown_y3.Value);
			this.终点ToolStripMenuItem.Enabled = false;
			if (this.Start_x != -1)
			{
				this.ToolStripMenuItem16.Enabled = true;
			}
		}

		private void 重置ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Clears both corners to -1 so MouseMove goes back to the plain crosshair until a
			// corner is picked again.
			this.Start_x = -1;
			this.End_x = -1;
			this.ToolStripMenuItem16.Enabled = false;
			this.起点ToolStripMenuItem.Enabled = true;
			this.终点ToolStripMenuItem.Enabled = true;
		}

		private void 颜色拾取ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Picking the item again leaves colour mode and returns MouseShow to 0.
			if (this.MouseShow == 3U)
			{
				this.MouseShow = 0U;
			}
			else
			{
				// Leaving region mode through its own handler also resets its menu text and corner
				// items.
				if (this.MouseShow == 2U)
				{
					this.取值区域ToolStripMenuItem_Click(null, null);
				}
				this.MouseShow = 3U;
				// A fresh copy of CurveBitmap removes the red overlay lines, so GetPixel samples
				// the curve image and not the crosshair.
				this.ShownBitmap = new Bitmap(this.CurveBitmap);
				this.PictureBox_obj.Image = this.ShownBitmap;
			}
		}
	}
}
