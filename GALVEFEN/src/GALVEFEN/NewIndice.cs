/*
 * Adds a named index to the shared Indices table and, when an import file was given, fills that
 * index's constituent names from a tab-separated file and saves it. The caller must call
 * setIndices before OK is pressed with a name, since the row is added outside the try.
 * setMasterConfig is only needed when an import file exists. setImportFile shows the import
 * options. OK and Cancel both dispose the form, and Enter in the name box acts as OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.IO;

namespace GALVEFEN
{
	/// <summary>
	/// Summary description for NewIndice.
	/// </summary>
	public class NewIndice : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox indiceName;
		private System.Windows.Forms.Button OK;
		private System.Windows.Forms.Button Cancel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// The table the new row goes into, shared with the caller, so the row shows up there at
        /// once.
        /// </summary>
        private Indices m_indices;
        private MasterConfig m_masterConfig;
        /// <summary>
        /// Stays null unless setImportFile is called, and then OK only adds the row.
        /// </summary>
        private string m_importFile;
        private System.Windows.Forms.GroupBox importGroup;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Parsed only on OK with an import file. The default 6 must equal the file's columns per
        /// line.
        /// </summary>
        private System.Windows.Forms.TextBox numColumns;
        private System.Windows.Forms.TextBox nameColumn;
        /// <summary>
        /// Checked by default, so the first nColumns fields are treated as a header row and
        /// skipped.
        /// </summary>
        private System.Windows.Forms.CheckBox skipFirst;

        public NewIndice()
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

        public void setIndices(Indices indices)
        {
            this.m_indices = indices;
        }
        public void setMasterConfig(MasterConfig masterConfig)
        {
            this.m_masterConfig = masterConfig;
        }
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.label1 = new System.Windows.Forms.Label();
            this.indiceName = new System.Windows.Forms.TextBox();
            this.OK = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.importGroup = new System.Windows.Forms.GroupBox();
            this.skipFirst = new System.Windows.Forms.CheckBox();
            this.nameColumn = new System.Windows.Forms.TextBox();
            this.numColumns = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.importGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "Name";
            // 
            // indiceName
            // 
            this.indiceName.Location = new System.Drawing.Point(120, 8);
            this.indiceName.Name = "indiceName";
            this.indiceName.TabIndex = 1;
            this.indiceName.Text = "";
            this.indiceName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.indiceName_KeyPress);
            // 
            // OK
            // 
            this.OK.Location = new System.Drawing.Point(144, 64);
            this.OK.Name = "OK";
            this.OK.TabIndex = 2;
            this.OK.Text = "OK";
            this.OK.Click += new System.EventHandler(this.OK_Click);
            // 
            // Cancel
            // 
            this.Cancel.Location = new System.Drawing.Point(144, 96);
            this.Cancel.Name = "Cancel";
            this.Cancel.TabIndex = 3;
            this.Cancel.Text = "Cancel";
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // importGroup
            // 
            this.importGroup.Controls.Add(this.skipFirst);
            this.importGroup.Controls.Add(this.nameColumn);
            this.importGroup.Controls.Add(this.numColumns);
            this.importGroup.Controls.Add(this.label3);
            this.importGroup.Controls.Add(this.label2);
            this.importGroup.Location = new System.Drawing.Point(8, 32);
            this.importGroup.Name = "importGroup";
            this.importGroup.Size = new System.Drawing.Size(128, 88);
            this.importGroup.TabIndex = 4;
            this.importGroup.TabStop = false;
            this.importGroup.Text = "Import Details";
            this.importGroup.Visible = false;
            // 
            // skipFirst
            // 
            this.skipFirst.Checked = true;
            this.skipFirst.CheckState = System.Windows.Forms.CheckState.Checked;
            this.skipFirst.Location = new System.Drawing.Point(8, 64);
            this.skipFirst.Name = "skipFirst";
            this.skipFirst.TabIndex = 4;
            this.skipFirst.Text = "Skip First";
            // 
            // nameColumn
            // 
            this.nameColumn.Location = new System.Drawing.Point(88, 40);
            this.nameColumn.Name = "nameColumn";
            this.nameColumn.Size = new System.Drawing.Size(32, 20);
            this.nameColumn.TabIndex = 3;
            this.nameColumn.Text = "1";
            // 
            // numColumns
            // 
            this.numColumns.Location = new System.Drawing.Point(88, 16);
            this.numColumns.Name = "numColumns";
            this.numColumns.Size = new System.Drawing.Size(32, 20);
            this.numColumns.TabIndex = 2;
            this.numColumns.Text = "6";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 40);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 48);
            this.label3.TabIndex = 1;
            this.label3.Text = "Name Column";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 23);
            this.label2.TabIndex = 0;
            this.label2.Text = "Columns";
            // 
            // NewIndice
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(226, 128);
            this.Controls.Add(this.importGroup);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.OK);
            this.Controls.Add(this.indiceName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "NewIndice";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "NewIndice";
            this.Load += new System.EventHandler(this.NewIndice_Load);
            this.importGroup.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		private void Cancel_Click(object sender, System.EventArgs e)
		{
			this.Dispose();
		}

        /// <summary>
        /// Supplying a file shows the import options; without one, OK only adds the name.
        /// </summary>
        public void setImportFile(String importFile)
        {
            m_importFile = importFile;
            importGroup.Visible = true;
        }


		private void NewIndice_Load(object sender, System.EventArgs e)
		{
		
		}

		private void OK_Click(object sender, System.EventArgs e)
		{
            // An empty name adds nothing, but the form still closes.
            if (indiceName.Text != "")
            {
                DataRow newRow = m_indices.indices.Tables["Indices"].NewRow();
                newRow["Name"] = indiceName.Text;
                // The index's file name is the same as its display name.
                newRow["FileName"] = indiceName.Text;
                // The row is added before the import, so the new index stays listed even if the
                // import fails.
                m_indices.indices.Tables["Indices"].Rows.Add(newRow);
                try
                {
                    if (m_importFile != null && File.Exists(m_importFile))
                    {
                        // A non-number here throws into the catch after the row was added, so the
                        // index is listed with no constituents saved.
                        int nColumns = Convert.ToInt32(numColumns.Text);
                        int nNameColumn = Convert.ToInt32(nameColumn.Text);
                        // The index is loaded by the name just added, and its constituent list is
                        // then replaced as a whole below.
                        Indice ind = Indice.load(indiceName.Text, m_masterConfig);
                        StreamReader fileReader = new StreamReader(this.m_importFile);
                        string fileBuffer = fileReader.ReadToEnd();
                        fileReader.Close();
                        // Tabs and newlines both split, so every row is flattened into one array.
                        // numColumns must match the file's column count for the rows to line up.
                        string[] fields = fileBuffer.Split('\t', '\n');
                        // First pass only counts rows to size the array. For example, a header
                        // plus two rows of 6 columns gives 18 fields, or 19 with a trailing
                        // newline: the limit is then 12 or 13, so j takes 6 and 12 and nNames is
                        // 2.
                        int nNames = 0;
                        int i = 0;
                        if (skipFirst.Checked == true)
                        {
                            i = nColumns;
                        }
                        // A row counts when all its columns are there, the last row too when no
                        // newline follows it.
                        for (int j = i; j <= fields.Length - nColumns; j += nColumns)
                        {
                            nNames++;
                        }
                        string[] names = new string[nNames];
                        int k = 0;
                        // With skip-first, names start at the second row: with 6 columns and name
                        // column 1, fields 6, 12, 18... are read, and the name column is 1-based.
                        for (int j = i; j <= fields.Length - nColumns; j += nColumns)
                        {
                            // Trailing spaces are trimmed from each name.
                            names[k] = fields[j+nNameColumn-1].TrimEnd(' ');
                            k++;
                        }
                        // The names are copied into a fresh array, so constituents from the loaded
                        // index are dropped, not merged.
                        ind.m_constituants = new string[names.Length];
                        for (int j = 0; j < names.Length; j++)
                        {
                            ind.m_constituants[j] = names[j];
                        }
                        // Persisting happens only here. Any failure before it leaves the index
                        // listed but without imported names.
                        ind.save(m_masterConfig);
                    }
                }
                catch
                {
                    // Any parse, read, load or save failure lands here. The dialog still closes
                    // afterwards.
                    MessageBox.Show("Could not process import file");
                }
            }
            this.Dispose();
		}

        private void indiceName_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Enter runs the same path as OK, which also closes the form.
            if (e.KeyChar == '\r')
            {
                // The KeyPressEventArgs is passed on as plain EventArgs, which OK_Click ignores.
                OK_Click(sender, e);
            }
        }
	}
}
