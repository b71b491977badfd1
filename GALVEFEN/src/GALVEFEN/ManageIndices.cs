/*
 * Edits a list of indices and the constituent names of each. Load reads a MasterConfig and an
 * Indices set, then binds the set's Indices table to indiceList by its Name column. Choosing an
 * index loads that Indice by name with m_masterConfig and fills constList from m_constituants.
 * Adding or removing a constituent loads the Indice again, rebuilds and sorts the array, saves it,
 * and refreshes the list by calling the selection handler directly. The Indices set is saved on OK
 * and again when the form closes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Xml.Serialization;

namespace GALVEFEN
{
	public class ManageIndices : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label IndexLabel;

		private MasterConfig m_masterConfig;

		private Indices indices;
		private System.Windows.Forms.ListBox constList;
		private System.Windows.Forms.ListBox indiceList;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button addIndice;
		private System.Windows.Forms.Button removeIndice;
		private System.Windows.Forms.Button removeConst;
		private System.Windows.Forms.Button addConst;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button importButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ManageIndices()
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
				if(components != null)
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
			this.constList = new System.Windows.Forms.ListBox();
			this.IndexLabel = new System.Windows.Forms.Label();
			this.indiceList = new System.Windows.Forms.ListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.addIndice = new System.Windows.Forms.Button();
			this.removeIndice = new System.Windows.Forms.Button();
			this.removeConst = new System.Windows.Forms.Button();
			this.addConst = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.importButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// constList
			// 
			this.constList.Location = new System.Drawing.Point(8, 128);
			this.constList.Name = "constList";
			this.constList.Size = new System.Drawing.Size(192, 134);
			this.constList.TabIndex = 1;
			// 
			// IndexLabel
			// 
			this.IndexLabel.Location = new System.Drawing.Point(8, 8);
			this.IndexLabel.Name = "IndexLabel";
			this.IndexLabel.Size = new System.Drawing.Size(40, 23);
			this.IndexLabel.TabIndex = 2;
			this.IndexLabel.Text = "Index";
			// 
			// indiceList
			// 
			this.indiceList.Location = new System.Drawing.Point(8, 24);
			this.indiceList.Name = "indiceList";
			this.indiceList.Size = new System.Drawing.Size(192, 82);
			this.indiceList.TabIndex = 0;
			this.indiceList.SelectedIndexChanged += new System.EventHandler(this.indiceList_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 112);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 16);
			this.label1.TabIndex = 4;
			this.label1.Text = "Constituants";
			// 
			// addIndice
			// 
			this.addIndice.Location = new System.Drawing.Point(208, 24);
			this.addIndice.Name = "addIndice";
			this.addIndice.TabIndex = 2;
			this.addIndice.Text = "Add";
			this.addIndice.Click += new System.EventHandler(this.addIndice_Click);
			// 
			// removeIndice
			// 
			this.removeIndice.Location = new System.Drawing.Point(208, 56);
			this.removeIndice.Name = "removeIndice";
			this.removeIndice.TabIndex = 3;
			this.removeIndice.Text = "Remove";
			this.removeIndice.Click += new System.EventHandler(this.removeIndice_Click);
			// 
			// removeConst
			// 
			this.removeConst.Location = new System.Drawing.Point(208, 176);
			this.removeConst.Name = "removeConst";
			this.removeConst.TabIndex = 6;
			this.removeConst.Text = "Remove";
			this.removeConst.Click += new System.EventHandler(this.removeConst_Click);
			// 
			// addConst
			// 
			this.addConst.Location = new System.Drawing.Point(208, 144);
			this.addConst.Name = "addConst";
			this.addConst.TabIndex = 5;
			this.addConst.Text = "Add";
			this.addConst.Click += new System.EventHandler(this.addConst_Click);
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(208, 240);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 7;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// importButton
			// 
			this.importButton.Location = new System.Drawing.Point(208, 88);
			this.importButton.Name = "importButton";
			this.importButton.TabIndex = 4;
			this.importButton.Text = "Import";
			this.importButton.Click += new System.EventHandler(this.importButton_Click);
			// 
			// ManageIndices
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(288, 278);
			this.Controls.Add(this.importButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.removeConst);
			this.Controls.Add(this.addConst);
			this.Controls.Add(this.removeIndice);
			this.Controls.Add(this.addIndice);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.indiceList);
			this.Controls.Add(this.IndexLabel);
			this.Controls.Add(this.constList);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "ManageIndices";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ManageIndices";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ManageIndices_Closing);
			this.Load += new System.EventHandler(this.ManageIndices_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void ManageIndices_Load(object sender, System.EventArgs e)
		{
			m_masterConfig = new MasterConfig().load();

			indices = new Indices();
			indices.load();

			// Each list item is then a DataRowView over a table row, and list position equals row
			// position, which removeIndice_Click uses when removing by SelectedIndex.
			indiceList.DataSource = indices.indices.Tables["Indices"];
			indiceList.DisplayMember = "Name";
		}

		private void addIndice_Click(object sender, System.EventArgs e)
		{
			NewIndice newIndice = new NewIndice();
			newIndice.setIndices(indices);
			newIndice.setMasterConfig(m_masterConfig);
			newIndice.ShowDialog();
		}

		private void okButton_Click(object sender, System.EventArgs e)
		{
			indices.save();
			Dispose();
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			Dispose();
		}

		private void indiceList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if( indiceList.SelectedIndex >= 0 )
			{
				DataRowView row = (DataRowView)indiceList.SelectedItem;
				string indiceName = (string)row["Name"];
				
				Indice indice = Indice.load(indiceName, m_masterConfig);
				indice.save(m_masterConfig);
				// Cleared first so that constituents of the previously selected index don't
				// linger.
				constList.Items.Clear();
				for( int i = 0; i < indice.m_constituants.Length; ++i )
				{
					constList.Items.Add(indice.m_constituants[i]);
				}
			}
		}

		private void importButton_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog importDialog = new OpenFileDialog();
			importDialog.ShowDialog();
			NewIndice newIndice = new NewIndice();
			newIndice.setIndices(indices);
			newIndice.setImportFile(importDialog.FileName);
			newIndice.setMasterConfig(m_masterConfig);
			newIndice.ShowDialog();

			// Selects the last row; with no rows this is -1 and clears the selection.
			indiceList.SelectedIndex = indiceList.Items.Count - 1;
		}

		private void removeIndice_Click(object sender, System.EventArgs e)
		{
			if( indiceList.SelectedIndex >= 0 )
				indices.indices.Tables["Indices"].Rows.RemoveAt(indiceList.SelectedIndex);

			constList.Items.Clear();

			// Moves to the last remaining row: removing the middle of three rows leaves two and
			// selects position 1.
			indiceList.SelectedIndex = indiceList.Items.Count - 1;

			// Called directly because the selected index may not change, in which case the event
			// isn't raised and constList would stay empty.
			indiceList_SelectedIndexChanged(sender, e);
		}

		private void addConst_Click(object sender, System.EventArgs e)
		{
			if( indiceList.SelectedIndex >= 0 )
			{
				NewConstituent newCont = new NewConstituent();
				newCont.ShowDialog();
				if( newCont.constituentName.Text != "" )
				{
					DataRowView row = (DataRowView)indiceList.SelectedItem;
					string indiceName = (string)row["Name"];
					
					Indice indice = Indice.load(indiceName, m_masterConfig);

					// The array is rebuilt through an ArrayList so the new name can be appended
					// and the whole list kept sorted: AAA, CCC plus BBB becomes AAA, BBB, CCC.
					// Names already present are not checked, so a repeat is stored twice.
					ArrayList arr = new ArrayList(indice.m_constituants);
					arr.Add(newCont.constituentName.Text);
					arr.Sort();
					indice.m_constituants = new string[arr.Count];
					arr.CopyTo(indice.m_constituants);
					indice.save(m_masterConfig);

					constList.Items.Clear();

					// The edited index stays selected while the list is refreshed.
					indiceList.SelectedItem = row;
					indiceList_SelectedIndexChanged(sender, e);
				}

				newCont.Dispose();
			}
		}

		private void ManageIndices_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			indices.save();
		}

		private void removeConst_Click(object sender, System.EventArgs e)
		{
			if( constList.SelectedIndex >= 0 )
			{
				DataRowView row = (DataRowView)indiceList.SelectedItem;
				string indiceName = (string)row["Name"];
				
				Indice indice = Indice.load(indiceName, m_masterConfig);

				ArrayList arr = new ArrayList(indice.m_constituants);
				// Remove deletes only the first matching entry, so if a name is stored twice, one
				// copy stays.
				arr.Remove(constList.SelectedItem);
				arr.Sort();
				indice.m_constituants = new string[arr.Count];
				arr.CopyTo(indice.m_constituants);

				indice.save(m_masterConfig);

				constList.Items.Clear();

				indiceList.SelectedItem = row;
			}

			// Runs even when nothing was removed, refilling constList from the stored Indice.
			indiceList_SelectedIndexChanged(sender, e);
		}
	}
}
