// Stand-in for XPTable: the table control, with only the members that GridControl uses.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using XPTable.Renderers;

namespace XPTable.Models
{
    /// <summary>
    /// Shows the columns of a ColumnModel under a header, and the rows of a TableModel.
    /// </summary>
    public class Table : Control, ISupportInitialize
    {
        public HScrollBar hScrollBar = new HScrollBar();
        public VScrollBar vScrollBar = new VScrollBar();

        private TableModel tableModel;
        private ColumnHeaderStyle headerStyle;
        private bool configMode;

        public Table()
        {
            SetStyle(ControlStyles.UserPaint |
                ControlStyles.SupportsTransparentBackColor |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.ResizeRedraw, true);
            HeaderStyle = ColumnHeaderStyle.Clickable;
            AutoColumnSize = true;
            Scrollable = true;
        }

        #region Properties
        public HorizontalAlignment Alignment { get; set; }
        public bool AllowSelection { get; set; }
        public bool AutoColumnSize { get; set; }
        public ColumnModel ColumnModel { get; set; }
        public bool ColumnResizing { get; set; }
        public Keys CustomEditKey { get; set; }
        public string DataMember { get; set; }
        public DataSourceColumnBinder DataSourceColumnBinder { get; set; }
        public bool FullRowSelect { get; set; }
        public Font HeaderFont { get; set; }
        public FlatHeaderRenderer HeaderRenderer { get; set; }
        public bool HideSelection { get; set; }
        public bool Scrollable { get; set; }
        public Color SelectionBackColor { get; set; }
        public SelectionStyle SelectionStyle { get; set; }
        public bool ShowSelectionRectangle { get; set; }
        public Color UnfocusedSelectionBackColor { get; set; }

        /// <summary>
        /// Paints the parent's background under the table instead of the table's own.
        /// </summary>
        public bool DefaultBackground { get; set; }

        public TableModel TableModel
        {
            get { return tableModel; }
            set
            {
                tableModel = value;
                if (tableModel != null)
                    tableModel.Table = this;
            }
        }

        public BorderStyle BorderStyle { get; set; }

        /// <summary>
        /// None hides the header.
        /// </summary>
        public ColumnHeaderStyle HeaderStyle
        {
            get { return headerStyle; }
            set { headerStyle = value; Invalidate(); }
        }

        /// <summary>
        /// Outlines every cell, as a table being laid out shows them.
        /// </summary>
        public bool ConfigMode
        {
            get { return configMode; }
            set { configMode = value; Invalidate(); }
        }

        public int HeaderHeight
        {
            get { return ColumnModel == null ? 0 : ColumnModel.HeaderHeight; }
        }

        public int RowHeight
        {
            get { return tableModel == null ? 0 : tableModel.RowHeight; }
        }

        /// <summary>
        /// The first row shown; the vertical scroll position.
        /// </summary>
        public int TopIndex
        {
            get { return vScrollBar.Value; }
            set
            {
                int top = Math.Max(0, value);
                vScrollBar.Maximum = Math.Max(vScrollBar.Maximum, top);
                vScrollBar.Value = top;
                Invalidate();
            }
        }
        #endregion

