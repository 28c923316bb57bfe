// Stand-in for XPTable: the models of the table, with only the members that GridControl uses.
using System.Collections.Generic;
using System.Drawing;

namespace XPTable.Models
{
    public enum ColumnAlignment
    {
        Left,
        Center,
        Right
    }

    public enum SelectionStyle
    {
        Grid
    }

    /// <summary>
    /// Binds the columns of a data source; the table has no data source here.
    /// </summary>
    public class DataSourceColumnBinder
    {
    }

    public class CellStyle
    {
        public Color BackColor { get; set; }
        public Color AlternatingColor { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
    }

    public class Cell
    {
        public Cell(string text, CellStyle cellStyle)
        {
            Text = text;
            CellStyle = cellStyle;
        }

        public string Text { get; set; }
        public object Tag { get; set; }
        public CellStyle CellStyle { get; set; }
    }

    public class Row
    {
        public Row(Cell[] cells)
        {
            Cells = cells;
        }

        public Cell[] Cells { get; private set; }
    }

    public class RowCollection : List<Row>
    {
    }

    public class Column
    {
        private int width = 60;

        public Column(string text)
        {
            Text = text;
        }

        public string Text { get; set; }
        public ColumnAlignment Alignment { get; set; }
        public StringTrimming Trimming { get; set; }

        /// <summary>
        /// A width set here is kept; otherwise the table may size the column to its text.
        /// </summary>
        public int Width
        {
            get { return width; }
            set { width = value; WidthSet = true; }
        }

        internal bool WidthSet { get; private set; }

        internal void AutoWidth(int value)
        {
            width = value;
        }
    }

    public class TextColumn : Column
    {
        public TextColumn(string text) : base(text)
        {
        }
    }

    public class ColumnCollection : List<Column>
    {
        /// <summary>
        /// Adds the column and returns its index.
        /// </summary>
        public new int Add(Column column)
        {
            base.Add(column);
            return Count - 1;
        }
    }

    public class ColumnModel
    {
        public const int DefaultHeaderHeight = 20;

        private readonly ColumnCollection columns = new ColumnCollection();

        public ColumnModel()
        {
            HeaderHeight = DefaultHeaderHeight;
        }

        public ColumnCollection Columns
        {
            get { return columns; }
        }

        public int HeaderHeight { get; set; }
    }

    public class TableModel
    {
        private readonly RowCollection rows = new RowCollection();

        public TableModel()
        {
            RowHeight = 15;
        }

        public RowCollection Rows
        {
            get { return rows; }
        }

        public int RowHeight { get; set; }

        /// <summary>
        /// The table that shows this model.
        /// </summary>
        public Table Table { get; internal set; }

        public Cell this[int row, int column]
        {
            get { return rows[row].Cells[column]; }
        }
    }
}
