/*
 * Draws a pie chart with a legend and returns it as an encoded image in memory. getPieChart asks
 * the chart data for a pieDrawData layout, which holds the image size, column widths, one
 * rectangle per slice and the font height. It then draws a shadowed legend box, stacked hatched
 * layers that give the pie its depth, and the solid slices with one legend row each. The finished
 * bitmap is saved into a MemoryStream in the format chosen by index from the GIF, JPEG and BMP
 * options set in the constructor.
 */
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

namespace PelveVan
{
    //-----------------------------------------------------------------------
    public class pieChart
    {
        /// <summary>
        /// The chart data's imageFormat indexes this array: 0 is GIF, 1 is JPEG, 2 is BMP, and any
        /// other value throws IndexOutOfRangeException at the Save call.
        /// </summary>
        ImageFormat[] imgFormat = new ImageFormat[3];
        public pieChart()
        {
            imgFormat[0] = ImageFormat.Gif;
            imgFormat[1] = ImageFormat.Jpeg;
            imgFormat[2] = ImageFormat.Bmp;
        }

        //------------------------------------------------------------
        public System.IO.Stream getPieChart(ref pieChartData mychartdata)
        {

            // The encoded image is written here, and the caller receives and owns the stream.
            System.IO.Stream s = new System.IO.MemoryStream();

            // 1) Result output in stream
            Brush StringBrush = new SolidBrush(Color.Black);
            // The same light grey is used for the legend's drop shadow and for its border.
            Brush shadowBrush = new SolidBrush(Color.FromArgb(204, 204, 204));
            Pen BorderPen = new Pen(Color.FromArgb(204, 204, 204), 1);

            ushort pieDia = mychartdata.pieDia;
            Font Legfont = mychartdata.chartFont;

            // Every position below comes from this layout or from the chart data's margins.
            pieDrawData drawData = mychartdata.getDrawData();

            ushort imgHt = drawData.imageHeight;
            ushort imgWt = drawData.imageWidth;
            ushort pieWidth = drawData.piewidth;
            ushort valWidth = drawData.valWidth;
            ushort legendWidth = drawData.legendWidth;
            ushort PercentWidth = drawData.PercentWidth;


            // A new bitmap does not start white, so it is cleared to give a white background.
            Bitmap pieBit = new Bitmap(imgWt, imgHt, PixelFormat.Format24bppRgb);
            Graphics pieGraph;
            pieGraph = Graphics.FromImage(pieBit);
            pieGraph.Clear(System.Drawing.Color.White);

            // 2) Get the Legend detail out side the the Border
            Rectangle legendRect = new Rectangle(0, 0, 0, 0);
            // The legend starts to the right of the pie area, half a font height away: leftMargin
            // 10, pieWidth 200 and fontHeight 20 give X = 220.
            legendRect.X = (int)(mychartdata.leftMargin + pieWidth + drawData.fontHeight * 0.5);
            legendRect.Y = mychartdata.topMargin;
            legendRect.Width = (int)((drawData.fontHeight * 2.2) + valWidth + legendWidth + PercentWidth + 10.0);
            // One row per element plus 7 pixels of padding, so 5 elements at fontHeight 20 give
            // 107.
            legendRect.Height = (mychartdata.elements) * drawData.fontHeight + 7;
            // Draw the legend border
            pieGraph.FillRectangle(shadowBrush, new Rectangle(legendRect.X + 5, legendRect.Y + 5, legendRect.Width, legendRect.Height));
            pieGraph.FillRectangle(Brushes.White, legendRect);
            pieGraph.DrawRectangle(BorderPen, legendRect);

            // 3) Pie Drawing 
            Rectangle rect;
            // Hatched layers are drawn from the deepest offset up to 0 so each higher layer
            // overlaps the one below. pieDia 200 with pie3dRatio 10 gives
            // offsets 20 down to 0.
            for (int i = (int)(pieDia * mychartdata.pie3dRatio * 0.01f); i >= 0; i--)
            {
                for (int k = 0; k <= (mychartdata.elements) - 1; k++)
                {
                    // Each layer moves the slice rectangle down by i pixels, which stacks the
                    // layers into a solid side.
                    rect = new Rectangle(drawData.pieRect[k].X, drawData.pieRect[k].Y + i, drawData.pieRect[k].Width, drawData.pieRect[k].Height);
                    // The two-argument HatchBrush uses a black background, so the 50 percent
                    // pattern makes the sides darker than the top.
                    using (Brush hatchBrush = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.Percent50, mychartdata.colorVal[k]))
                        pieGraph.FillPie(hatchBrush, rect, mychartdata.startAngle[k], mychartdata.span[k]);
                }
            }

