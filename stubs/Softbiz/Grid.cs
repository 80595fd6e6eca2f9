// Replacement for the maker's shared library: the data grid, its settings manager and the search box.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Softbiz.Windows
{
    public class Grid : DataGridView
    {
        /// <summary>Keeps the grids' settings; null until the programme's start sets it.</summary>
        public static GridManager Manager { get; set; }

        public Grid()
        {
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            RowHeadersVisible = false;
            ReadOnly = true;
        }

        /// <summary>The data-bound items of the selected rows, in row order when orderByRowIndex.</summary>
        public T[] GetSelectedDataBoundItems<T>(bool orderByRowIndex) where T : class
        {
            IEnumerable<DataGridViewRow> rows = SelectedRows.Cast<DataGridViewRow>();
            if (orderByRowIndex) rows = rows.OrderBy(r => r.Index);
            return rows.Select(r => r.DataBoundItem as T).Where(i => i != null).ToArray();
        }
    }

    /// <summary>Keeps the grids' column widths in a file, one "form.grid.column=width" line each.</summary>
    public class GridManager
    {
        private readonly string m_fileName;
        private readonly Dictionary<string, int> m_widths = new Dictionary<string, int>();

        public GridManager(string fileName)
        {
            m_fileName = fileName;
            if (!File.Exists(fileName)) return;
            foreach (string line in File.ReadAllLines(fileName))
            {
                int i = line.LastIndexOf('=');
                int width;
                if (i > 0 && int.TryParse(line.Substring(i + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out width))
                    m_widths[line.Substring(0, i)] = width;
            }
        }

        private static string Key(string formName, Grid grid, DataGridViewColumn column)
        {
            return formName + "." + grid.Name + "." + column.Name;
        }

        public void ApplySettings(Grid grid, string formName)
        {
            int width;
            foreach (DataGridViewColumn column in grid.Columns)
                if (m_widths.TryGetValue(Key(formName, grid, column), out width)) column.Width = width;
        }

        public void SaveSettings(Grid grid)
        {
            string formName = grid.FindForm().Name;
            foreach (DataGridViewColumn column in grid.Columns)
                m_widths[Key(formName, grid, column)] = column.Width;
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(m_fileName));
            File.WriteAllLines(m_fileName, m_widths.Select(p => p.Key + "=" + p.Value.ToString(CultureInfo.InvariantCulture)));
        }
    }
}

namespace Softbiz.Windows.Csla
{
    /// <summary>A text box with a cue; BindingSource.BindUI filters a list as the user types in it.</summary>
    public class SearchBox : UserControl
    {
        private readonly TextBox m_text = new TextBox { Dock = DockStyle.Fill };
        private readonly Label m_cue = new Label { Dock = DockStyle.Right, AutoSize = true, ForeColor = System.Drawing.SystemColors.GrayText };

        public SearchBox()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            Controls.Add(m_text);
            Controls.Add(m_cue);
            m_text.TextChanged += (s, e) => OnTextChanged(e);
        }

        internal Action Filter { get; set; }

        public string Cue
        {
            get { return m_cue.Text; }
            set { m_cue.Text = value; }
        }

        [Browsable(true)]
        public override string Text
        {
            get { return m_text.Text; }
            set { m_text.Text = value; }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            m_cue.Visible = m_text.Text.Length == 0;
            if (Filter != null) Filter();
        }
    }
}
