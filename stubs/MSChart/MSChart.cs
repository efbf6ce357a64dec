// Stand-in for the MSChart 2.0 ActiveX control (MSCHRT20.OCX) and its interop assemblies
// AxMSChart20Lib / MSChart20Lib, which do not exist outside Windows. It keeps the members
// FmAchiveStat sets and draws ChartData as plain bars with their labels; the other flags are
// only stored. OcxState is not read (null is fine).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MSChart20Lib
{
	public enum VtChLocationType
	{
		VtChLocationTypeBottom = 6
	}

	public enum VtMousePointer
	{
		VtMousePointerArrowHourGlass = 13
	}

	public class Title
	{
		public string Text = "";
	}

	public class Location
	{
		public VtChLocationType LocationType = VtChLocationType.VtChLocationTypeBottom;
		public bool Visible = true;
	}

	public class Legend
	{
		public Location Location = new Location();
		public bool Visible = true;
	}
}

namespace AxMSChart20Lib
{
	public class AxMSChart : Control, ISupportInitialize
	{
		private object chartData;
		public short Column;
		public bool AllowDithering, AllowDynamicRotation, AllowSelections, AllowSeriesSelection, AutoIncrement, DoSetCursor, RandomFill;
		public MSChart20Lib.VtMousePointer MousePointer;
		public AxHost.State OcxState;
		public ContainerControl ContainingControl;
		public object DataSource;
		private MSChart20Lib.Title title = new MSChart20Lib.Title();
		private MSChart20Lib.Legend legend = new MSChart20Lib.Legend();

		public AxMSChart()
		{
			BackColor = Color.White;
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
		}

		public MSChart20Lib.Title Title { get { return title; } }
		public MSChart20Lib.Legend Legend { get { return legend; } }

		/// <summary>A two-dimensional array: row 0 names the series, column 0 labels the rows.</summary>
		public object ChartData
		{
			get { return chartData; }
			set { chartData = value; Invalidate(); }
		}

		public void BeginInit() { }
		public void EndInit() { }

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(BackColor);
			Brush[] brushes = { Brushes.SteelBlue, Brushes.IndianRed, Brushes.SeaGreen, Brushes.Goldenrod };
			StringFormat center = new StringFormat();
			center.Alignment = StringAlignment.Center;
			g.DrawString(title.Text, Font, Brushes.Black, new RectangleF(0, 4, Width, 20), center);
			object[,] data = chartData as object[,];
			if (data == null || data.GetLength(0) < 2 || data.GetLength(1) < 2)
				return;
			int rows = data.GetLength(0) - 1, series = data.GetLength(1) - 1;
			double max = 1;
			for (int r = 1; r <= rows; r++)
				for (int c = 1; c <= series; c++)
					max = Math.Max(max, Convert.ToDouble(data[r, c]));
			bool showLegend = legend.Visible && legend.Location.Visible;
			Rectangle plot = new Rectangle(30, 44, Width - 60, Height - (showLegend ? 110 : 84));
			g.DrawLine(Pens.Black, plot.Left, plot.Bottom, plot.Right, plot.Bottom);
			float slot = (float)plot.Width / rows, bar = slot * 0.6f / series;
			for (int r = 1; r <= rows; r++)
			{
				float x = plot.Left + slot * (r - 1) + slot * 0.2f;
				for (int c = 1; c <= series; c++, x += bar)
				{
					double v = Convert.ToDouble(data[r, c]);
					float h = (float)(v / max * plot.Height);
					g.FillRectangle(brushes[(c - 1) % brushes.Length], x, plot.Bottom - h, bar, h);
					g.DrawString(v.ToString(), Font, Brushes.Black, new RectangleF(x - 10, plot.Bottom - h - 16, bar + 20, 16), center);
				}
				g.DrawString(Convert.ToString(data[r, 0]), Font, Brushes.Black, new RectangleF(plot.Left + slot * (r - 1), plot.Bottom + 4, slot, 16), center);
			}
			if (showLegend)
				for (int c = 1; c <= series; c++)
				{
					int x = plot.Left + (c - 1) * 100;
					g.FillRectangle(brushes[(c - 1) % brushes.Length], x, Height - 40, 12, 12);
					g.DrawString(Convert.ToString(data[0, c]), Font, Brushes.Black, x + 16, Height - 41);
				}
		}
	}
}
