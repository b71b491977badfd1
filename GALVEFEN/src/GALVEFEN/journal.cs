/*
 * Journal_Load fills the stock dropdown from the held and watched portfolios, and each stock
 * selection swaps in that stock's task and journal tables and their file paths. Every later
 * handler reads or edits those tables and writes to those paths, so a stock selection must run
 * first; Journal_Load triggers it. The calendar's selected day filters the list of entries and
 * also dates new ones. Both text boxes show placeholder text, clear it on focus and commit their
 * text as a new row when focus leaves.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Data;

namespace GALVEFEN
{
	/// <summary>
	/// A per-stock journal window. It holds dated notes and a checklist of rolling tasks. Both are
	/// kept in DataSets and rewritten to XML under masterHome\data on every change.
	/// </summary>
	public class Journal : System.Windows.Forms.Form
	{
		/// <summary>
		/// MaxSelectionCount is 1, so SelectionStart is the single day used both as the filter and
		/// as the date of new entries.
		/// </summary>
		private System.Windows.Forms.MonthCalendar journalCalendar;
        private TD.SandBar.SandBarManager sandBarManager1;
        private TD.SandBar.ToolBarContainer leftSandBarDock;
        private TD.SandBar.ToolBarContainer rightSandBarDock;
        private TD.SandBar.ToolBarContainer bottomSandBarDock;
        private TD.SandBar.ToolBarContainer topSandBarDock;
        private TD.SandBar.MenuBar menuBar1;
        private TD.SandBar.MenuBarItem menuBarItem1;
        private TD.SandBar.ToolBar toolBar1;

        private System.Windows.Forms.TextBox journalText;
        private System.Windows.Forms.CheckedListBox taskListBox;

		/// <summary>
		/// This is Tables[0] of m_taskListSet. Both are replaced together on each stock change.
		/// </summary>
		private DataTable m_taskList;
		private DataSet m_taskListSet;
        private DataTable m_journal;
		private DataSet m_journalSet;
		private TextBox newTask;
        /// <summary>
        /// Assigned in Journal_Load and read by stocks_SelectedIndexChanged to build both file
        /// paths.
        /// </summary>
        private MasterConfig masterConfig;

        /// <summary>
        /// Set only in stocks_SelectedIndexChanged, so every write goes to the file of the stock
        /// selected at the time.
        /// </summary>
        private string m_tasksFile;
        private string m_journalFile;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox stocks;
        private TD.SandBar.MenuButtonItem exit;
        private System.Windows.Forms.ListBox journalEntries;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Only the controls are built here; the tables and paths stay null until the Load event
		/// runs.
		/// </summary>
		public Journal()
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
				if ( components != null ) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The placeholder strings set here for journalText and newTask are the same ones their
		/// Leave handlers restore.
		/// </summary>
		private void InitializeComponent()
		{
            this.journalCalendar = new System.Windows.Forms.MonthCalendar();
            this.sandBarManager1 = new TD.SandBar.SandBarManager();
            this.bottomSandBarDock = new TD.SandBar.ToolBarContainer();
            this.leftSandBarDock = new TD.SandBar.ToolBarContainer();
            this.rightSandBarDock = new TD.SandBar.ToolBarContainer();
            this.topSandBarDock = new TD.SandBar.ToolBarContainer();
            this.menuBar1 = new TD.SandBar.MenuBar();
            this.menuBarItem1 = new TD.SandBar.MenuBarItem();
            this.exit = new TD.SandBar.MenuButtonItem();
            this.toolBar1 = new TD.SandBar.ToolBar();
            this.journalEntries = new System.Windows.Forms.ListBox();
            this.journalText = new System.Windows.Forms.TextBox();
            this.taskListBox = new System.Windows.Forms.CheckedListBox();
            this.newTask = new System.Windows.Forms.TextBox();
            this.stocks = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.topSandBarDock.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // journalCalendar
            // 
            this.journalCalendar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.journalCalendar.Location = new System.Drawing.Point(8, 32);
            this.journalCalendar.MaxSelectionCount = 1;
            this.journalCalendar.Name = "journalCalendar";
            this.journalCalendar.TabIndex = 0;
            this.journalCalendar.DateChanged += new System.Windows.Forms.DateRangeEventHandler(this.journalCalendar_DateChanged);
            // 
            // sandBarManager1
            // 
            this.sandBarManager1.OwnerForm = this;
            // 
            // bottomSandBarDock
            // 
            this.bottomSandBarDock.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomSandBarDock.Guid = new System.Guid("08bd8288-3c66-460c-8df5-2650f24a72be");
            this.bottomSandBarDock.Location = new System.Drawing.Point(0, 526);
            this.bottomSandBarDock.Manager = this.sandBarManager1;
            this.bottomSandBarDock.Name = "bottomSandBarDock";
            this.bottomSandBarDock.Size = new System.Drawing.Size(696, 0);
            this.bottomSandBarDock.TabIndex = 5;
            // 
            // leftSandBarDock
            // 
            this.leftSandBarDock.Dock = System.Windows.Forms.DockStyle.Left;
            this.leftSandBarDock.Guid = new System.Guid("e95c63aa-0cd7-4478-a5e1-7f3640cb0da7");
            this.leftSandBarDock.Location = new System.Drawing.Point(0, 42);
            this.leftSandBarDock.Manager = this.sandBarManager1;
            this.leftSandBarDock.Name = "leftSandBarDock";
            this.leftSandBarDock.Size = new System.Drawing.Size(0, 484);
            this.leftSandBarDock.TabIndex = 3;
            // 
            // rightSandBarDock
            // 
            this.rightSandBarDock.Dock = System.Windows.Forms.DockStyle.Right;
            this.rightSandBarDock.Guid = new System.Guid("4494c578-eb46-49ad-8187-4fddc7a1e194");
            this.rightSandBarDock.Location = new System.Drawing.Point(696, 42);
            this.rightSandBarDock.Manager = this.sandBarManager1;
            this.rightSandBarDock.Name = "rightSandBarDock";
            this.rightSandBarDock.Size = new System.Drawing.Size(0, 484);
            this.rightSandBarDock.TabIndex = 4;
            // 
            // topSandBarDock
            // 
            this.topSandBarDock.Controls.Add(this.menuBar1);
            this.topSandBarDock.Controls.Add(this.toolBar1);
            this.topSandBarDock.Dock = System.Windows.Forms.DockStyle.Top;
            this.topSandBarDock.Guid = new System.Guid("4dddb60a-5a76-4816-8dfe-dddfcd58cfd4");
            this.topSandBarDock.Location = new System.Drawing.Point(0, 0);
            this.topSandBarDock.Manager = this.sandBarManager1;
            this.topSandBarDock.Name = "topSandBarDock";
            this.topSandBarDock.Size = new System.Drawing.Size(696, 42);
            this.topSandBarDock.TabIndex = 6;
            // 
            // menuBar1
            // 
            this.menuBar1.Guid = new System.Guid("256f2b5f-5aea-4ccf-af17-34c9e5ec933d");
            this.menuBar1.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.menuBarItem1});
            this.menuBar1.Location = new System.Drawing.Point(2, 0);
            this.menuBar1.Name = "menuBar1";
            this.menuBar1.OwnerForm = this;
            this.menuBar1.Size = new System.Drawing.Size(694, 24);
            this.menuBar1.TabIndex = 0;
            // 
            // menuBarItem1
            // 
            this.menuBarItem1.Items.AddRange(new TD.SandBar.ToolbarItemBase[] {
            this.exit});
            this.menuBarItem1.Text = "&File";
            // 
            // exit
            // 
            this.exit.Text = "E&xit";
            this.exit.Activate += new System.EventHandler(this.exit_Activate);
            // 
            // toolBar1
            // 
            this.toolBar1.DockLine = 1;
            this.toolBar1.Guid = new System.Guid("3ce32a5a-8273-467c-a0a6-ecc9aabc8eab");
            this.toolBar1.Location = new System.Drawing.Point(2, 24);
            this.toolBar1.Name = "toolBar1";
            this.toolBar1.Size = new System.Drawing.Size(24, 18);
            this.toolBar1.TabIndex = 1;
            this.toolBar1.Text = "toolBar1";
            // 
            // journalEntries
            // 
            this.journalEntries.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.journalEntries.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
            this.journalEntries.Location = new System.Drawing.Point(8, 72);
            this.journalEntries.Name = "journalEntries";
            this.journalEntries.Size = new System.Drawing.Size(456, 160);
            this.journalEntries.TabIndex = 7;
            this.journalEntries.DoubleClick += new System.EventHandler(this.journalEntries_DoubleClick);
            this.journalEntries.SelectedIndexChanged += new System.EventHandler(this.journalEntries_SelectedIndexChanged);
            // 
            // journalText
            // 
            this.journalText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.journalText.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
            this.journalText.Location = new System.Drawing.Point(8, 48);
            this.journalText.Name = "journalText";
            this.journalText.Size = new System.Drawing.Size(456, 20);
            this.journalText.TabIndex = 8;
            this.journalText.Text = "Click here to create a new calendar entry...";
            this.journalText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.journalText_KeyPress);
            this.journalText.Leave += new System.EventHandler(this.journalText_Leave);
            this.journalText.Enter += new System.EventHandler(this.journalText_Enter);
            // 
            // taskListBox
            // 
            this.taskListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.taskListBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
            this.taskListBox.Items.AddRange(new object[] {
            "Possible break out at $7.55",
            "Support at $7",
            "Support at $6.90"});
            this.taskListBox.Location = new System.Drawing.Point(8, 272);
            this.taskListBox.Name = "taskListBox";
            this.taskListBox.Size = new System.Drawing.Size(456, 154);
            this.taskListBox.TabIndex = 9;
            this.taskListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.taskListBox_ItemCheck);
            // 
            // newTask
            // 
            this.newTask.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Top) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.newTask.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
            this.newTask.Location = new System.Drawing.Point(8, 248);
            this.newTask.Name = "newTask";
            this.newTask.Size = new System.Drawing.Size(456, 20);
            this.newTask.TabIndex = 10;
            this.newTask.Text = "Click here to create a new rolling task...";
            this.newTask.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.newTask_KeyPress);
            this.newTask.Leave += new System.EventHandler(this.newTask_Leave);
            this.newTask.Enter += new System.EventHandler(this.newTask_Enter);
            // 
            // stocks
            // 
            this.stocks.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.stocks.Location = new System.Drawing.Point(72, 8);
            this.stocks.Name = "stocks";
            this.stocks.Size = new System.Drawing.Size(136, 21);
            this.stocks.Sorted = true;
            this.stocks.TabIndex = 11;
            this.stocks.SelectedIndexChanged += new System.EventHandler(this.stocks_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 16);
            this.label1.TabIndex = 12;
            this.label1.Text = "Stock";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.stocks);
            this.panel1.Controls.Add(this.journalCalendar);
            this.panel1.Location = new System.Drawing.Point(472, 48);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(216, 192);
            this.panel1.TabIndex = 13;
            // 
            // Journal
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(696, 526);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.newTask);
            this.Controls.Add(this.journalText);
            this.Controls.Add(this.taskListBox);
            this.Controls.Add(this.journalEntries);
            this.Controls.Add(this.leftSandBarDock);
            this.Controls.Add(this.rightSandBarDock);
            this.Controls.Add(this.bottomSandBarDock);
            this.Controls.Add(this.topSandBarDock);
            this.Name = "Journal";
            this.Text = "Journal";
            this.Load += new System.EventHandler(this.Journal_Load);
            this.topSandBarDock.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		private void Journal_Load(object sender, System.EventArgs e)
		{

            // This must be assigned before SelectedIndex is set below, because that raises the
            // handler that reads masterConfig.
            masterConfig = new MasterConfig().load();

            // The dropdown offers both held and watched symbols. They are sorted and de-duplicated
            // in the loop below.
            Portfolio portDB = new Portfolio("Portfolio").load(masterConfig);
            Portfolio watchDB = new Portfolio("Watch").load(masterConfig);

            ArrayList combined = new ArrayList();
            // AddRange and the (string) casts below require each holding to be a string.
            combined.AddRange(portDB.holdings);
            combined.AddRange(watchDB.holdings);
            combined.Sort();

            for (int i = 0; i < combined.Count; i++)
            {
                // A symbol that is both held and watched, such as XYZ in both lists, is added
                // once.
                if (!this.stocks.Items.Contains((string)combined[i]))
                {
                    this.stocks.Items.Add((string)combined[i]);
                }
            }

            if (this.stocks.Items.Count > 0)
            {
                // Setting this index raises SelectedIndexChanged, so with a non-empty list the
                // first stock's files are read here and again by the explicit call below.
                this.stocks.SelectedIndex = 0;
            }

            // This is called explicitly so the task and journal tables exist even when the list is
            // empty. In that case the file names are built from an empty symbol.
            this.stocks_SelectedIndexChanged(sender, e);
		}

        private void loadJournalData()
        {
            this.journalEntries.Items.Clear();

            for (int i = 0; i < m_journal.Rows.Count; i++)
            {
                // Only entries whose stored date equals the selected calendar day are listed. The
                // list index therefore counts matches for that day, not table rows.
                if ((DateTime)m_journal.Rows[i]["Date"] == this.journalCalendar.SelectionStart)
                {
                    this.journalEntries.Items.Add((string)m_journal.Rows[i]["Description"]);
                }
            }
        }

        private void loadTaskData()
        {
            this.taskListBox.Items.Clear();

            for (int i = 0; i < m_taskList.Rows.Count; i++)
            {
                // This replaces the items added by the designer with the rows loaded for the
                // current stock. Item order matches row order, and ItemCheck relies on that.
                this.taskListBox.Items.Add((string)m_taskList.Rows[i]["Description"], (bool)m_taskList.Rows[i]["Complete"]);
            }
        }

        /// <summary>
        /// The list is rebuilt from the in-memory table; the file is not read again.
        /// </summary>
        private void journalCalendar_DateChanged(object sender, System.Windows.Forms.DateRangeEventArgs e)
        {
            this.loadJournalData();

        }

        private void journalEntries_DoubleClick(object sender, System.EventArgs e)
        {
          JournalEntry newEntry = new JournalEntry();

          newEntry.date.Text = this.journalCalendar.SelectionStart.ToShortDateString();
          newEntry.stock.Text = "Journal entry for " + this.stocks.Text;
          newEntry.entryText.Text = this.journalEntries.Text;

          newEntry.ShowDialog();

          // The outcome is read from the dialog's dialogResult member, not from the value
          // ShowDialog returns.
          if (newEntry.dialogResult == DialogResult.OK)
          {
                // Example: rows dated D, E, D, D with D selected and SelectedIndex 1. At i=0,
                // matched becomes 0 and rowIndex 0; i=1 is skipped; at i=2, matched becomes 1 and
                // rowIndex 2, and the loop stops, so row 2 is edited.
                int rowIndex = -1;
                int matched = -1;
                // This maps the selected list index back to a table row by counting date matches,
                // stopping at the selected position. With no selection, SelectedIndex is -1, the
                // loop never runs, and nothing is saved.
                for (int i = 0; i < m_journal.Rows.Count && matched < this.journalEntries.SelectedIndex; i++)
                {
                    if ((DateTime)m_journal.Rows[i]["Date"] == this.journalCalendar.SelectionStart)
                    {
                        matched++;
                        rowIndex = i;
                    }
                }

                if (rowIndex >= 0)
                {
                    // Tables[0] of m_journalSet is the same table as m_journal.
                    m_journalSet.Tables[0].Rows[rowIndex]["Description"] = newEntry.entryText.Text;
                    this.journalEntries.Items[this.journalEntries.SelectedIndex] = newEntry.entryText.Text;
              
                    // Writing with the schema keeps the Date column typed as DateTime when ReadXml
                    // loads it back.
                    m_journalSet.WriteXml(m_journalFile, XmlWriteMode.WriteSchema);
                }
          }
          newEntry.Dispose();
        }

        private void newTask_Enter(object sender, System.EventArgs e)
        {
            // Any focus clears the box. Text typed earlier was already committed by the previous
            // Leave.
            this.newTask.Text = "";
        }

        private void newTask_Leave(object sender, System.EventArgs e)
        {
            // Focusing the box clears the placeholder, so leaving it empty adds no row. The file
            // is rewritten on every leave, even when nothing was added.
            if (this.newTask.Text != "")
            {
                // The values follow the column order Description, then Complete, and a new task
                // starts unchecked.
                object[] newRow = { this.newTask.Text, false };

                m_taskList.Rows.Add(newRow);
                // The task is appended to both the table and the list, which keeps list indices
                // equal to row indices.
                this.taskListBox.Items.Add(this.newTask.Text, false);
            }

            this.newTask.Text = "Click here to create a new rolling task...";

            m_taskListSet.WriteXml(m_tasksFile, XmlWriteMode.WriteSchema);
        }

        private void newTask_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Pressing Enter moves focus away, which fires Leave and commits the task.
            if (e.KeyChar == '\r') //Enter key pressed
            {
                this.taskListBox.Focus();
            }
        }
   
        /// <summary>
        /// ItemCheck fires before the item's state changes, so e.NewValue is the state being
        /// applied.
        /// </summary>
        private void taskListBox_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            // e.Index is used directly as the row index. This is only correct while the list items
            // and table rows stay in the same order.
            m_taskList.Rows[e.Index]["Complete"] = (e.NewValue == CheckState.Checked);

            m_taskListSet.WriteXml(m_tasksFile, XmlWriteMode.WriteSchema);
        }


        private void stocks_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // With an empty dropdown this is "", giving paths such as masterHome\data\Tasks.xml.
            string equity = this.stocks.Text;

            // The files are named by appending the symbol, for example
            // masterHome\data\XYZTasks.xml.
            m_tasksFile = this.masterConfig.masterHome + "\\data\\" + equity + "Tasks.xml";
            if (File.Exists(m_tasksFile) == true)
            {
                m_taskListSet = new DataSet("TaskList");

                // ReadXml restores the columns from the schema written by WriteXml(WriteSchema),
                // so Complete reads back as bool and Date as DateTime.
                m_taskListSet.ReadXml(m_tasksFile);

                // Tables[0] assumes the file holds the single table this form writes.
                m_taskList = m_taskListSet.Tables[0];
            }
            else
            {
                m_taskListSet = new DataSet("TaskList");
                // When no file exists, an empty table is created with the columns the rest of the
                // form indexes by name. Column order matters because rows are added as object
                // arrays.
                m_taskList = m_taskListSet.Tables.Add("TaskList");
                m_taskList.Columns.Add("Description");
                // Description is given no type and so is a string column, which the (string) casts
                // in loadTaskData depend on.
                m_taskList.Columns.Add("Complete", Type.GetType("System.Boolean"));
            }

            // This must follow the table assignment above, or the list would show the previous
            // stock's tasks.
            loadTaskData();

            m_journalFile = this.masterConfig.masterHome + "\\data\\" + equity + "Journal.xml";
            if (File.Exists(m_journalFile) == true)
            {
                m_journalSet = new DataSet("Journal");

                m_journalSet.ReadXml(m_journalFile);

                m_journal = m_journalSet.Tables[0];
            }
            else
            {
                m_journalSet = new DataSet("Journal");
                m_journal = m_journalSet.Tables.Add("Journal");
                m_journal.Columns.Add("Description");
                m_journal.Columns.Add("Date", Type.GetType("System.DateTime"));
            }

            // Entries are filtered by the day already selected in the calendar, which a stock
            // change leaves as it was.
            loadJournalData();
        }

        private void exit_Activate(object sender, System.EventArgs e)
        {
            // Nothing is saved here; every edit was already written to file by its handler.
            this.Dispose();
        }

        private void journalText_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r') //Enter key pressed
            {
                // Moving focus away fires journalText_Leave, which commits the typed entry.
                this.journalEntries.Focus();
            }
        }

        private void journalText_Enter(object sender, System.EventArgs e)
        {
            this.journalText.Text = "";
        }

        private void journalText_Leave(object sender, System.EventArgs e)
        {
            if (this.journalText.Text != "")
            {
                // The values follow the column order: Description, then Date. The date is the
                // calendar's selected day, which loadJournalData filters on.
                object[] newRow = { this.journalText.Text, journalCalendar.SelectionStart };

                // The new row carries the selected day, so it belongs in the list that is
                // currently shown and is appended to it directly.
                m_journal.Rows.Add(newRow);

                this.journalEntries.Items.Add(this.journalText.Text);

            }

            this.journalText.Text = "Click here to create a new calendar entry...";
            
            // The whole journal is rewritten on every leave, even when no entry was added.
            m_journalSet.WriteXml(m_journalFile, XmlWriteMode.WriteSchema);
        }

        private void journalEntries_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }
	}

}
