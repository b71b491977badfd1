using System;
using System.Drawing;

namespace PelveVan
{
	/// <summary>
	/// Values, legends and layout of one 3D pie chart, drawn by pieChart.getPieChart. Segment k
	/// is filled with colorVal[k], which getIndex maps back to k.
	/// </summary>
	public class pieChartData
	{
		public float[] Vals;
		public string[] Legends;
		/// <summary>Segments drawn moved out of the pie.</summary>
		public bool[] Explode;
		public int elements;
		/// <summary>Share of each value in the total, in percent, to one decimal.</summary>
		public float[] percentVal;
		/// <summary>Start and sweep of each segment in degrees, clockwise from the top.</summary>
		public float[] startAngle;
		public float[] span;
		public Color[] colorVal;
		public Font chartFont = new Font(FontFamily.GenericSansSerif, 8.25f);
		/// <summary>Width of the pie in pixels.</summary>
		public ushort pieDia = 200;
		/// <summary>Height of the pie as a percentage of its width.</summary>
		public ushort pieRatio = 60;
		/// <summary>Depth of the pie as a percentage of its width.</summary>
		public float pie3dRatio = 10;
		public int leftMargin = 10;
		public int topMargin = 10;
		/// <summary>0 GIF, 1 JPEG, 2 BMP; BMP keeps the exact colours that getIndex looks for.</summary>
		public int imageFormat = 2;

		public pieChartData(float[] values, string[] legends, bool[] explode)
		{
			Vals = values;
			Legends = legends;
			Explode = explode;
			elements = values.Length;
			percentVal = new float[elements];
			startAngle = new float[elements];
			span = new float[elements];
			colorVal = new Color[elements];
			Color[] palette = new colordata().colorval;
			float total = 0;
			for(int k = 0; k < elements; k++)
				total += values[k];
			float angle = -90;
			for(int k = 0; k < elements; k++)
			{
				// An all-zero chart has no segments to draw.
				float share = total == 0 ? 0 : values[k] / total;
				percentVal[k] = (float)Math.Round(share * 100, 1);
				startAngle[k] = angle;
				span[k] = share * 360;
				angle += span[k];
				colorVal[k] = palette[k % palette.Length];
			}
		}

		/// <summary>Sizes of the image, the legend columns and each segment's rectangle.</summary>
		public pieDrawData getDrawData()
		{
			pieDrawData drawData = new pieDrawData();
			drawData.fontHeight = (ushort)chartFont.Height;
			using(Bitmap bitmap = new Bitmap(1, 1))
			using(Graphics g = Graphics.FromImage(bitmap))
			{
				for(int k = 0; k < elements; k++)
				{
					drawData.valWidth = Math.Max(drawData.valWidth, measure(g, "$" + Vals[k].ToString()));
					drawData.legendWidth = Math.Max(drawData.legendWidth, measure(g, Legends[k]));
					drawData.PercentWidth = Math.Max(drawData.PercentWidth, measure(g, "(" + percentVal[k] + "%)"));
				}
			}
			// An exploded segment moves out by a tenth of the pie's width along its middle.
			int offset = pieDia / 10;
			int pieHeight = pieDia * pieRatio / 100;
			int depth = (int)(pieDia * pie3dRatio * 0.01f);
			drawData.piewidth = (ushort)(pieDia + 2 * offset);
			drawData.pieRect = new Rectangle[elements];
			for(int k = 0; k < elements; k++)
			{
				drawData.pieRect[k] = new Rectangle(leftMargin + offset, topMargin + offset, pieDia, pieHeight);
				if(Explode[k])
				{
					double middle = (startAngle[k] + span[k] / 2) * Math.PI / 180;
					drawData.pieRect[k].Offset((int)(Math.Cos(middle) * offset), (int)(Math.Sin(middle) * offset * pieRatio / 100));
				}
			}
			// Legend box and its 5 pixel shadow as pieChart places them, then the margin again.
			int legendWidth = (int)(drawData.fontHeight * 2.7) + drawData.valWidth + drawData.legendWidth + drawData.PercentWidth + 15;
			int legendHeight = elements * drawData.fontHeight + 12;
			drawData.imageWidth = (ushort)(2 * leftMargin + drawData.piewidth + legendWidth);
			drawData.imageHeight = (ushort)(2 * topMargin + Math.Max(2 * offset + pieHeight + depth, legendHeight));
			return drawData;
		}

		/// <summary>The segment drawn in pixelColor, or -1 when no segment has that colour.</summary>
		public int getIndex(Color pixelColor)
		{
			for(int k = 0; k < elements; k++)
			{
				if(colorVal[k].R == pixelColor.R && colorVal[k].G == pixelColor.G && colorVal[k].B == pixelColor.B)
					return k;
			}
			return -1;
		}

		private ushort measure(Graphics g, string text)
		{
			return (ushort)Math.Ceiling(g.MeasureString(text, chartFont).Width);
		}
	}
}