            // 4) Get the Legend detail out side the the Border
            for (int k = 0; k <= (mychartdata.elements) - 1; k++)
            {
                // The solid top face uses the unshifted rectangle and is drawn after every hatched
                // layer, so it covers them.
                SolidBrush elementBrush = new SolidBrush(mychartdata.colorVal[k]);
                pieGraph.FillPie(elementBrush, drawData.pieRect[k], mychartdata.startAngle[k], mychartdata.span[k]);
                // The percent, value and legend text of row k share the y position k * fontHeight
                // + 4 + topMargin and differ only in x.
                pieGraph.DrawString("(" + mychartdata.percentVal[k] + "%)", Legfont, Brushes.Blue, (int)((pieWidth + drawData.fontHeight * 2.0) + mychartdata.leftMargin + valWidth + legendWidth), k * (drawData.fontHeight) +4 + mychartdata.topMargin);
                pieGraph.DrawString("$"+mychartdata.Vals[k].ToString() , Legfont, StringBrush, (int)((pieWidth + drawData.fontHeight * 1.5) + mychartdata.leftMargin), k * (drawData.fontHeight) + 4 + mychartdata.topMargin);
                pieGraph.DrawString(mychartdata.Legends[k], Legfont, StringBrush, (int)((pieWidth + drawData.fontHeight * 1.75) + valWidth + mychartdata.leftMargin), k * (drawData.fontHeight) + 4 + mychartdata.topMargin);
                // The colour swatch is a square 0.7 font heights wide, pushed down by fontHeight /
                // 5 using integer division.
                pieGraph.FillRectangle(elementBrush, new Rectangle(
                (int)(pieWidth + drawData.fontHeight * 0.75 + mychartdata.leftMargin), k * (drawData.fontHeight) + (drawData.fontHeight) / 5 + 4 + mychartdata.topMargin,
                (int)(drawData.fontHeight * 0.7), (int)(drawData.fontHeight * 0.7)));
                pieGraph.DrawRectangle(Pens.Black, new Rectangle((int)(pieWidth + drawData.fontHeight * 0.75 + mychartdata.leftMargin), k * (drawData.fontHeight) + (drawData.fontHeight) / 5 + 4 + mychartdata.topMargin,
                (int)(drawData.fontHeight * 0.7), (int)(drawData.fontHeight * 0.7)));
                elementBrush.Dispose();
            }
            pieBit.Save(s, imgFormat[mychartdata.imageFormat]);
            // The picture is in the stream; the drawing objects are released.
            foreach (System.IDisposable gdiObject in new System.IDisposable[] { pieGraph, pieBit, StringBrush, shadowBrush, BorderPen })
                gdiObject.Dispose();

            return (s);
        }


    }
    //-----------------------------------------------------------------------
    public class pieDrawData
    {
        public ushort imageWidth;
        public ushort imageHeight;

        public ushort legendWidth;
        public ushort valWidth;
        public ushort PercentWidth;

        /// <summary>
        /// Holds one rectangle per element, with the same index as colorVal, startAngle and span in
        /// the chart data.
        /// </summary>
        public Rectangle[] pieRect;
        public ushort piewidth;
        /// <summary>
        /// Used as the legend row height and as the unit for the legend's horizontal offsets.
        /// </summary>
        public ushort fontHeight;
        public Rectangle[] LegandMap;		//for Link while client side Resoultion 

        public pieDrawData()
        {
        }
    }
}//end Namespace
