/*
 * Lets the user maintain a sector list held in a DataTable. The table is loaded when the form
 * opens and bound to a sorted list box. Add and Edit each open a modal SectorForm and copy its
 * name and index text into a row. Remove deletes the row matching the selected entry. OK saves and
 * closes the form. The sectors field is set only in the Load handler, so saving depends on Load
 * having run first.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Xml.Serialization;

namespace GALVEFEN
{
	/// <summary>
	/// Dialog used to add, edit and remove sectors
	/// </summary>
	public class ManageSectors : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox sectorListBox;
		private System.Windows.Forms.Button addButton;
		private System.Windows.Forms.Button removeButton;
		private System.Windows.Forms.Button importButton;
		private System.Windows.Forms.Button okButton;
		Sectors sectors;
		private System.Windows.Forms.Button editButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		/// 
		private System.ComponentModel.Container components = null;
	
		public ManageSectors()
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
			this.sectorListBox = new System.Windows.Forms.ListBox();
			this.addButton = new System.Windows.Forms.Button();
			this.removeButton = new System.Windows.Forms.Button();
			this.importButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.editButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// sectorListBox
			// 
			this.sectorListBox.Location = new System.Drawing.Point(8, 8);
			this.sectorListBox.Name = "sectorListBox";
			this.sectorListBox.Size = new System.Drawing.Size(192, 238);
			this.sectorListBox.Sorted = true;
			this.sectorListBox.TabIndex = 0;
			this.sectorListBox.SelectedIndexChanged += new System.EventHandler(this.sectorListBox_SelectedIndexChanged);
			// 
			// addButton
			// 
			this.addButton.Location = new System.Drawing.Point(208, 8);
			this.addButton.Name = "addButton";
			this.addButton.TabIndex = 1;
			this.addButton.Text = "Add";
			this.addButton.Click += new System.EventHandler(this.addButton_Click);
			// 
			// removeButton
			// 
			this.removeButton.Location = new System.Drawing.Point(208, 72);
			this.removeButton.Name = "removeButton";
			this.removeButton.TabIndex = 3;
			this.removeButton.Text = "Remove";
			this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
			// 
			// importButton
			// 
			this.importButton.Location = new System.Drawing.Point(208, 104);
			this.importButton.Name = "importButton";
			this.importButton.TabIndex = 4;
			this.importButton.Text = "Import";
			this.importButton.Visible = false;
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(208, 232);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 5;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// editButton
			// 
			this.editButton.Location = new System.Drawing.Point(208, 40);
			this.editButton.Name = "editButton";
			this.editButton.TabIndex = 2;
			this.editButton.Text = "Edit";
			this.editButton.Click += new System.EventHandler(this.editButton_Click);
			// 
			// ManageSectors
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Controls.Add(this.editButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.importButton);
			this.Controls.Add(this.removeButton);
			this.Controls.Add(this.addButton);
			this.Controls.Add(this.sectorListBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "ManageSectors";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ManageSectors";
			this.Load += new System.EventHandler(this.ManageSectors_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void ManageSectors_Load(object sender, System.EventArgs e)
		{
			sectors = new Sectors();
			sectors.load();
			// The list box is bound straight to this table, so rows added, edited or removed
			// through the DataSource change the same table that the sectors object holds.
			sectorListBox.DataSource = sectors.sectors.Tables["Sectors"];
			sectorListBox.DisplayMember = "Sector";
		}
 
		private void sectorListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void addButton_Click(object sender, System.EventArgs e)
		{
			SectorForm m_sectorForm = new SectorForm();
			m_sectorForm.Text = "New Sector";
			m_sectorForm.ShowDialog();
			// A blank name after the dialog closes means nothing is added, so closing the dialog
			// without typing a name leaves the table unchanged.
			if (m_sectorForm.sectorName.Text != "")
			{
				DataRow newRow = ((DataTable)sectorListBox.DataSource).NewRow();
				newRow["Sector"]=m_sectorForm.sectorName.Text;
				newRow["SectorIndex"]=m_sectorForm.sectorIndex.Text;
				((DataTable)sectorListBox.DataSource).Rows.Add(newRow);
				sectorListBox.DisplayMember = "Sector";
			}
			m_sectorForm.Dispose();
		}

		private void removeButton_Click(object sender, System.EventArgs e)
		{
			// SelectedIndex is -1 when nothing is selected; in that case Remove does nothing.
			if (sectorListBox.SelectedIndex != -1)
			{
				DataTable m_sectorTable = (DataTable)sectorListBox.DataSource;
				for(int i=0;i<m_sectorTable.Rows.Count;i++) 
				{
					DataRow m_dataRow = m_sectorTable.Rows[i];
					if (m_dataRow["Sector"] == ((DataRowView)sectorListBox.SelectedItem)["Sector"])
					{
						m_sectorTable.Rows.Remove(m_dataRow);
						// Stops after the first match, so at most one row is removed per click.
						break;
					}
				}
				sectorListBox.DisplayMember = "Sector";
			}
		}

		private void okButton_Click(object sender, System.EventArgs e)
		{
			sectors.save();
			// The form is disposed right after saving and no DialogResult is set.
			Dispose();
		}

		private void editButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				DataRow foundRow=null;
				// With no selection foundRow stays null, so the cast below throws and the catch
				// block shows the error message instead of opening the dialog.
				if (sectorListBox.SelectedIndex != -1)
				{
					DataTable m_sectorTable = (DataTable)sectorListBox.DataSource;
					for(int i=0;i<m_sectorTable.Rows.Count;i++) 
					{
						foundRow = m_sectorTable.Rows[i];
						if (foundRow["Sector"] == ((DataRowView)sectorListBox.SelectedItem)["Sector"])
						{
							break;
						}
					}
				}
				SectorForm m_sectorForm = new SectorForm();
				m_sectorForm.Text = "Edit Sector";
				m_sectorForm.sectorName.Text = (string)foundRow["Sector"];
				// A DBNull SectorIndex is skipped, because casting DBNull to string would throw.
				if (foundRow["SectorIndex"]!=System.DBNull.Value) 
				{
					m_sectorForm.sectorIndex.Text = (string)foundRow["SectorIndex"];
				}
			
				m_sectorForm.ShowDialog();
				if (m_sectorForm.sectorName.Text != "")
				{
					foundRow["Sector"]=m_sectorForm.sectorName.Text;
					foundRow["SectorIndex"]=m_sectorForm.sectorIndex.Text;
					sectorListBox.DisplayMember = "Sector";
				}
				m_sectorForm.Dispose();
			}
			catch(Exception)
			{
				MessageBox.Show("Sorry, a problem occured that " + TTBuildInfo.CYNENOR_NAME + " could not fix while editing your sector list");
			}
		}
	}
}
