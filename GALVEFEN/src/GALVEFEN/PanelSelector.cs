using System;
using System.Drawing;
using System.Windows.Forms;

namespace GALVEFEN
{
	/// <summary>
	/// Asks where an indicator goes, the price panel or one of the indicator panels, and lets the
	/// user change its parameter values. After ShowDialog, m_panelIndex holds the choice (0 the
	/// price panel, 1..numPanels an indicator panel, -1 when cancelled) and m_chartParameterSet
	/// the parameters to use.
	/// </summary>
	public class PanelSelector : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox panelCombo;
		private System.Windows.Forms.GroupBox parametersGroup;
		private System.Windows.Forms.Button OK;
		private System.Windows.Forms.Button Cancel;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.TextBox[] m_parameterBoxes;

		public int m_panelIndex;
		public ChartParameterSet m_chartParameterSet;

		/// <summary>
		/// chartParameterSet may be null when the indicator has no parameter set; it is then
		/// given back as null.
		/// </summary>
		public PanelSelector(int numPanels, ChartParameterSet chartParameterSet)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_panelIndex = -1;
			m_chartParameterSet = chartParameterSet;

			panelCombo.Items.Add("Price Panel");
			for (int i = 1; i <= numPanels; i++)
				panelCombo.Items.Add("Indicator Panel " + i);
			// An indicator not drawn over the prices starts on the first indicator panel, if
			// there is one.
			if (chartParameterSet != null && !chartParameterSet.PricePanel && numPanels > 0)
				panelCombo.SelectedIndex = 1;
			else
				panelCombo.SelectedIndex = 0;

			addParameterBoxes();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.panelCombo = new System.Windows.Forms.ComboBox();
			this.parametersGroup = new System.Windows.Forms.GroupBox();
			this.OK = new System.Windows.Forms.Button();
			this.Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 16);
			this.label1.TabIndex = 10;
			this.label1.Text = "Panel";
			// 
			// panelCombo
			// 
			this.panelCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.panelCombo.Location = new System.Drawing.Point(80, 16);
			this.panelCombo.Name = "panelCombo";
			this.panelCombo.Size = new System.Drawing.Size(160, 21);
			this.panelCombo.TabIndex = 0;
			// 
			// parametersGroup
			// 
			this.parametersGroup.Location = new System.Drawing.Point(8, 48);
			this.parametersGroup.Name = "parametersGroup";
			this.parametersGroup.Size = new System.Drawing.Size(232, 40);
			this.parametersGroup.TabIndex = 1;
			this.parametersGroup.TabStop = false;
			this.parametersGroup.Text = "Parameters";
			// 
			// OK
			// 
			this.OK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.OK.Location = new System.Drawing.Point(80, 100);
			this.OK.Name = "OK";
			this.OK.TabIndex = 2;
			this.OK.Text = "OK";
			this.OK.Click += new System.EventHandler(this.OK_Click);
			// 
			// Cancel
			// 
			this.Cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.Cancel.Location = new System.Drawing.Point(165, 100);
			this.Cancel.Name = "Cancel";
			this.Cancel.TabIndex = 3;
			this.Cancel.Text = "Cancel";
			this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
			// 
			// PanelSelector
			// 
			this.AcceptButton = this.OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(248, 132);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.panelCombo);
			this.Controls.Add(this.parametersGroup);
			this.Controls.Add(this.OK);
			this.Controls.Add(this.Cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "PanelSelector";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Select Panel";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// One label and text box per parameter (text boxes "parameter0", "parameter1", ...),
		/// holding the current value or, where there is none yet, the default. The group and the
		/// form grow to fit them.
		/// </summary>
		private void addParameterBoxes()
		{
			int count = (m_chartParameterSet == null) ? 0 : m_chartParameterSet.parameters.Length;
			m_parameterBoxes = new TextBox[count];
			for (int i = 0; i < count; i++)
			{
				Label label = new Label();
				label.Location = new Point(8, 20 + i * 24);
				label.Size = new Size(120, 16);
				label.Text = m_chartParameterSet.parameters[i];
				parametersGroup.Controls.Add(label);

				TextBox box = new TextBox();
				box.Name = "parameter" + i;
				box.Location = new Point(136, 18 + i * 24);
				box.Size = new Size(88, 20);
				box.TabIndex = i;
				if (i < m_chartParameterSet.parameterValues.Length && m_chartParameterSet.parameterValues[i] != null)
					box.Text = m_chartParameterSet.parameterValues[i];
				else if (i < m_chartParameterSet.defaultParameterValues.Length)
					box.Text = m_chartParameterSet.defaultParameterValues[i];
				parametersGroup.Controls.Add(box);
				m_parameterBoxes[i] = box;
			}
			parametersGroup.Visible = count > 0;
			int grow = (count > 0) ? count * 24 : -48;
			parametersGroup.Height += grow;
			this.ClientSize = new Size(this.ClientSize.Width, this.ClientSize.Height + grow);
		}

		/// <summary>
		/// The values are given back in a copy, so the shared set read from ChartParameters.xml
		/// keeps its values for other charts.
		/// </summary>
		private void OK_Click(object sender, System.EventArgs e)
		{
			if (m_chartParameterSet != null)
			{
				ChartParameterSet chosen = new ChartParameterSet();
				chosen.ChartName = m_chartParameterSet.ChartName;
				chosen.PricePanel = m_chartParameterSet.PricePanel;
				chosen.parameters = (string[])m_chartParameterSet.parameters.Clone();
				chosen.parameterTypes = (ParameterTypes_e[])m_chartParameterSet.parameterTypes.Clone();
				chosen.defaultParameterValues = (string[])m_chartParameterSet.defaultParameterValues.Clone();
				chosen.parameterValues = new string[m_parameterBoxes.Length];
				for (int i = 0; i < m_parameterBoxes.Length; i++)
					chosen.parameterValues[i] = m_parameterBoxes[i].Text;
				m_chartParameterSet = chosen;
			}
			m_panelIndex = panelCombo.SelectedIndex;
			// Closed, not disposed: the caller reads the choice and disposes the form.
			this.Close();
		}

		private void Cancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