        /// <summary>
        /// Scrolls the rows so that row shows.
        /// </summary>
        public void EnsureVisible(int row, int column)
        {
            if (tableModel == null || RowHeight <= 0)
                return;
            int shown = Math.Max(1, (ClientSize.Height - ShownHeaderHeight) / RowHeight);
            int top = TopIndex;
            if (row < top)
                top = row;
            else if (row >= top + shown)
                top = row - shown + 1;
            TopIndex = top;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public override void Refresh()
        {
            SizeColumns();
            base.Refresh();
        }

        private int ShownHeaderHeight
        {
            get { return HeaderStyle == ColumnHeaderStyle.None ? 0 : HeaderHeight; }
        }

        /// <summary>
        /// Sizes each column that was given no width to its widest text.
        /// </summary>
        private void SizeColumns()
        {
            if (!AutoColumnSize || ColumnModel == null)
                return;
            Font headerFont = HeaderRenderer != null && HeaderRenderer.Font != null ? HeaderRenderer.Font : Font;
            for (int col = 0; col < ColumnModel.Columns.Count; col++)
            {
                Column column = ColumnModel.Columns[col];
                if (column.WidthSet)
                    continue;
                int width = TextRenderer.MeasureText(column.Text ?? string.Empty, headerFont).Width;
                if (tableModel != null)
                {
                    foreach (Row row in tableModel.Rows)
                    {
                        if (col < row.Cells.Length && !string.IsNullOrEmpty(row.Cells[col].Text))
                            width = Math.Max(width, TextRenderer.MeasureText(row.Cells[col].Text, CellFont(row.Cells[col])).Width);
                    }
                }
                column.AutoWidth(width + 6);
            }
        }

        private Font CellFont(Cell cell)
        {
            return cell.CellStyle != null && cell.CellStyle.Font != null ? cell.CellStyle.Font : Font;
        }

        private static StringFormat Format(ColumnAlignment alignment, StringTrimming trimming)
        {
            StringFormat sf = new StringFormat();
            sf.Alignment = alignment == ColumnAlignment.Left ? StringAlignment.Near
                : alignment == ColumnAlignment.Center ? StringAlignment.Center : StringAlignment.Far;
            sf.LineAlignment = StringAlignment.Center;
            sf.Trimming = trimming;
            return sf;
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (DefaultBackground && Parent != null)
            {
                // The parent paints its background in its own coordinates, under the table.
                System.Drawing.Drawing2D.GraphicsState state = e.Graphics.Save();
                e.Graphics.TranslateTransform(-Left, -Top);
                InvokePaintBackground(Parent, new PaintEventArgs(e.Graphics, Bounds));
                e.Graphics.Restore(state);
            }
            else
            {
                base.OnPaintBackground(e);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ColumnModel == null)
                return;
            SizeColumns();
            Graphics g = e.Graphics;
            int left = -hScrollBar.Value;
            int y = 0;

            if (ShownHeaderHeight > 0)
            {
                Rectangle header = new Rectangle(0, 0, ClientSize.Width, ShownHeaderHeight);
                FlatHeaderRenderer renderer = HeaderRenderer ?? new FlatHeaderRenderer();
                if (renderer.HeaderImage != null)
                    g.DrawImage(renderer.HeaderImage, header);
                else
                    using (Brush back = new SolidBrush(renderer.BackColor))
                        g.FillRectangle(back, header);

                using (Brush fore = new SolidBrush(renderer.ForeColor))
                using (StringFormat sf = Format(renderer.Alignment, renderer.Trimming))
                {
                    int x = left;
                    foreach (Column column in ColumnModel.Columns)
                    {
                        Rectangle cell = new Rectangle(x, 0, column.Width, header.Height);
                        g.DrawString(column.Text, renderer.Font ?? HeaderFont ?? Font, fore, Rectangle.Inflate(cell, -2, 0), sf);
                        if (configMode)
                            g.DrawRectangle(Pens.Gray, cell.X, cell.Y, cell.Width - 1, cell.Height - 1);
                        x += column.Width;
                    }
                }
                y = header.Height;
            }

            if (tableModel == null || RowHeight <= 0)
                return;

            for (int index = TopIndex; index < tableModel.Rows.Count && y < ClientSize.Height; index++)
            {
                Row row = tableModel.Rows[index];
                int x = left;
                for (int col = 0; col < ColumnModel.Columns.Count && col < row.Cells.Length; col++)
                {
                    Column column = ColumnModel.Columns[col];
                    Cell cell = row.Cells[col];
                    Rectangle bounds = new Rectangle(x, y, column.Width, RowHeight);
                    CellStyle style = cell.CellStyle;
                    if (style != null)
                        using (Brush back = new SolidBrush(index % 2 == 0 ? style.BackColor : style.AlternatingColor))
                            g.FillRectangle(back, bounds);
                    using (Brush fore = new SolidBrush(style != null ? style.ForeColor : ForeColor))
                    using (StringFormat sf = Format(column.Alignment, column.Trimming))
                    {
                        sf.FormatFlags |= StringFormatFlags.NoWrap;
                        g.DrawString(cell.Text, CellFont(cell), fore, Rectangle.Inflate(bounds, -2, 0), sf);
                    }
                    if (configMode)
                        g.DrawRectangle(Pens.Gray, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                    x += column.Width;
                }
                y += RowHeight;
            }
        }
    }
}
