/*
 * Dialog that checks whether a proposed share purchase stays within the allowed capital risk. The
 * caller passes the configuration through setMasterConfig and can pass price data through
 * setPriceData. Otherwise, Evaluate loads daily prices for the typed symbol through
 * DataUpdateCentre. It then compares the loss if the stop is hit with a percentage of capital and
 * suggests a smaller volume or a higher stop. Typing a purchase price or volume keeps the total
 * price field filled in.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GALVEFEN
{
	/// <summary>
	/// Summary description for RiskEvaluation.
	/// </summary>
	public class RiskEvaluation : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox totalPrice;
		private System.Windows.Forms.TextBox volume;
		private System.Windows.Forms.TextBox stopPrice;
		private System.Windows.Forms.TextBox purchasePrice;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button evaluate;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private MasterConfig m_masterConfig;
		private PriceData m_priceData;
		/// <summary>
		/// Capital copied from the configuration in setMasterConfig and used as the base for the
		/// risk limit.
		/// </summary>
		private float m_capital;
		private System.Windows.Forms.TextBox equitySymbol;
		private System.Windows.Forms.Label label5;

		public RiskEvaluation()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
			this.label4 = new System.Windows.Forms.Label();
			this.totalPrice = new System.Windows.Forms.TextBox();
			this.volume = new System.Windows.Forms.TextBox();
			this.stopPrice = new System.Windows.Forms.TextBox();
			this.purchasePrice = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.button2 = new System.Windows.Forms.Button();
			this.evaluate = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.equitySymbol = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 112);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(88, 16);
			this.label4.TabIndex = 21;
			this.label4.Text = "Total Price";
			// 
			// totalPrice
			// 
			this.totalPrice.Location = new System.Drawing.Point(104, 112);
			this.totalPrice.Name = "totalPrice";
			this.totalPrice.Size = new System.Drawing.Size(104, 20);
			this.totalPrice.TabIndex = 15;
			this.totalPrice.Text = "";
			// 
			// volume
			// 
			this.volume.Location = new System.Drawing.Point(104, 88);
			this.volume.Name = "volume";
			this.volume.Size = new System.Drawing.Size(104, 20);
			this.volume.TabIndex = 14;
			this.volume.Text = "";
			this.volume.TextChanged += new System.EventHandler(this.volume_TextChanged);
			// 
			// stopPrice
			// 
			this.stopPrice.Location = new System.Drawing.Point(104, 64);
			this.stopPrice.Name = "stopPrice";
			this.stopPrice.Size = new System.Drawing.Size(104, 20);
			this.stopPrice.TabIndex = 13;
			this.stopPrice.Text = "";
			// 
			// purchasePrice
			// 
			this.purchasePrice.Location = new System.Drawing.Point(104, 40);
			this.purchasePrice.Name = "purchasePrice";
			this.purchasePrice.Size = new System.Drawing.Size(104, 20);
			this.purchasePrice.TabIndex = 1;
			this.purchasePrice.Text = "";
			this.purchasePrice.TextChanged += new System.EventHandler(this.purchasePrice_TextChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 88);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(88, 16);
			this.label3.TabIndex = 19;
			this.label3.Text = "Volume";
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(136, 168);
			this.button2.Name = "button2";
			this.button2.TabIndex = 17;
			this.button2.Text = "Cancel";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// evaluate
			// 
			this.evaluate.Location = new System.Drawing.Point(136, 136);
			this.evaluate.Name = "evaluate";
			this.evaluate.TabIndex = 16;
			this.evaluate.Text = "Evaluate";
			this.evaluate.Click += new System.EventHandler(this.evaluate_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 64);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(88, 16);
			this.label2.TabIndex = 15;
			this.label2.Text = "Stop Price";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 40);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 16);
			this.label1.TabIndex = 14;
			this.label1.Text = "Purchase Price";
			// 
			// equitySymbol
			// 
			this.equitySymbol.Location = new System.Drawing.Point(104, 16);
			this.equitySymbol.Name = "equitySymbol";
			this.equitySymbol.Size = new System.Drawing.Size(104, 20);
			this.equitySymbol.TabIndex = 0;
			this.equitySymbol.Text = "";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 16);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(88, 16);
			this.label5.TabIndex = 23;
			this.label5.Text = "Equity Symbol";
			// 
			// RiskEvaluation
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(224, 200);
			this.Controls.Add(this.equitySymbol);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.totalPrice);
			this.Controls.Add(this.volume);
			this.Controls.Add(this.stopPrice);
			this.Controls.Add(this.purchasePrice);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.evaluate);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "RiskEvaluation";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Risk Evaluation";
			this.Load += new System.EventHandler(this.RiskEvaluation_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Must be called before Evaluate is clicked, since both the risk rate and the
		/// configuration passed to DataUpdateCentre come from here.
		/// </summary>
		public void setMasterConfig(MasterConfig masterConfig)
		{
			m_masterConfig = masterConfig;
			m_capital = m_masterConfig.currentCapital;
		}

		public void setPriceData(PriceData priceData)
		{
			m_priceData = priceData;
			equitySymbol.Text = m_priceData.equity;
		}

		private void evaluate_Click(object sender, System.EventArgs e)
		{
		
			//
			// %Risk = Purchase - Stop * Volume
			// if (%Risk > maxRisk)
			// reduce volume 
			
			try
			{
				//
				// Replace any in the form '$25' with correct format '25'
				//
				purchasePrice.Text = purchasePrice.Text.Replace("$","");
				// Strips "$" so that values such as "$25" parse.
				stopPrice.Text = stopPrice.Text.Replace("$","");
				totalPrice.Text = totalPrice.Text.Replace("$","");

				//
				// if there is price data, but not for this equity, or it is null
				//
				if (m_priceData != null && m_priceData.equity != equitySymbol.Text) m_priceData = null;
				if (m_priceData == null)
				{
					if (equitySymbol.Text != "")
					{
						m_priceData = new PriceData();
						DataUpdateCentre dataUpdateCentre = DataUpdateCentre.getDataUpdateCentre();
						// The update centre is given a new empty Portfolio just to load this
						// equity's prices.
						dataUpdateCentre.setConfiguration(m_masterConfig,new Portfolio());
						dataUpdateCentre.loadEquityPriceData(equitySymbol.Text,ref m_priceData,"Daily");
					}
					else 
					{
						MessageBox.Show("Please enter the symbol for the stock you wish to evaluate");
						return;
					}
				}
				if (m_priceData.numPrices == 0)
				{
					MessageBox.Show("No price data could be loaded for "+equitySymbol.Text+" can not evaluate risk");
					return;
				}
				// Worked case: price 10, stop 9, volume 1000 gives a risk of 1 per share and 1000
				// in total; with a limit of 400 the suggestion is volume 400/1 = 400, or stop 10 -
				// 400/1000 = 9.6.
				float individualTradeRisk = Convert.ToSingle(purchasePrice.Text) - Convert.ToSingle(stopPrice.Text);
				float totalTradeRisk = individualTradeRisk * Convert.ToInt32(volume.Text);
				float maxTradeRisk = m_masterConfig.capitalRiskRate/100*m_capital;
				if (totalTradeRisk > maxTradeRisk)
				{
					float newStop = Convert.ToSingle(purchasePrice.Text) - maxTradeRisk / Convert.ToInt32(volume.Text);
					int newVolume = (int)(maxTradeRisk / individualTradeRisk);

					MessageBox.Show("Based on your current capital of "+m_masterConfig.currentCapital
						+" and your capital risk set at "+m_masterConfig.capitalRiskRate
						+"%, your purchase will exceed your risk profile; Volume = "+newVolume+" or stop = "+newStop+" will correct this.");
				}
				else 
				{
					MessageBox.Show(
						"Purchase is within specified risk parameters");
				}

			}
			catch (Exception)
			{
				// Any parse or load failure above ends up here, including empty or non-numeric
				// fields.
				MessageBox.Show("An error occured while processing risk evaluation request.\r\nPlease check all values you have entered are valid.");
			}
		}

		private void purchasePrice_TextChanged(object sender, System.EventArgs e)
		{
			// Shares the volume handler so the total is recomputed when either input changes.
			volume_TextChanged(sender,e);
		}

		private void volume_TextChanged(object sender, System.EventArgs e)
		{
			// Skips the update until both fields have text, so partial entry doesn't raise the
			// error box.
			if (purchasePrice.Text != "" && volume.Text != "")
			{
				try
				{
					float pp = Convert.ToSingle(purchasePrice.Text);
					int vol = Convert.ToInt32(volume.Text);
				}
				catch
				{
					MessageBox.Show("The data you have entered is not valid, please rectify");
					return;
				}
				float pp2 = Convert.ToSingle(purchasePrice.Text);
				int vol2 = Convert.ToInt32(volume.Text);
				// For example, 10.5 × 200 writes "2100".
				totalPrice.Text = Convert.ToString(pp2*vol2);
			}
		}

		/// <summary>
		/// Returns true only when all four fields parse; volume must also be non-negative because
		/// it is parsed as unsigned.
		/// </summary>
		private bool validateForm()
		{
			try
			{
				Convert.ToSingle(purchasePrice.Text);
				Convert.ToUInt32(volume.Text);
				Convert.ToSingle(totalPrice.Text);
				Convert.ToSingle(stopPrice.Text);
			}
			catch 
			{
				return false;
			}
			return true;
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			// Cancel disposes the dialog directly, which also closes it.
			this.Dispose();
		}

		private void RiskEvaluation_Load(object sender, System.EventArgs e)
		{		
		}
	}
}
