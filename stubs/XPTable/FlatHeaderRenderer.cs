// Stand-in for XPTable: the header renderer, with only the members that GridControl uses.
using System.Drawing;
using XPTable.Models;

namespace XPTable.Renderers
{
    /// <summary>
    /// Looks of the table's header: an image stretched over it, else its BackColor, and the
    /// column titles in its Font, ForeColor, Alignment and Trimming.
    /// </summary>
    public class FlatHeaderRenderer
    {
        public FlatHeaderRenderer()
        {
            BackColor = SystemColors.Control;
            ForeColor = SystemColors.ControlText;
        }

        public Image HeaderImage { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
        public ColumnAlignment Alignment { get; set; }
        public StringTrimming Trimming { get; set; }
    }
}
