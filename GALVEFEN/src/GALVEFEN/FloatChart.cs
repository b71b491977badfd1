/*
 * Shows one saved chart, maximized, in its own window backed by a PricePanel. setChartToFloat
 * builds the panel and its indicator panels. It then loads price data through the shared
 * DataUpdateCentre, limited to the chart's filter dates when the config enables filtering, and
 * sizes and draws the panel. The Resize, Layout and Paint events all lead to one handler that fits
 * the panel to the window and redraws it. The m_startup flag and the null check keep that handler
 * idle until the panel has its data.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GALVEFEN
{
	/// <summary>
	/// Summary description for FloatChart.
	/// </summary>
	public class FloatChart : System.Windows.Forms.Form
	{
		private PricePanel pricePanel;
		private bool m_startup;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FloatChart()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Together these styles stop the form from painting its own background, so the redraw
			// on each paint is the only drawing.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.Opaque, true);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			ClientSize = new System.Drawing.Size(292, 266);
			Name = "FloatChart";
			Text = "FloatChart";
			WindowState = System.Windows.Forms.FormWindowState.Maximized;
			Resize += new System.EventHandler(FloatChart_Resize);
			Load += new System.EventHandler(FloatChart_Load);
			Layout += new System.Windows.Forms.LayoutEventHandler(FloatChart_Layout);
			Paint += new System.Windows.Forms.PaintEventHandler(FloatChart_Paint);
		}
		#endregion

		public void setChartToFloat(SavedChart floatChart)
		{			
			// Holds off the resize handler while the panel is attached and shown, because layout
			// events raised in between would draw it before price data is assigned.
			m_startup = true;
			pricePanel = new PricePanel();			
			pricePanel.currentChart = floatChart;
			pricePanel.Parent = this;
			pricePanel.CreateIndicatorPanels();
			DataUpdateCentre dataUpdateCentre = DataUpdateCentre.getDataUpdateCentre();
			PriceData priceData = new PriceData();
			MasterConfig masterConfig = new MasterConfig().load();
			dataUpdateCentre.setConfiguration(masterConfig, null);
			// With filtering on, the chart's own filter range limits the data loaded. Otherwise
			// the overload without dates is used.
			if (masterConfig.enableFilter) 
			{
				dataUpdateCentre.loadEquityPriceData(pricePanel.currentChart.equity, ref priceData, pricePanel.currentChart.period, pricePanel.currentChart.filterFromDate, pricePanel.currentChart.filterToDate);
			}
			else
			{
				dataUpdateCentre.loadEquityPriceData(pricePanel.currentChart.equity, ref priceData, pricePanel.currentChart.period);			
			}
			pricePanel.m_priceData = priceData;
			pricePanel.Show();
			m_startup = false;
			// Once startup is cleared, this explicit call does the first sizing and drawing.
			FloatChart_Resize(this, new System.EventArgs());
		}
		private void FloatChart_Resize(object sender, System.EventArgs e)
		{
			if ((pricePanel != null) && (!m_startup))
			{
				// The panel spans the window's full outer width. Its height is the window height
				// minus its Top and 10 pixels: with Top 0 and Height 600 it gets 590.
				pricePanel.resizePricePanel(0, 0, Width, Height - pricePanel.Top - 10, 10);
				pricePanel.drawChart();
			}
		}
		private void FloatChart_Layout(object sender, System.Windows.Forms.LayoutEventArgs e)
		{
			FloatChart_Resize(sender, e);
		}

		/// <summary>
		/// Every paint resizes and fully redraws the chart.
		/// </summary>
		private void FloatChart_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			FloatChart_Resize(sender, e);
		}

		private void FloatChart_Load(object sender, System.EventArgs e)
		{
		
		}
	}
}
