/*
 * Shows a ranking or start list in an XPTable grid, filled from delimited text that arrives as one
 * string. SetText is the single parsing path. It strips a "$STARTT0", "$STARTT1" or "$STARTL"
 * prefix, turns "#$#" into line breaks and tabs into field breaks, then reads a header line and
 * two alignment lines, and turns the remaining lines into rows. It rebuilds the columns only when
 * the incoming header no longer matches the current ones. DataString passes network data to
 * SetText after checking that its prefix fits RankType, and the ColumnType setter builds preset
 * sample strings and sends them down the same path. Appearance properties write straight through
 * to the shared header renderer, cell style, column model and table model, while the
 * ICustomTypeDescriptor members hide and sort what the property grid shows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using XPTable.Models;           // necessario per accedere a ColumnModel e TableModel
using XPTable.Renderers;        // necessario per per definire il renderer

using MultiLang;

namespace ToolboxLibrary
{
    /// <summary>
    /// When SetText rebuilds the columns, the column model ends up with one column per header field
    /// plus a trailing empty filler column 4000 pixels wide. SetText's header check counts that
    /// extra column, so code that adds or removes columns by hand changes whether the next string
    /// keeps or rebuilds them.
    /// </summary>
    [ToolboxBitmapAttribute(typeof(resfinder), "ToolboxLibrary.ShowGridlinesHS.bmp")]
    public class GridControl : UserControl, ICustomTypeDescriptor
    {
        /// <summary>
        /// Gestore Evento "cambio dato"
        /// </summary>
        /// <param name="sender">mittente evento</param>
        /// <param name="e">argomento evento</param>
        public delegate void DataChangedHandler(object sender, EventArgs e);
        /// <summary>
        /// Gestore Evento "riga inserita"
        /// </summary>
        /// <param name="sender">mittente evento</param>
        /// <param name="e">argomento evento</param>
        public delegate void RowChangedHandler(object sender, EventArgs e);
        /// <summary>
        /// Gestore Evento "colonna inserita"
        /// </summary>
        /// <param name="sender">mittente evento</param>
        /// <param name="e">argomento evento</param>
        public delegate void ColumnChangedHandler(object sender, EventArgs e);
        /// <summary>
        /// Evento che scatta quando sono aggiunte righe alla griglia
        /// </summary>
        public event DataChangedHandler DataChanged;
        /// <summary>
        /// Evento che scatta quando è aggiunta una riga alla griglia
        /// </summary>
        public event RowChangedHandler RowChanged;
        /// <summary>
        /// Evento che scatta quando è aggiunta una colonna alla griglia
        /// </summary>
        public event ColumnChangedHandler ColumnChanged;

        /// <summary>
        /// Matches SetText's signature, so SetText can re-post itself through BeginInvoke when it
        /// is called from a thread other than the one that owns the control.
        /// </summary>
        private delegate void SetTextCallback(string data);

        private const int DIR_UP = 1;
        private const int DIR_DOWN = -1;


        /// <summary>
        /// Dimensione del font utilizzato per la riga di intestazione
        /// </summary>
        public const float SIZE_OF_FONT_GRID_HEADER = 7f;
        /// <summary>
        /// Dimensione del font utilizzato per le righe della classifica
        /// </summary>
        public const float SIZE_OF_FONT_GRID_ROW = 8;
        /// <summary>
        /// Stile del font utilizzato per le righe della classifica
        /// </summary>
        public const FontStyle STYLE_OF_GRID_ROW = FontStyle.Regular;
        /// <summary>
        /// Percentuale di trasparenza delle classifiche
        /// </summary>
        public const int TRANSPARENT_GRID_COLOR = 150;


        /// <summary>
        /// Stands for a line break inside the transmitted string; SetText replaces it with '\n'
        /// before splitting into tokens, so a real '\n' in the input also acts as a line break.
        /// </summary>
        private const string SEPARATOR_CHAR = "#$#";
        /// <summary>
        /// Header text that holds real newlines is compared in this escaped form, and SetText turns
        /// the marker back into '\n' when it creates column captions from header tokens.
        /// </summary>
        private const string REPLACE_CRLF = "#*#";

        /// <summary>
        /// Snapshot of Name taken in the constructor, so it holds "GridControl" from
        /// InitializeComponent until ControlName is set; later Name changes do not update it.
        /// </summary>
        private string _ControlName = string.Empty;


        /// <summary>
        /// Shared header renderer; it is created after InitializeComponent, which is why
        /// OnBackColorChanged checks it for null.
        /// </summary>
        private XPTable.Renderers.FlatHeaderRenderer flatRenderer;

        /// <summary>
        /// Last settings object handed to DataString together with accepted data.
        /// </summary>
        private SpecialSetting _specialSetting;

        /// <summary>
        /// Single style object passed to every Cell that SetText and the ColumnType setter create;
        /// ColorRow1, ColorRow2 and the Font and ForeColor handlers edit this same object.
        /// </summary>
        private CellStyle cellStyleData = new CellStyle();

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The XPTable view; InitializeComponent binds columnModelGrid and tableModelGrid to it, so
        /// clearing or filling those models is what changes what it shows.
        /// </summary>
        private Table dataGridView;
        private ColumnModel columnModelGrid;
        private TableModel tableModelGrid;
        /// <summary>
        /// Holds the header background images, addressed one-based through HeaderImageIndex (0
        /// means none).
        /// </summary>
        private ImageList titleImageList;

        /// <summary>
        /// Costruttore
        /// </summary>
        public GridControl()
        {
            // Must run first: it creates dataGridView, both models and titleImageList, which every
            // later statement in the constructor uses.
            InitializeComponent();
            _ControlName = this.Name;
            // SupportsTransparentBackColor lets the control accept the semi-transparent BackColor
            // set below, and double buffering with all painting in WM_PAINT avoids flicker while
            // the grid repaints over that background.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // Non-selectable, so the control does not take focus when clicked.
            this.SetStyle(ControlStyles.Selectable, false);
            this.UpdateStyles();
            this.AutoScaleMode = AutoScaleMode.None;

            flatRenderer = new XPTable.Renderers.FlatHeaderRenderer();
            BorderStyle = BorderStyle.None;
            if (backImageIndex == -1)
            {
                backImageIndex = 0;
            }
            if (backImageIndex > 0)
            {
                flatRenderer.HeaderImage = titleImageList.Images[backImageIndex - 1];
            }
            // Header text is drawn bold, white and centred by the renderer, independent of the
            // grid's own HeaderFont set in InitializeComponent.
            flatRenderer.ForeColor = Color.White;
            flatRenderer.Font = new Font("Arial", SIZE_OF_FONT_GRID_HEADER, FontStyle.Bold);
            flatRenderer.Alignment = ColumnAlignment.Center;
            flatRenderer.Trimming = StringTrimming.Character;
            // Copies the current background; OnBackColorChanged keeps it in step from here on,
            // including the assignment a few lines below.
            flatRenderer.BackColor = this.BackColor;

            // Alpha 150 of 255 makes rows about 59% opaque; BackColor (light grey) and
            // AlternatingColor (white) give the two alternating row shades that ColorRow1 and
            // ColorRow2 expose.
            cellStyleData.BackColor = Color.FromArgb(TRANSPARENT_GRID_COLOR, 220, 220, 220);
            cellStyleData.AlternatingColor = Color.FromArgb(TRANSPARENT_GRID_COLOR, 255, 255, 255);
            cellStyleData.ForeColor = Color.Black;
            cellStyleData.Font = new Font("Arial", SIZE_OF_FONT_GRID_ROW, STYLE_OF_GRID_ROW);

            // Hands the renderer to the grid, so later edits to flatRenderer through the Header*
            // properties show without reassigning it.
            dataGridView.HeaderRenderer = flatRenderer;
            dataGridView.FullRowSelect = true;
            // Selection is semi-transparent black both with and without focus, so a selected row
            // looks the same whether or not the grid is active.
            dataGridView.SelectionBackColor = Color.FromArgb(TRANSPARENT_GRID_COLOR, 0, 0, 0);
            dataGridView.UnfocusedSelectionBackColor = Color.FromArgb(TRANSPARENT_GRID_COLOR, 0, 0, 0);
            dataGridView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            // Clone gives the grid and the control separate Font objects, so replacing or
            // disposing one does not affect the other.
            dataGridView.Font = (Font)this.Font.Clone();
            this.Font = (Font)this.Font.Clone();
            // Assigning this.ForeColor raises ForeColorChanged, whose handler copies the same
            // black into the grid and cell style again.
            this.ForeColor = dataGridView.ForeColor = cellStyleData.ForeColor;
            // Raises OnBackColorChanged; flatRenderer exists by now, so the header background
            // follows the new grey.
            this.BackColor = cellStyleData.BackColor;
            // The grid itself is transparent so the control's semi-transparent background shows
            // through between cells.
            dataGridView.BackColor = Color.Transparent;
            dataGridView.BorderStyle = BorderStyle.None;
            this.AutoScaleMode = AutoScaleMode.None;
            this.Margin = new Padding(0);

            // Subscribes to a static event, which keeps a reference to this control;
            // GridControl_Disposed removes the handler again.
            MLRuntime.MLRuntime.LanguageChanged += new MLRuntime.MLRuntime.LanguageChangedDelegate(ml_UpdateControls);
            this.Disposed += new EventHandler(GridControl_Disposed);
        }

        /// <summary>
        /// Nome del control
        /// </summary>
        [Browsable(true)]
        public string ControlName
        {
            // Plain stored value; nothing in the control reads it back.
            get { return _ControlName; }
            set { _ControlName = value; }
        }
        /// <summary>
        /// One-based header image index; 0 means no image, and HeaderImage resets it to 0 when an
        /// image is set directly.
        /// </summary>
        private int backImageIndex;
        /// <summary>
        /// Row count left by the last SetText, read by MaxHeight; the 60 rows the ColumnType setter
        /// appends afterwards are not counted.
        /// </summary>
        private int totalRowData;
        private ColumnType _ColumnType;
        /// <summary>
        /// Tipo di grid (AA)
        /// </summary>
        [Browsable(false), DefaultValue(GridType.RankFinish)]
        public GridType AARankType
        {
            // Same backing field as RankType but hidden from the property grid, so both names
            // always read and write one value.
            get { return _RankType; }
            set { _RankType = value; }
        }
        private GridType _RankType;
        /// <summary>
        /// Tipo di grid
        /// </summary>
        [Browsable(true), RefreshProperties(RefreshProperties.Repaint), DefaultValue(GridType.RankFinish)]
        public GridType RankType
        {
            get { return _RankType; }
            set
            {
                // Changing the type does not reload the grid; it decides which prefix DataString
                // accepts next and how many prefix characters SetText strips.
                _RankType = value;
            }
        }
        /// <summary>
        /// Posizione iniziale della classifica letta (Solo per le classifiche a squadre)
        /// </summary>
        [Browsable(true), DefaultValue(1)]
        public int StartRankPosition
        {
            // Rows before this data position are skipped by SetText; see the trace there.
            get { return _startRankPosition; }
            set { _startRankPosition = value; }
        }
        /// <summary>
        /// Tipo di grid
        /// </summary>
        [Browsable(true), RefreshProperties(RefreshProperties.Repaint), DefaultValue(ColumnType.Custom)]
        public ColumnType ColumnType
        {
            get
            {
                return _ColumnType;
            }
            set
            {

                // One candidate string per RankType; the Custom case leaves all three empty.
                string finishData = string.Empty;
                string intermediateData = string.Empty;
                string startListData = string.Empty;
                _ColumnType = value;
                switch (ColumnType)
                {

                    case ColumnType.SingleStart:
                    case ColumnType.GroupStart:
                        #region SingleStart

                        // Columns are cleared only when ControlsBlocked returns false, which
                        // happens when some ancestor's Name starts with "FormHost".
                        if (!ControlsBlocked())
                        {
                            columnModelGrid.Columns.Clear();
                        }


                        // An English UI culture picks English header captions; every other culture
                        // picks the other caption set below.
                        if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "en")
                        {
                            // The Yes/No prompt appears only under a "FormHost" ancestor; Yes
                            // loads ten sample athletes followed by empty rows, while No, or no
                            // such ancestor, loads the header and two alignment lines with no
                            // data.
                            if (!ControlsBlocked()
                                && MessageBox.Show(ml.ml_string(106, "Aggiungere celle di esempio?"), string.Empty, MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                // Layout of every preset string: the prefix, tab-separated
                                // captions, "#$#", a line of alignment codes per column (0 left, 1
                                // centre, 2 right), "#$#", a second code line that SetText skips,
                                // then one "#$#"-terminated data line per row.
                                finishData = "$STARTT0Rank\tNum\tTime\tGap\tName\tNat#$#2\t2\t2\t2\t0\t0#$#2\t2\t2\t2\t0\t0#$#1\t1\t5,00\t0,00\tATHELTE 1\tNAT#$#2\t2\t5,70\t+0,70\tATHELTE 2\tNAT#$#3\t3\t6,00\t+1,00\tATHELTE 3\tNAT#$#4\t4\t7,00\t+2,00\tATHELTE 4\tNAT#$#5\t5\t8,00\t+3,00\tATHELTE 5\tNAT#$#6\t6\t9,00\t+4,00\tATHELTE 6\tNAT#$#7\t7\t10,00\t+5,00\tATHELTE 7\tNAT#$#8\t8\t11,00\t+6,00\tATHELTE 8\tNAT#$#9\t9\t12,00\t+7,00\tATHELTE 9\tNAT#$#10\t10\t13,00\t+8,00\tATHELTE 10\tNAT#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t";
                                intermediateData = "$STARTT1Rank\tNum\tTime\tGap\tName\tNat#$#2\t2\t2\t2\t0\t0#$#2\t2\t2\t2\t0\t0#$#1\t1\t1,00\t0,00\tATHELTE 1\tNAT#$#2\t2\t2,00\t+1,00\tATHELTE 2\tNAT#$#3\t3\t3,00\t+2,00\tATHELTE 3\tNAT#$#4\t4\t4,00\t+3,00\tATHELTE 4\tNAT#$#5\t5\t5,00\t+4,00\tATHELTE 5\tNAT#$#6\t6\t6,00\t+5,00\tATHELTE 6\tNAT#$#7\t7\t7,00\t+6,00\tATHELTE 7\tNAT#$#8\t8\t8,00\t+7,00\tATHELTE 8\tNAT#$#9\t9\t9,00\t+8,00\tATHELTE 9\tNAT#$#10\t10\t10,00\t+9,00\tATHELTE 10\tNAT#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t";
                                startListData = "$STARTLOrder\tBib\tSurname\tName\tNat\tDiscipl.\tS\tCategory\tClub#$#2\t2\t0\t0\t0\t0\t0\t0\t0#$#2\t2\t0\t0\t0\t0\t0\t0\t0#$#1\t1\tATHELTE 1\t\tNAT\t\t \t\t#$#2\t2\tATHELTE 2\t\tNAT\t\t \t\t#$#3\t3\tATHELTE 3\t\tNAT\t\t \t\t#$#4\t4\tATHELTE 4\t\tNAT\t\t \t\t#$#5\t5\tATHELTE 5\t\tNAT\t\t \t\t#$#6\t6\tATHELTE 6\t\tNAT\t\t \t\t#$#7\t7\tATHELTE 7\t\tNAT\t\t \t\t#$#8\t8\tATHELTE 8\t\tNAT\t\t \t\t#$#9\t9\tATHELTE 9\t\tNAT\t\t \t\t#$#";
                            }
                            else
                            {
                                finishData = "$STARTT0Rank\tNum\tTime\tGap\tName\tNat#$#2\t2\t2\t2\t0\t0#$#2\t2\t2\t2\t0\t0#$#";
                                intermediateData = "$STARTT1Rank\tNum\tTime\tGap\tName\tNat#$#2\t2\t2\t2\t0\t0#$#2\t2\t2\t2\t0\t0#$#";
                                startListData = "$STARTLOrder\tBib\tSurname\tName\tNat\tDiscipl.\tS\tCategory\tClub#$#2\t2\t0\t0\t0\t0\t0\t0\t0#$#2\t2\t0\t0\t0\t0\t0\t0\t0#$#";
                            }
                        }
                        else
                        {
                            if (!ControlsBlocked()
                                && MessageBox.Show(ml.ml_string(106, "Aggiungere celle di esempio?"), string.Empty, MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                finishData = "$STARTT0Pos\tNum\tTempo\tDist.\tNome\tNaz#$#2\t2\t2\t2\t0\t0#$#2\t2\t2\t2\t0\t0#$#1\t1\t5,00\t0,00\tATHELTE 1\tNAT#$#2\t2\t5,70\t+0,70\tATHELTE 2\tNAT#$#3\t3\t6,00\t+1,00\tATHELTE 3\tNAT#$#4\t4\t7,00\t+2,00\tATHELTE 4\tNAT#$#5\t5\t8,00\t+3,00\tATHELTE 5\tNAT#$#6\t6\t9,00\t+4,00\tATHELTE 6\tNAT#$#7\t7\t10,00\t+5,00\tATHELTE 7\tNAT#$#8\t8\t11,00\t+6,00\tATHELTE 8\tNAT#$#9\t9\t12,00\t+7,00\tATHELTE 9\tNAT#$#10\t10\t13,00\t+8,00\tATHELTE 10\tNAT#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t";
                                intermediateData = "$STARTT1Pos\tNum\tTempo\tDist.\tNome\tNaz#$#2\t2\t2\t2\t0\t0#$#2\t2\t2\t2\t0\t0#$#1\t1\t1,00\t0,00\tATHELTE 1\tNAT#$#2\t2\t2,00\t+1,00\tATHELTE 2\tNAT#$#3\t3\t3,00\t+2,00\tATHELTE 3\tNAT#$#4\t4\t4,00\t+3,00\tATHELTE 4\tNAT#$#5\t5\t5,00\t+4,00\tATHELTE 5\tNAT#$#6\t6\t6,00\t+5,00\tATHELTE 6\tNAT#$#7\t7\t7,00\t+6,00\tATHELTE 7\tNAT#$#8\t8\t8,00\t+7,00\tATHELTE 8\tNAT#$#9\t9\t9,00\t+8,00\tATHELTE 9\tNAT#$#10\t10\t10,00\t+9,00\tATHELTE 10\tNAT#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t";
                                startListData = "$STARTLOrdine\tPett.\tCognome\tNome\tNaz\tDiscipl.\tS\tCategoria\tSocietà#$#2\t2\t0\t0\t0\t0\t0\t0\t0#$#2\t2\t0\t0\t0\t0\t0\t0\t0#$#1\t1\tATHELTE 1\t\tNAT\t\t \t\t#$#2\t2\tATHELTE 2\t\tNAT\t\t \t\t#$#3\t3\tATHELTE 3\t\tNAT\t\t \t\t#$#4\t4\tATHELTE 4\t\tNAT\t\t \t\t#$#5\t5\tATHELTE 5\t\tNAT\t\t \t\t#$#6\t6\tATHELTE 6\t\tNAT\t\t \t\t#$#7\t7\tATHELTE 7\t\tNAT\t\t \t\t#$#8\t8\tATHELTE 8\t\tNAT\t\t \t\t#$#9\t9\tATHELTE 9\t\tNAT\t\t \t\t#$#";
                            }
                            else
                            {
                                finishData = "$STARTT0Pos\tNum\tTempo\tDist.\tNome\tNaz#$#2\t2\t2\t2\t0\t0#$#2\t2\t2\t2\t0\t0#$#";
                                intermediateData = "$STARTT1Pos\tNum\tTempo\tDist.\tNome\tNaz#$#2\t2\t2\t2\t0\t0#$#2\t2\t2\t2\t0\t0#$#";
                                startListData = "$STARTLOrdine\tPett.\tCognome\tNome\tNaz\tDiscipl.\tS\tCategoria\tSocietà#$#2\t2\t0\t0\t0\t0\t0\t0\t0#$#2\t2\t0\t0\t0\t0\t0\t0\t0#$#";
                            }

                        }

                        #endregion
                        break;
                    // Same flow as the single and group start case, with a club column in the
                    // rankings and a start list that has no order or bib column.
                    case ColumnType.CronoBase:
                        #region ColumnType.CronoBase

                        // Same clearing rule as above: only under a "FormHost" ancestor.
                        if (!ControlsBlocked())
                        {
                            columnModelGrid.Columns.Clear();
                        }


                        if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "en")
                        {
                            if (!ControlsBlocked()
                                && MessageBox.Show(ml.ml_string(106, "Aggiungere celle di esempio?"), string.Empty, MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                finishData = "$STARTT0Rank\tNum\tTime\tGap\tName\tClub#$#2\t2\t2\t2\t0\t0#$#2\t2\t2\t2\t0\t0#$#1\t1\t5,00\t0,00\tATHELTE 1\tCLUB 1#$#2\t2\t6,00\t+1,00\tATHELTE 2\tCLUB 2#$#3\t3\t7,00\t+2,00\tATHELTE 3\tCLUB 3#$#4\t4\t8,00\t+3,00\tATHELTE 4\tCLUB 4#$#5\t5\t9,00\t+4,00\tATHELTE 5\tCLUB 5#$#6\t6\t10,00\t+5,00\tATHELTE 6\tCLUB 6#$#7\t7\t11,00\t+6,00\tATHELTE 7\tCLUB 7#$#8\t8\t12,00\t+7,00\tATHELTE 8\tCLUB 8#$#9\t9\t13,00\t+8,00\tATHELTE 9\tCLUB 9#$#10\t10\t14,00\t+9,00\tATHELTE 10\tCLUB 10#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t";
                                intermediateData = "$STARTT1Rank\tNum\tTime\tGap\tName\tClub#$#2\t2\t2\t2\t0\t0#$#2\t2\t2\t2\t0\t0#$#1\t3\t7:53:27,70\t0,00\tATHELTE 3\tCLUB 3#$#2\t4\t7:53:28,70\t+1,00\tATHELTE 4\tCLUB 4#$#3\t5\t7:53:29,70\t+2,00\tATHELTE 5\tCLUB 5#$#4\t6\t7:53:30,70\t+3,00\tATHELTE 6\tCLUB 6#$#5\t7\t7:53:31,70\t+4,00\tATHELTE 7\tCLUB 7#$#6\t8\t7:53:32,70\t+5,00\tATHELTE 8\tCLUB 8#$#7\t9\t7:53:33,70\t+6,00\tATHELTE 9\tCLUB 9#$#8\t10\t7:53:34,70\t+7,00\tATHELTE 10\tCLUB 10#$#9\t\t1,00\t+6:06:33,30\t\t#$#10\t2\t2,00\t+6:06:34,30\tATHELTE 2\tCLUB 2#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t";
                                startListData = "$STARTLSurname\tName\tNat\tS\tYear\tClub\tLa\tRefer.#$#0\t0\t0\t0\t0\t0\t2\t2#$#0\t0\t0\t0\t0\t0\t2\t2#$#ATHELTE 1\t\tNAT\t \t\tCLUB 1\t1\t#$#ATHELTE 2\t\tNAT\t \t\tCLUB 2\t2\t#$#ATHELTE 3\t\tNAT\t \t\tCLUB 3\t3\t#$#ATHELTE 4\t\tNAT\t \t\tCLUB 4\t4\t#$#ATHELTE 5\t\tNAT\t \t\tCLUB 5\t5\t#$#ATHELTE 6\t\tNAT\t \t\tCLUB 6\t6\t#$#ATHELTE 7\t\tNAT\t \t\tCLUB 7\t7\t#$#ATHELTE 8\t\tNAT\t \t\tCLUB 8\t8\t#$#ATHELTE 9\t\tNAT\t \t\tCLUB 9\t9\t#$#";
                            }
                            else
                            {
                                finishData = "$STARTT0Rank\tNum\tTime\tGap\tName\tClub#$#2\t2\t2\t2\t0\t0#$#2\t2\t2\t2\t0\t0#$#";
                                intermediateData = "$STARTT1Rank\tNum\tTime\tGap\tName\tClub#$#2\t2\t2\t2\t0\t0#$#2\t2\t2\t2\t0\t0#$#";
                                startListData = "$STARTLSurname\tName\tNat\tS\tYear\tClub\tLa\tRefer.#$#0\t0\t0\t0\t0\t0\t2\t2#$#0\t0\t0\t0\t0\t0\t2\t2#$#";
                            }
                        }
                        else
                        {
                            if (!ControlsBlocked()
                                && MessageBox.Show(ml.ml_string(106, "Aggiungere celle di esempio?"), string.Empty, MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                finishData = "$STARTT0Pos\tNum\tTempo\tDist.\tNome\tSocietà#$#2\t2\t2\t2\t0\t0#$#2\t2\t2\t2\t0\t0#$#1\t1\t5,00\t0,00\tATHELTE 1\tCLUB 1#$#2\t2\t6,00\t+1,00\tATHELTE 2\tCLUB 2#$#3\t3\t7,00\t+2,00\tATHELTE 3\tCLUB 3#$#4\t4\t8,00\t+3,00\tATHELTE 4\tCLUB 4#$#5\t5\t9,00\t+4,00\tATHELTE 5\tCLUB 5#$#6\t6\t10,00\t+5,00\tATHELTE 6\tCLUB 6#$#7\t7\t11,00\t+6,00\tATHELTE 7\tCLUB 7#$#8\t8\t12,00\t+7,00\tATHELTE 8\tCLUB 8#$#9\t9\t13,00\t+8,00\tATHELTE 9\tCLUB 9#$#10\t10\t14,00\t+9,00\tATHELTE 10\tCLUB 10#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t";
                                intermediateData = "$STARTT1Pos\tNum\tTempo\tDist.\tNome\tSocietà#$#2\t2\t2\t2\t0\t0#$#2\t2\t2\t2\t0\t0#$#1\t3\t7:53:27,70\t0,00\tATHELTE 3\tCLUB 3#$#2\t4\t7:53:28,70\t+1,00\tATHELTE 4\tCLUB 4#$#3\t5\t7:53:29,70\t+2,00\tATHELTE 5\tCLUB 5#$#4\t6\t7:53:30,70\t+3,00\tATHELTE 6\tCLUB 6#$#5\t7\t7:53:31,70\t+4,00\tATHELTE 7\tCLUB 7#$#6\t8\t7:53:32,70\t+5,00\tATHELTE 8\tCLUB 8#$#7\t9\t7:53:33,70\t+6,00\tATHELTE 9\tCLUB 9#$#8\t10\t7:53:34,70\t+7,00\tATHELTE 10\tCLUB 10#$#9\t\t1,00\t+6:06:33,30\t\t#$#10\t2\t2,00\t+6:06:34,30\tATHELTE 2\tCLUB 2#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t";
                                startListData = "$STARTLCognome\tNome\tNaz\tS\tAnno\tSocietà\tCo\tRifer.#$#0\t0\t0\t0\t0\t0\t2\t2#$#0\t0\t0\t0\t0\t0\t2\t2#$#ATHELTE 1\t\tNAT\t \t\tCLUB 1\t1\t#$#ATHELTE 2\t\tNAT\t \t\tCLUB 2\t2\t#$#ATHELTE 3\t\tNAT\t \t\tCLUB 3\t3\t#$#ATHELTE 4\t\tNAT\t \t\tCLUB 4\t4\t#$#ATHELTE 5\t\tNAT\t \t\tCLUB 5\t5\t#$#ATHELTE 6\t\tNAT\t \t\tCLUB 6\t6\t#$#ATHELTE 7\t\tNAT\t \t\tCLUB 7\t7\t#$#ATHELTE 8\t\tNAT\t \t\tCLUB 8\t8\t#$#ATHELTE 9\t\tNAT\t \t\tCLUB 9\t9\t#$#";
                            }
                            else
                            {
                                finishData = "$STARTT0Pos\tNum\tTempo\tDist.\tNome\tSocietà#$#2\t2\t2\t2\t0\t0#$#2\t2\t2\t2\t0\t0#$#";
                                intermediateData = "$STARTT1Pos\tNum\tTempo\tDist.\tNome\tSocietà#$#2\t2\t2\t2\t0\t0#$#2\t2\t2\t2\t0\t0#$#";
                                startListData = "$STARTLCognome\tNome\tNaz\tS\tAnno\tSocietà\tCo\tRifer.#$#0\t0\t0\t0\t0\t0\t2\t2#$#0\t0\t0\t0\t0\t0\t2\t2#$#";
                            }
                        }

                        #endregion
                        break;
                    // Horse riding layout: rankings add penalty, horse and club columns, and the
                    // start list gains horse and year columns.
                    case ColumnType.Ippica:
                        #region ColumnType.Ippica

                        if (!ControlsBlocked())
                        {
                            columnModelGrid.Columns.Clear();
                        }


                        if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "en")
                        {
                            if (!ControlsBlocked()
                                && MessageBox.Show(ml.ml_string(106, "Aggiungere celle di esempio?"), string.Empty, MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                finishData = "$STARTT0Rank\tNum\tPen\tTime\tName\tNat\tHorse\tClub#$#2\t2\t2\t2\t0\t0\t0\t0#$#2\t2\t2\t2\t0\t0\t0\t0#$#1\t1\t1\t31,00\tATHELTE 1\tNAT\tHORSE 1\t#$#2\t2\t2\t32,00\tATHELTE 2\tNAT\tHORSE 2\t#$#3\t3\t3\t33,00\tATHELTE 3\tNAT\tHORSE 3\t#$#4\t4\t4\t34,00\tATHELTE 4\tNAT\tHORSE 4\t#$#5\t5\t5\t35,00\tATHELTE 5\tNAT\tHORSE 5\t#$#6\t6\t6\t36,00\tATHELTE 6\tNAT\tHORSE 6\t#$#7\t7\t7\t37,00\tATHELTE 7\tNAT\tHORSE 7\t#$#8\t8\t8\t38,00\tATHELTE 8\tNAT\tHORSE 8\t#$#9\t9\t9\t39,00\tATHELTE 9\tNAT\tHORSE 9\t#$#10\t10\t10\t40,00\tATHELTE 10\tNAT\tHORSE 10\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t";
                                intermediateData = "$STARTT1Rank\tNum\tPen\tTime\tName\tNat\tHorse\tClub#$#2\t2\t2\t2\t0\t0\t0\t0#$#2\t2\t2\t2\t0\t0\t0\t0#$#1\t1\t0\t5,00\tATHELTE 1\tNAT\tHORSE 1\t#$#2\t2\t0\t5,70\tATHELTE 2\tNAT\tHORSE 2\t#$#3\t3\t0\t6,00\tATHELTE 3\tNAT\tHORSE 3\t#$#4\t4\t0\t7,00\tATHELTE 4\tNAT\tHORSE 4\t#$#5\t5\t0\t8,00\tATHELTE 5\tNAT\tHORSE 5\t#$#6\t6\t0\t9,00\tATHELTE 6\tNAT\tHORSE 6\t#$#7\t7\t0\t10,00\tATHELTE 7\tNAT\tHORSE 7\t#$#8\t8\t0\t11,00\tATHELTE 8\tNAT\tHORSE 8\t#$#9\t9\t0\t12,00\tATHELTE 9\tNAT\tHORSE 9\t#$#10\t10\t0\t13,00\tATHELTE 10\tNAT\tHORSE 10\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t";
                                startListData = "$STARTLOrder\tBib\tSurname\tName\tNat\tHorse\tS\tYear\tCategory\tClub#$#2\t2\t0\t0\t0\t0\t0\t0\t0\t0#$#2\t2\t0\t0\t0\t0\t0\t0\t0\t0#$#1\t1\tATHELTE 1\t\tNAT\tHORSE 1\t \t\t\t#$#2\t2\tATHELTE 2\t\tNAT\tHORSE 2\t \t\t\t#$#3\t3\tATHELTE 3\t\tNAT\tHORSE 3\t \t\t\t#$#4\t4\tATHELTE 4\t\tNAT\tHORSE 4\t \t\t\t#$#5\t5\tATHELTE 5\t\tNAT\tHORSE 5\t \t\t\t#$#6\t6\tATHELTE 6\t\tNAT\tHORSE 6\t \t\t\t#$#7\t7\tATHELTE 7\t\tNAT\tHORSE 7\t \t\t\t#$#8\t8\tATHELTE 8\t\tNAT\tHORSE 8\t \t\t\t#$#9\t9\tATHELTE 9\t\tNAT\tHORSE 9\t \t\t\t#$#";
                            }
                            else
                            {
                                finishData = "$STARTT0Rank\tNum\tPen\tTime\tName\tNat\tHorse\tClub#$#2\t2\t2\t2\t0\t0\t0\t0#$#2\t2\t2\t2\t0\t0\t0\t0#$#";
                                intermediateData = "$STARTT1Rank\tNum\tPen\tTime\tName\tNat\tHorse\tClub#$#2\t2\t2\t2\t0\t0\t0\t0#$#2\t2\t2\t2\t0\t0\t0\t0#$#";
                                startListData = "$STARTLOrder\tBib\tSurname\tName\tNat\tHorse\tS\tYear\tCategory\tClub#$#2\t2\t0\t0\t0\t0\t0\t0\t0\t0#$#2\t2\t0\t0\t0\t0\t0\t0\t0\t0#$#";
                            }
                        }
                        else
                        {
                            if (!ControlsBlocked()
                                && MessageBox.Show(ml.ml_string(106, "Aggiungere celle di esempio?"), string.Empty, MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                finishData = "$STARTT0Pos\tNum\tPen\tTempo\tNome\tNaz\tCavallo\tSocietà#$#2\t2\t2\t2\t0\t0\t0\t0#$#2\t2\t2\t2\t0\t0\t0\t0#$#1\t1\t1\t31,00\tATHELTE 1\tNAT\tHORSE 1\t#$#2\t2\t2\t32,00\tATHELTE 2\tNAT\tHORSE 2\t#$#3\t3\t3\t33,00\tATHELTE 3\tNAT\tHORSE 3\t#$#4\t4\t4\t34,00\tATHELTE 4\tNAT\tHORSE 4\t#$#5\t5\t5\t35,00\tATHELTE 5\tNAT\tHORSE 5\t#$#6\t6\t6\t36,00\tATHELTE 6\tNAT\tHORSE 6\t#$#7\t7\t7\t37,00\tATHELTE 7\tNAT\tHORSE 7\t#$#8\t8\t8\t38,00\tATHELTE 8\tNAT\tHORSE 8\t#$#9\t9\t9\t39,00\tATHELTE 9\tNAT\tHORSE 9\t#$#10\t10\t10\t40,00\tATHELTE 10\tNAT\tHORSE 10\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t";
                                intermediateData = "$STARTT1Pos\tNum\tPen\tTempo\tNome\tNaz\tCavallo\tSocietà#$#2\t2\t2\t2\t0\t0\t0\t0#$#2\t2\t2\t2\t0\t0\t0\t0#$#1\t1\t0\t5,00\tATHELTE 1\tNAT\tHORSE 1\t#$#2\t2\t0\t5,70\tATHELTE 2\tNAT\tHORSE 2\t#$#3\t3\t0\t6,00\tATHELTE 3\tNAT\tHORSE 3\t#$#4\t4\t0\t7,00\tATHELTE 4\tNAT\tHORSE 4\t#$#5\t5\t0\t8,00\tATHELTE 5\tNAT\tHORSE 5\t#$#6\t6\t0\t9,00\tATHELTE 6\tNAT\tHORSE 6\t#$#7\t7\t0\t10,00\tATHELTE 7\tNAT\tHORSE 7\t#$#8\t8\t0\t11,00\tATHELTE 8\tNAT\tHORSE 8\t#$#9\t9\t0\t12,00\tATHELTE 9\tNAT\tHORSE 9\t#$#10\t10\t0\t13,00\tATHELTE 10\tNAT\tHORSE 10\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t#$#\t\t\t\t\t\t\t";
                                startListData = "$STARTLOrdine\tPett.\tCognome\tNome\tNaz\tCavallo\tS\tAnno\tCategoria\tSocietà#$#2\t2\t0\t0\t0\t0\t0\t0\t0\t0#$#2\t2\t0\t0\t0\t0\t0\t0\t0\t0#$#1\t1\tATHELTE 1\t\tNAT\tHORSE 1\t \t\t\t#$#2\t2\tATHELTE 2\t\tNAT\tHORSE 2\t \t\t\t#$#3\t3\tATHELTE 3\t\tNAT\tHORSE 3\t \t\t\t#$#4\t4\tATHELTE 4\t\tNAT\tHORSE 4\t \t\t\t#$#5\t5\tATHELTE 5\t\tNAT\tHORSE 5\t \t\t\t#$#6\t6\tATHELTE 6\t\tNAT\tHORSE 6\t \t\t\t#$#7\t7\tATHELTE 7\t\tNAT\tHORSE 7\t \t\t\t#$#8\t8\tATHELTE 8\t\tNAT\tHORSE 8\t \t\t\t#$#9\t9\tATHELTE 9\t\tNAT\tHORSE 9\t \t\t\t#$#";
                            }
                            else
                            {
                                finishData = "$STARTT0Pos\tNum\tPen\tTempo\tNome\tNaz\tCavallo\tSocietà#$#2\t2\t2\t2\t0\t0\t0\t0#$#2\t2\t2\t2\t0\t0\t0\t0#$#";
                                intermediateData = "$STARTT1Pos\tNum\tPen\tTempo\tNome\tNaz\tCavallo\tSocietà#$#2\t2\t2\t2\t0\t0\t0\t0#$#2\t2\t2\t2\t0\t0\t0\t0#$#";
                                startListData = "$STARTLOrdine\tPett.\tCognome\tNome\tNaz\tCavallo\tS\tAnno\tCategoria\tSocietà#$#2\t2\t0\t0\t0\t0\t0\t0\t0\t0#$#2\t2\t0\t0\t0\t0\t0\t0\t0\t0#$#";
                            }
                        }

                        #endregion
                        break;
                    // The sample swimming rankings use four columns, but the strings used without
                    // samples keep the six-column ranking layout.
                    case ColumnType.Nuoto:
                        #region ColumnType.Nuoto

                        if (!ControlsBlocked())
                        {
                            columnModelGrid.Columns.Clear();
                        }


                        if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "en")
                        {
                            if (!ControlsBlocked()
                                && MessageBox.Show(ml.ml_string(106, "Aggiungere celle di esempio?"), string.Empty, MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                finishData = "$STARTT0Rank\tName\tClub\tTime#$#2\t0\t0\t2#$#2\t0\t0\t2#$#1\tATHELTE 1\t\t5,0#$#2\tATHELTE 2\t\t5,7#$#3\tATHELTE 3\t\t6,0#$#4\tATHELTE 4\t\t7,0#$#5\tATHELTE 5\t\t8,0#$#6\tATHELTE 6\t\t9,0#$#7\tATHELTE 7\t\t10,0#$#8\tATHELTE 8\t\t11,0#$#9\tATHELTE 9\t\t12,0#$#10\tATHELTE 10\t\t13,0#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t";
                                intermediateData = "$STARTT1Rank\tName\tClub\tTime#$#2\t0\t0\t2#$#2\t0\t0\t2#$#1\tATHELTE 1\t\t1,0#$#2\tATHELTE 2\t\t2,0#$#3\tATHELTE 3\t\t3,0#$#4\tATHELTE 4\t\t4,0#$#5\tATHELTE 5\t\t5,0#$#6\tATHELTE 6\t\t6,0#$#7\tATHELTE 7\t\t7,0#$#8\tATHELTE 8\t\t8,0#$#9\tATHELTE 9\t\t9,0#$#10\tATHELTE 10\t\t10,0#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t";
                                startListData = "$STARTLSurname\tName\tNat\tS\tYear\tClub\tLa\tRefer.#$#0\t0\t0\t0\t0\t0\t2\t2#$#0\t0\t0\t0\t0\t0\t2\t2#$#ATHELTE 1\t\tNAT\t \t\t\t1\t#$#ATHELTE 2\t\tNAT\t \t\t\t2\t#$#ATHELTE 3\t\tNAT\t \t\t\t3\t#$#ATHELTE 4\t\tNAT\t \t\t\t4\t#$#ATHELTE 5\t\tNAT\t \t\t\t5\t#$#ATHELTE 6\t\tNAT\t \t\t\t6\t#$#ATHELTE 7\t\tNAT\t \t\t\t7\t#$#ATHELTE 8\t\tNAT\t \t\t\t8\t#$#ATHELTE 9\t\tNAT\t \t\t\t9\t#$#";
                            }
                            else
                            {
                                finishData = "$STARTT0Rank\tNum\tTime\tGap\tName\tNat#$#2\t2\t2\t2\t0\t0#$#2\t2\t2\t2\t0\t0#$#";
                                intermediateData = "$STARTT1Rank\tNum\tTime\tGap\tName\tNat#$#2\t2\t2\t2\t0\t0#$#2\t2\t2\t2\t0\t0#$#";
                                startListData = "$STARTLSurname\tName\tNat\tS\tYear\tClub\tLa\tRefer.#$#0\t0\t0\t0\t0\t0\t2\t2#$#0\t0\t0\t0\t0\t0\t2\t2#$#";
                            }
                        }
                        else
                        {
                            if (!ControlsBlocked()
                                && MessageBox.Show(ml.ml_string(106, "Aggiungere celle di esempio?"), string.Empty, MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                finishData = "$STARTT0Pos\tNome\tSocietà\tTempo#$#2\t0\t0\t2#$#2\t0\t0\t2#$#1\tATHELTE 1\t\t5,0#$#2\tATHELTE 2\t\t5,7#$#3\tATHELTE 3\t\t6,0#$#4\tATHELTE 4\t\t7,0#$#5\tATHELTE 5\t\t8,0#$#6\tATHELTE 6\t\t9,0#$#7\tATHELTE 7\t\t10,0#$#8\tATHELTE 8\t\t11,0#$#9\tATHELTE 9\t\t12,0#$#10\tATHELTE 10\t\t13,0#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t";
                                intermediateData = "$STARTT1Pos\tNome\tSocietà\tTempo#$#2\t0\t0\t2#$#2\t0\t0\t2#$#1\tATHELTE 1\t\t1,0#$#2\tATHELTE 2\t\t2,0#$#3\tATHELTE 3\t\t3,0#$#4\tATHELTE 4\t\t4,0#$#5\tATHELTE 5\t\t5,0#$#6\tATHELTE 6\t\t6,0#$#7\tATHELTE 7\t\t7,0#$#8\tATHELTE 8\t\t8,0#$#9\tATHELTE 9\t\t9,0#$#10\tATHELTE 10\t\t10,0#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t#$#\t\t\t";
                                startListData = "$STARTLCognome\tNome\tNaz\tS\tAnno\tSocietà\tCo\tRifer.#$#0\t0\t0\t0\t0\t0\t2\t2#$#0\t0\t0\t0\t0\t0\t2\t2#$#ATHELTE 1\t\tNAT\t \t\t\t1\t#$#ATHELTE 2\t\tNAT\t \t\t\t2\t#$#ATHELTE 3\t\tNAT\t \t\t\t3\t#$#ATHELTE 4\t\tNAT\t \t\t\t4\t#$#ATHELTE 5\t\tNAT\t \t\t\t5\t#$#ATHELTE 6\t\tNAT\t \t\t\t6\t#$#ATHELTE 7\t\tNAT\t \t\t\t7\t#$#ATHELTE 8\t\tNAT\t \t\t\t8\t#$#ATHELTE 9\t\tNAT\t \t\t\t9\t#$#";
                            }
                            else
                            {
                                finishData = "$STARTT0Pos\tNum\tTempo\tDist.\tNome\tNaz#$#2\t2\t2\t2\t0\t0#$#2\t2\t2\t2\t0\t0#$#";
                                intermediateData = "$STARTT1Pos\tNum\tTempo\tDist.\tNome\tNaz#$#2\t2\t2\t2\t0\t0#$#2\t2\t2\t2\t0\t0#$#";
                                startListData = "$STARTLCognome\tNome\tNaz\tS\tAnno\tSocietà\tCo\tRifer.#$#0\t0\t0\t0\t0\t0\t2\t2#$#0\t0\t0\t0\t0\t0\t2\t2#$#";
                            }
                        }

                        #endregion
                        break;
                    // Both types share one layout. The sample intermediate string has only header
                    // and alignment lines, so intermediate grids never get sample rows.
                    case ColumnType.Parallelo:
                    case ColumnType.Inseguimento:
                        if (!ControlsBlocked())
                        {
                            columnModelGrid.Columns.Clear();
                        }


                        if (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "en")
                        {
                            if (!ControlsBlocked()
                                && MessageBox.Show(ml.ml_string(106, "Aggiungere celle di esempio?"), string.Empty, MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                finishData = "$STARTT0Rank\tNum\tTime\tGap\tName\tNat#$#2\t2\t2\t2\t0\t0#$#2\t2\t2\t2\t0\t0#$#1\t1\t5,0\t0,0\tATHELTE 1\tNAT#$#2\t2\t5,7\t+0,7\tATHELTE 2\tNAT#$#3\t3\t6,0\t+1,0\tATHELTE 3\tNAT#$#4\t4\t7,0\t+2,0\tATHELTE 4\tNAT#$#5\t5\t8,0\t+3,0\tATHELTE 5\tNAT#$#6\t6\t9,0\t+4,0\tATHELTE 6\tNAT#$#7\t7\t10,0\t+5,0\tATHELTE 7\tNAT#$#8\t8\t11,0\t+6,0\tATHELTE 8\tNAT#$#9\t9\t12,0\t+7,0\tATHELTE 9\tNAT#$#10\t10\t13,0\t+8,0\tATHELTE 10\tNAT#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t#$#\t\t\t\t\t";
                                intermediateData = "$STARTT1Rank\tNum\tTime\tGap\tName\tNat#$#2\t2\t2\t2\t0\t0#$#2\t2\t2\t2\t0\t0#$#";
                                startListData = "$STARTLOrder\tBib\tSurname\tName\tNat\tDiscipl.\tS\tCategory\tClub#$#2\t2\t0\t0\t0\t0\t0\t0\t0#$#2\t2\t0\t0\t0\t0\t0\t0\t0#$#1\t1\tATHELTE 1\t\tNAT\t\t \t\t#$#2\t2\tATHELTE 2\t\tNAT\t\t \t\t#$#3\t3\tATHELTE 3\t\tNAT\t\t \t\t#$#4\t4\tATHELTE 4\t\tNAT\t\t \t\t#$#5\t5\tATHELTE 5\t\tNAT\t\t \t\t#$#6\t6\tATHELTE 6\t\tNAT\t\t \t\t#$#7\t7\tATHELTE 7\t\tNAT\t\t \t\t#$#8\t8\tATHELTE 8\t\tNAT\t\t \t\t#$#9\t9\tATHELTE 9\t\tNAT\t\t \t\t#$#";
                            }
                            else
                            {
                                finishData = "$STARTT0Rank\tName\tClub\tTime#$#2\t0\t0\t2#$#2\t0\t0\t2#$#";
                                intermediateData = "$STARTT1Rank\tName\tClub\tTime#$#2\t0\t0\t2#$#2\t0\t0\t2#$#";
                                startListData = "$STARTLOrder\tBib\tSurname\tName\tNat\tDiscipl.\tS\tCategory\tClub#$#2\t2\t0\t0\t0\t0\t0\t0\t0#$#2\t2\t0\t0\t0\t0\t0\t0\t0#$#";
                            }
                        }
                        else
                        {
                            if (!ControlsBlocked()
                                && MessageBox.Show(ml.ml_string(106, "Aggiungere celle di esempio?"), string.Empty, MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                finishData = "$STARTT0Pos\tNum\tTempo\tDist.\tNome\tNaz#$#2\t2\t2\t2\t0\t0#$#2\t2\t2\t2\t0\t0#$#1\t1\t5,0\t0,0\tATHELTE 1\tNAT#$#2\t2\t5,7\t+0,7\tATHELTE 2\tNAT#$#3\t3\t6,0\t+1,0\tATHELTE 3\tNAT#$#4\t4\t7,0\t+2,0\tATHELTE 4\tNAT#$#5\t5\t8,0\t+3,0\tATHELTE 5\tNAT#$#6\t6\t9,0\t+4,0\tATHELTE 6\tNAT#$#7\t7\t10,0\t+5,0\tATHELTE 7\tNAT#$#8\t8\t11,0\t+6,0\tATHELTE 8\tNAT#$#9\t9\t12,0\t+7,0\tATHELTE 9\tNAT#$#10\t10\t13,0\t+8,0\tATHELTE 10\tNAT#$#";
                                intermediateData = "$STARTT1Pos\tNum\tTempo\tDist.\tNome\tNaz#$#2\t2\t2\t2\t0\t0#$#2\t2\t2\t2\t0\t0#$#";
                                startListData = "$STARTLOrdine\tPett.\tCognome\tNome\tNaz\tDiscipl.\tS\tCategoria\tSocietà#$#2\t2\t0\t0\t0\t0\t0\t0\t0#$#2\t2\t0\t0\t0\t0\t0\t0\t0#$#1\t1\tATHELTE 1\t\tNAT\t\t \t\t#$#2\t2\tATHELTE 2\t\tNAT\t\t \t\t#$#3\t3\tATHELTE 3\t\tNAT\t\t \t\t#$#4\t4\tATHELTE 4\t\tNAT\t\t \t\t#$#5\t5\tATHELTE 5\t\tNAT\t\t \t\t#$#6\t6\tATHELTE 6\t\tNAT\t\t \t\t#$#7\t7\tATHELTE 7\t\tNAT\t\t \t\t#$#8\t8\tATHELTE 8\t\tNAT\t\t \t\t#$#9\t9\tATHELTE 9\t\tNAT\t\t \t\t#$#";
                            }
                            else
                            {
                                finishData = "$STARTT0Pos\tNome\tSocietà\tTempo#$#2\t0\t0\t2#$#2\t0\t0\t2#$#";
                                intermediateData = "$STARTT1Pos\tNome\tSocietà\tTempo#$#2\t0\t0\t2#$#2\t0\t0\t2#$#";
                                startListData = "$STARTLOrdine\tPett.\tCognome\tNome\tNaz\tDiscipl.\tS\tCategoria\tSocietà#$#2\t2\t0\t0\t0\t0\t0\t0\t0#$#2\t2\t0\t0\t0\t0\t0\t0\t0#$#";
                            }
                        }
                        break;
                    // Custom keeps whatever columns exist; the empty strings make SetText return
                    // without touching them.
                    case ColumnType.Custom:
                        break;
                }

                string str;
                // Picks the candidate that matches the current RankType; any type other than
                // finish or intermediate gets the start list string.
                if (RankType == GridType.RankFinish)
                {
                    str = finishData;
                }
                else if (RankType == GridType.RankIntermediate)
                {
                    str = intermediateData;
                }
                else
                {
                    str = startListData;
                }
                // Goes through the normal parser, so the preset behaves exactly like received
                // data; with an empty string SetText only resumes layout and refreshes.
                this.SetText(str);

                // Pads the grid with 60 blank rows, each with one empty cell per current column.
                // For Custom these are appended after whatever rows already exist, since nothing
                // above cleared them.
                for (int emptyRow = 0; emptyRow < 60; emptyRow++)
                {
                    Cell[] emptyCells = new Cell[columnModelGrid.Columns.Count];
                    for (int cnt = 0; cnt < columnModelGrid.Columns.Count; cnt++)
                    {
                        emptyCells[cnt] = new Cell("", cellStyleData);
                    }
                    tableModelGrid.Rows.Add(new Row(emptyCells));
                }
            }
        }
        /// <summary>
        /// Default 1 shows data from the first data line onward.
        /// </summary>
        private int _startRankPosition = 1;

        /// <summary>
        /// Ridimensionamento automatico delle colonne
        /// </summary>
        [Browsable(true)]
        public bool AutoColumnSize
        {
            get
            {
                // Passes straight through to the grid; InitializeComponent sets it to true.
                return dataGridView.AutoColumnSize;
            }
            set
            {
                dataGridView.AutoColumnSize = value;
            }
        }

        /// <summary>
        /// Colonne della griglia
        /// </summary>
        [Browsable(true)]
        public ColumnCollection Columns
        {
            get
            {
                // Returns the live collection, so changes made through it alter the grid directly
                // and become the captions the next SetText compares against.
                return columnModelGrid.Columns;
            }
        }

        /// <summary>
        /// Utilizzato per specificare un'immagine di sfondo dell'intestazione da una lista predefinita
        /// </summary>
        [Browsable(true), DefaultValue(0), RefreshProperties(RefreshProperties.Repaint)]
        public int HeaderImageIndex
        {
            get
            {
                return backImageIndex;
            }
            set
            {
                backImageIndex = value;
                // The index is one-based into titleImageList: index 2 shows Images[1]. Zero,
                // negative values, and values above the image count clear the header image.
                if (backImageIndex <= 0 || backImageIndex > titleImageList.Images.Count)
                {
                    flatRenderer.HeaderImage = null;
                }
                else
                {
                    flatRenderer.HeaderImage = titleImageList.Images[backImageIndex - 1];
                }
                // Invalidate forces the header to repaint with the new image right away.
                dataGridView.Invalidate();
            }
        }

        /// <summary>
        /// Immagine dell'intestazione
        /// </summary>
        [Browsable(true)]
        public Image HeaderImage
        {
            get
            {
                return flatRenderer.HeaderImage;
            }
            set
            {
                // Zeroing the index makes HeaderImageIndex read 0. A later HeaderVisible true
                // recomputes the image from that index and so clears an image set here.
                backImageIndex = 0;
                flatRenderer.HeaderImage = value;
            }
        }

        /// <summary>
        /// Font dell'intestazione
        /// </summary>
        [Browsable(true)]
        public Font HeaderFont
        {
            get
            {
                return flatRenderer.Font;
            }
            set
            {
                // Edits the renderer's font, which is what draws the header captions.
                flatRenderer.Font = value;
            }
        }

        /// <summary>
        /// Altezza dell'intestazione
        /// </summary>
        [Browsable(true)]
        public int HeaderHeight
        {
            get
            {
                // Stored on the column model; HeaderVisible restores the default value when this
                // is 0.
                return columnModelGrid.HeaderHeight;
            }
            set
            {
                columnModelGrid.HeaderHeight = value;
            }
        }

        /// <summary>
        /// Colore del font dell'intestazione
        /// </summary>
        [Browsable(true)]
        public Color HeaderForeColor
        {
            get
            {
                // Header text colour lives on the renderer, separate from the cell ForeColor.
                return flatRenderer.ForeColor;
            }
            set
            {
                flatRenderer.ForeColor = value;
            }
        }

        /// <summary>
        /// Read by MaxHeight to decide whether the header height counts.
        /// </summary>
        private bool headerVisible = true;

        /// <summary>
        /// Imposta o restituisce la visibilità dell'intestazione
        /// </summary>
        [Browsable(true), DefaultValue(true)]
        public bool HeaderVisible
        {
            get { return headerVisible; }
            set
            {
                // Acts only on an actual change, so setting the same value twice does not
                // re-derive the header image.
                if (headerVisible != value)
                {
                    headerVisible = value;
                    if (headerVisible)
                    {
                        // Same one-based lookup as HeaderImageIndex; an out-of-range index leaves
                        // the header without an image.
                        if (backImageIndex <= 0 || backImageIndex > titleImageList.Images.Count)
                        {
                            flatRenderer.HeaderImage = null;
                        }
                        else
                        {
                            flatRenderer.HeaderImage = titleImageList.Images[backImageIndex - 1];
                        }
                        // A height of 0 would keep the header invisible even with a visible style,
                        // so the library default is restored.
                        if (HeaderHeight == 0)
                        {
                            HeaderHeight = ColumnModel.DefaultHeaderHeight;
                        }
                        dataGridView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
                    }
                    else
                    {
                        // Hiding removes both the image and the header row; the image comes back
                        // from backImageIndex when the header is shown again.
                        flatRenderer.HeaderImage = null;
                        dataGridView.HeaderStyle = ColumnHeaderStyle.None;
                    }
                }
            }
        }

        /// <summary>
        /// Altezza delle righe
        /// </summary>
        [Browsable(true)]
        public int RowHeight
        {
            get
            {
                // Stored on the table model; MaxHeight reads the row height from the grid instead.
                return (tableModelGrid.RowHeight);
            }
            set
            {
                tableModelGrid.RowHeight = value;
            }
        }

        /// <summary>
        /// Layout immagine di sfondo
        /// </summary>
        [Browsable(true)]
        public ImageLayout ImageLayout
        {
            get
            {
                return dataGridView.BackgroundImageLayout;
            }
            set
            {
                dataGridView.BackgroundImageLayout = value;
            }
        }

        /// <summary>
        /// Immagine dello sfondo
        /// </summary>
        [Browsable(true)]
        public Image Image
        {
            get
            {
                return (dataGridView.BackgroundImage);
            }
            set
            {
                dataGridView.BackgroundImage = value;
            }
        }

        /// <summary>
        /// Colore delle righe di indice pari
        /// </summary>
        [Browsable(true)]
        public Color ColorRow1
        {
            get
            {
                // Changes the shared cell style; rows created later receive the same object.
                return cellStyleData.BackColor;

            }
            set
            {
                cellStyleData.BackColor = value;
            }
        }

        /// <summary>
        /// Colore delle righe di indice dispari
        /// </summary>
        [Browsable(true)]
        public Color ColorRow2
        {
            get
            {
                // The alternating shade applied by the shared cell style.
                return cellStyleData.AlternatingColor;
            }
            set
            {
                cellStyleData.AlternatingColor = value;
            }
        }

        /// <summary>
        /// Altezza massima che assume un control alle sue massime dimensioni
        /// </summary>
        [Browsable(false)]
        public int MaxHeight
        {
            get
            {
                // Leaves room for five extra rows beyond the data. Example: 12 rows of height 20
                // with a visible 25-pixel header gives (12 + 5) * 20 + 25 = 365.
                return (totalRowData + 5) * (dataGridView.RowHeight)
                    + (headerVisible ? dataGridView.HeaderHeight : 0);
            }
        }

        /// <summary>
        /// Imposta se si usa il background del padre
        /// </summary>
        [Browsable(true), RefreshProperties(RefreshProperties.All), DefaultValue(false)]
        public bool DefaultBackGround
        {
            // Forwarded to the grid as is.
            get { return dataGridView.DefaultBackground; }
            set { dataGridView.DefaultBackground = value; }
        }


        /// <summary>
        /// Indica se il control partecipa a operazioni di gruppo come la cancellazione
        /// </summary>
        [Browsable(false), DefaultValue(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool BlockControl
        {
            // When true, SetText never rebuilds columns and only replaces the rows.
            get { return _blockControl; }
            set { _blockControl = value; }
        }
        private bool _blockControl = false;

        /// <summary>
        /// Restituisce una stringa rappresentante il tipo di classifica
        /// </summary>
        /// <returns>stringa che rappresenta il tipo di classifica</returns>
        public string GetRankTypeString()
        {
            // Returns the ml.ml_string(76/77/78, …) text for the current type;
            // SetRankTypeFromString compares against the same calls, so the two round-trip.
            if (RankType == GridType.RankFinish)
            {
                return ml.ml_string(76, "Classifica Arrivo");
            }
            else if (RankType == GridType.RankIntermediate)
            {
                return ml.ml_string(77, "Classifica Intermedio");
            }
            else
            {
                return ml.ml_string(78, "Lista di partenza");
            }
        }
        /// <summary>
        /// Imposta il tipo di griglia da una stringa
        /// </summary>
        /// <param name="rankType">stringa che indica il tipo di griglia</param>
        public void SetRankTypeFromString(string rankType)
        {
            // Any string that matches neither of the first two texts, including an empty one,
            // selects StartList.
            if (rankType == ml.ml_string(76, "Classifica Arrivo"))
            {
                RankType = GridType.RankFinish;
                return;
            }
            if (rankType == ml.ml_string(77, "Classifica Intermedio"))
            {
                RankType = GridType.RankIntermediate;
                return;
            }
            RankType = GridType.StartList;
        }

        /// <summary>
        /// Restituisce una stringa rappresentante il tipo di classifica
        /// </summary>
        /// <returns>stringa che rappresenta il tipo di classifica</returns>
        public string GetColumnTypeString()
        {
            // Maps each ColumnType to its ml.ml_string text; unknown values fall back to the
            // Custom text.
            switch (ColumnType)
            {
                case ColumnType.Custom:
                    return ml.ml_string(107, "Custom");
                case ColumnType.SingleStart:
                    return ml.ml_string(113, "Partenze Singole Default");
                case ColumnType.GroupStart:
                    return ml.ml_string(108, "Partenze a Gruppi Default");
                case ColumnType.CronoBase:
                    return ml.ml_string(109, "Cronometro Base Default");
                case ColumnType.Ippica:
                    return ml.ml_string(110, "Equitazione Default");
                case ColumnType.Nuoto:
                    return ml.ml_string(111, "Nuoto Default");
                case ColumnType.Inseguimento:
                    return ml.ml_string(112, "Inseguimento Default");
                case ColumnType.Parallelo:
                    return ml.ml_string(114, "Parallelo Default");
                default:
                    return ml.ml_string(107, "Custom");
            }
        }
        /// <summary>
        /// Imposta il tipo di griglia da una stringa
        /// </summary>
        /// <param name="columnType">stringa che indica il tipo di griglia</param>
        public void SetColumnTypeFromString(string columnType)
        {
            // Each match runs the full ColumnType setter, including column clearing, the sample
            // prompt and the 60 padding rows. A string that matches nothing leaves ColumnType
            // unchanged.
            if (columnType == ml.ml_string(107, "Custom"))
            {
                ColumnType = ColumnType.Custom;
                return;
            }
            if (columnType == ml.ml_string(113, "Partenze Singole Default"))
            {
                ColumnType = ColumnType.SingleStart;
                return;
            }
            if (columnType == ml.ml_string(108, "Partenze a Gruppi Default"))
            {
                ColumnType = ColumnType.GroupStart;
                return;
            }
            if (columnType == ml.ml_string(109, "Cronometro Base Default"))
            {
                ColumnType = ColumnType.CronoBase;
                return;
            }
            if (columnType == ml.ml_string(110, "Equitazione Default"))
            {
                ColumnType = ColumnType.Ippica;
                return;
            }
            if (columnType == ml.ml_string(111, "Nuoto Default"))
            {
                ColumnType = ColumnType.Nuoto;
                return;
            }
            if (columnType == ml.ml_string(112, "Inseguimento Default"))
            {
                ColumnType = ColumnType.Inseguimento;
                return;
            }
            if (columnType == ml.ml_string(114, "Parallelo Default"))
            {
                ColumnType = ColumnType.Parallelo;
                return;
            }
        }
        private bool IsRowTextVoid(int index, int row, int col)
        {
            // True when the cell at row, col has empty text; the indexer is used directly, so row
            // and col must be in range.
            return tableModelGrid[row, col].Text == string.Empty;
        }

        /// <summary>
        /// Writes text and stores index in the cell's Tag; a row of -1 is ignored.
        /// </summary>
        private void RowText(int index, int row, int col, string text)
        {
            if (row == -1)
            {
                return;
            }
            tableModelGrid[row, col].Text = text;
            tableModelGrid[row, col].Tag = index;
        }
        private void RowText(int index, int col, string text)
        {
            // Targets the last row; on an empty table this is -1 and nothing is written.
            int row = (tableModelGrid.Rows.Count - 1);
            if (row == -1)
            {
                return;
            }
            tableModelGrid[row, col].Text = text;
            tableModelGrid[row, col].Tag = index;
        }
        private void DisegnaColonneLista()
        {
            // Resets columns, rows and Header, then leaves a single right-aligned "#" column.
            columnModelGrid.Columns.Clear();
            tableModelGrid.Rows.Clear();
            Header.Clear();
            InsertCol("#", ColumnAlignment.Right);
        }
        private string CellValue(int col)
        {
            // Reads from the last row, so at least one row must exist.
            return tableModelGrid[tableModelGrid.Rows.Count - 1, col].Text;
        }

        /// <summary>
        /// Caption list that is cleared together with the columns by DisegnaColonneLista and
        /// ClearDataGrid(true).
        /// </summary>
        public List<string> Header = new List<string>();
        private int InsertCol(string str, ColumnAlignment alignment)
        {
            // Alignment and trimming are set on the last column, which assumes Add appends at the
            // end; the returned value is Add's result.
            int colnewest = columnModelGrid.Columns.Add(new TextColumn(str));
            columnModelGrid.Columns[columnModelGrid.Columns.Count - 1].Alignment = alignment;
            columnModelGrid.Columns[columnModelGrid.Columns.Count - 1].Trimming = StringTrimming.None;
            return colnewest;
        }

        /// <summary>
        /// Svuota la griglia
        /// </summary>
        public void ClearDataGrid(bool clearAllGrid)
        {
            // Rows are always removed; columns and Header go only when clearAllGrid is true.
            tableModelGrid.Rows.Clear();
            if (clearAllGrid)
            {
                columnModelGrid.Columns.Clear();
                tableModelGrid.Rows.Clear();
                Header.Clear();
            }
            // Scroll positions go back to the top-left so the next data is not shown part-way
            // scrolled.
            dataGridView.hScrollBar.Value = 0;
            dataGridView.vScrollBar.Value = 0;
            dataGridView.Invalidate();
        }

        /// <summary>
        /// Effettua lo spostamento del control griglia sul valore selezionato
        /// </summary>
        /// <param name="value">Elemento selezionato</param>
        public void EnsureVisibleValue(int value, int colDato)
        {
            int val;
            // Scans rows in order and scrolls to the first one whose colDato cell parses as an int
            // equal to value. Non-numeric cells are skipped, and with no match nothing moves.
            for (int i = 0; i < tableModelGrid.Rows.Count; i++)
            {
                if (int.TryParse(tableModelGrid[i, colDato].Text, out val))
                {
                    if (val == value)
                    {
                        dataGridView.EnsureVisible(i, 0);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Restituisce la larghezza delle colonne
        /// </summary>
        /// <returns>Vettore con le larghezze delle colonne</returns>
        public int[] ColsWidth()
        {
            // Returns a new array, one width per column in column order; an empty column model
            // gives an empty array.
            int[] widths = new int[columnModelGrid.Columns.Count];
            for (int i = 0; i < columnModelGrid.Columns.Count; i++)
            {
                widths[i] = columnModelGrid.Columns[i].Width;
            }
            return widths;
        }

        /// <summary>
        /// Effettua una lettura dati dalla rete
        /// </summary>
        /// <param name="data">Dati letti</param>
        /// <param name="datas">Array lista di stringhe</param>
        /// <param name="specialSetting">Preferenze</param>
        public void DataString(string data, List<string> datas, SpecialSetting specialSetting)
        {
            // Strings shorter than the 8-character ranking prefix are dropped, so even a bare
            // "$STARTL" header-only string is ignored here.
            if (data.Length < 8) return;

            // Accepts data only when its prefix belongs to the current RankType: "$STARTT0" for
            // finish, "$STARTT1" for intermediate, "$STARTL" for start list. Anything else is
            // ignored without changing the grid or the stored settings.
            if ((RankType == GridType.RankFinish && data.StartsWith("$STARTT0"))
                || (RankType == GridType.RankIntermediate && data.StartsWith("$STARTT1"))
                || (RankType == GridType.StartList && data.StartsWith("$STARTL")))
            {
                _specialSetting = specialSetting;
                SetText(data);
            }
        }

        /// <summary>
        /// Restituesce il layout dell'immagine in formato descrittivo
        /// </summary>
        /// <returns>layout immagine</returns>
        public string GetImageLayoutString()
        {
            // Stretch and Zoom have their own texts; every other layout, such as Tile or Center,
            // reports the "Normale" text.
            if (dataGridView.BackgroundImageLayout == ImageLayout.Stretch)
            {
                return ml.ml_string(73, "Stretch");
            }
            if (dataGridView.BackgroundImageLayout == ImageLayout.Zoom)
            {
                return ml.ml_string(74, "Zoom");
            }
            return ml.ml_string(75, "Normale");
        }

        /// <summary>
        /// Imposta il layout dell'immagine di sfondo da una stringa descrittiva
        /// </summary>
        /// <param name="layout">stringa che rappresenta il layout</param>
        public void SetImageLayoutFromString(string layout)
        {
            // Unmatched text selects None, mirroring the fallback in GetImageLayoutString; each
            // branch refreshes so the change is visible at once.
            if (layout == ml.ml_string(73, "Stretch"))
            {
                dataGridView.BackgroundImageLayout = ImageLayout.Stretch;
                this.Refresh();
            }
            else if (layout == ml.ml_string(74, "Zoom"))
            {
                dataGridView.BackgroundImageLayout = ImageLayout.Zoom;
                this.Refresh();
            }
            else
            {
                dataGridView.BackgroundImageLayout = ImageLayout.None;
                this.Refresh();
            }
        }
        /// <summary>
        /// Imposta le stringa da visualizzare nella grid
        /// </summary>
        /// <param name="data">stringa</param>
        public void SetText(string data)
        {
            // Off the UI thread the call is queued with BeginInvoke and returns immediately, so
            // parsing happens later and the caller cannot rely on the grid being updated on
            // return.
            if (this.InvokeRequired)
            {
                SetTextCallback d = new SetTextCallback(SetText);
                this.BeginInvoke(d, new object[] { data });
                return;
            }

            List<string> datas = new List<string>();

            bool disegnaColonne = false;
            // Empty input leaves columns and rows as they are and only resumes layout and
            // refreshes.
            if (data == string.Empty)
            {
                this.dataGridView.ResumeLayout();
                this.dataGridView.Refresh();
                return;
            }

            try
            {
                // Prefix length follows _RankType, not the string itself: "$STARTL" is 7
                // characters and "$STARTT0"/"$STARTT1" are 8. A string whose prefix belongs to
                // another type therefore loses the wrong number of characters.
                if (_RankType == GridType.StartList)
                {
                    data = data.Substring(7);
                }
                else
                {
                    data = data.Substring(8);
                }
                // After this, lines are separated by '\n' and fields by '\t', so Split yields one
                // flat token list, each line's fields in order.
                data = data.Replace(SEPARATOR_CHAR, "\n");
                datas.InsertRange(0, data.Split('\n', '\t'));
                // Layout stays suspended until one of the ResumeLayout calls below, which every
                // exit path reaches.
                dataGridView.SuspendLayout();
            }
            catch
            {
                // Reached when the string is shorter than the prefix to cut, for example "$START"
                // given directly; the grid keeps its content.
                this.dataGridView.ResumeLayout();
                this.dataGridView.Refresh();
                return;
            }

            // Current captions in the escaped token form, used to decide whether the incoming
            // header matches the existing columns.
            List<string> strColumnHeader = new List<string>(columnModelGrid.Columns.Count);
            int intTabCount = 0;

            try
            {
                for (int i = 0; i < columnModelGrid.Columns.Count; i++)
                {
                    strColumnHeader.Add(columnModelGrid.Columns[i].Text.Replace("\n", REPLACE_CRLF));
                }

                if (data != string.Empty)
                {
                    // Walks only the header line: it stops at the first '\r' or '\n', and each tab
                    // compares the token before it with the caption at the same position.
                    foreach (char c in data)
                    {
                        if (c == '\r')
                        {
                            break;
                        }

                        if (c == '\t')
                        {
                            if (c == '\0')
                            {
                                break;
                            }
                            if (intTabCount < strColumnHeader.Count)
                            {
                                // The index advances even on a mismatch, so intTabCount ends as
                                // the number of tabs examined.
                                if (strColumnHeader[intTabCount] == datas[intTabCount++].Trim())
                                {
                                    continue;
                                }
                            }
                            // With a preset ColumnType and existing columns, a mismatch stops the
                            // scan without setting the flag here; the count check below can still
                            // request a rebuild.
                            if (ColumnType != ColumnType.Custom && strColumnHeader.Count != 0)
                            {
                                break;
                            }
                            // Custom types, or a grid with no columns yet, rebuild on the first
                            // mismatch or when there are more header fields than columns.
                            disegnaColonne = true;
                            break;
                        }
                        else if (c == '\n')
                        {
                            break;
                        }
                    }
                }
            }
            catch { }

            // caso in cui non è stata trovata alcuna intestazione
            if (intTabCount > 0 && intTabCount != strColumnHeader.Count - 2)
            {
                disegnaColonne = true;
            }

            // BlockControl overrides every rebuild decision, so incoming captions are then ignored
            // and only rows change.
            if (_blockControl)
            {
                disegnaColonne = false;
            }

            if (disegnaColonne)
            {
                columnModelGrid.Columns.Clear();
            }

            // Rows are always replaced, whether or not columns are rebuilt.
            tableModelGrid.Rows.Clear();

            try
            {
                if (data != string.Empty)
                {
                    // Line numbers count after the prefix: 0 is captions, 1 is alignment codes, 2
                    // is a second code line that is skipped, and 3 onward are data lines.
                    int lineCount = 0;  // 0 intestazione, 1 allineamenti, > 1 tabella dati
                    int colCount = 0;
                    // Restarts the token index, since the walk below consumes datas from the first
                    // token again.
                    intTabCount = 0;
                    Cell[] vetCell = null;
                    for (int i = 0; i < data.Length; ++i)
                    {
                        char c = data[i];
                        if (c == '\r')
                        {
                            break;
                        }

                        // A field starts at the first character of a line (colCount 0) or at each
                        // tab, and each field start consumes exactly one token, which keeps the
                        // character walk and datas aligned.
                        if ((colCount == 0) || (c == '\t'))
                        {
                            if (c == '\0')
                            {
                                break;
                            }

                            if (lineCount == 0)
                            {
                                if (disegnaColonne)
                                {
                                    // Rebuilt captions restore escaped newlines and are trimmed;
                                    // these columns trim text by character, unlike those made by
                                    // InsertCol.
                                    columnModelGrid.Columns.Add(new TextColumn(datas[intTabCount++].Replace(REPLACE_CRLF, "\n").Trim()));
                                    columnModelGrid.Columns[columnModelGrid.Columns.Count - 1].Trimming = StringTrimming.Character;
                                }
                                else
                                {
                                    ++intTabCount;
                                }
                            }
                            else if (lineCount == 1)
                            {
                                if (disegnaColonne)
                                {
                                    try
                                    {
                                        // Codes 0, 1 and 2 map to left, centre and right. Other
                                        // numbers, or text that does not parse (caught below),
                                        // leave that column's default alignment. A line of "2 2 2
                                        // 2 0 0" right-aligns the first four columns and
                                        // left-aligns the last two.
                                        int alignmentCode = Convert.ToInt32(datas[intTabCount++]);
                                        switch (alignmentCode)
                                        {
                                            case 0:
                                                columnModelGrid.Columns[colCount].Alignment = ColumnAlignment.Left;
                                                break;
                                            case 1:
                                                columnModelGrid.Columns[colCount].Alignment = ColumnAlignment.Center;
                                                break;
                                            case 2:
                                                columnModelGrid.Columns[colCount].Alignment = ColumnAlignment.Right;
                                                break;
                                        }
                                    }
                                    catch { }
                                }
                                else
                                {
                                    ++intTabCount;
                                }
                            }
                            else if (lineCount == 2)
                            {
                                // The second code line only consumes its tokens.
                                ++intTabCount;      // numero minimo colonne in termini di intestazione - apici
                            }

                            else
                            {
                                if ((lineCount - 1) > _startRankPosition)
                                {
                                    if (colCount == 0)
                                    {
                                        // One new row per shown line, with an empty cell for every
                                        // current column, so short lines leave trailing cells
                                        // blank.
                                        vetCell = new Cell[columnModelGrid.Columns.Count];
                                        for (int cnt = 0; cnt < columnModelGrid.Columns.Count; cnt++)
                                        {
                                            vetCell[cnt] = new Cell("", cellStyleData);
                                        }
                                        tableModelGrid.Rows.Add(new Row(vetCell));
                                        if (c == '\t')
                                        {
                                            // When a line starts with a tab, its first field is
                                            // empty. Stepping back makes that empty token be
                                            // consumed now and the same tab be read again as the
                                            // start of the second field. For "\t5,0", cell 0 stays
                                            // empty and cell 1 gets "5,0".
                                            --i;
                                        }
                                    }
                                    // Fields beyond the column count and empty tokens only advance
                                    // the index, so extra fields are dropped and empty ones leave
                                    // the cell blank.
                                    if ((colCount < columnModelGrid.Columns.Count) && (datas[intTabCount].Length > 0))
                                    {
                                        vetCell[colCount].Text = datas[intTabCount++].Trim();
                                    }
                                    else
                                    {
                                        ++intTabCount;
                                    }
                                }
                                else
                                {
                                    // Lines before StartRankPosition still consume their tokens so
                                    // later lines stay aligned.
                                    ++intTabCount;
                                }
                            }
                            ++colCount;
                        }
                        else if (c == '\n')
                        {
                            // The newline that ends the caption line adds the 4000-pixel filler
                            // column when columns are being rebuilt; the header check above relies
                            // on it.
                            if (lineCount == 0)
                            {
                                if (disegnaColonne)
                                {
                                    columnModelGrid.Columns.Add(new TextColumn(string.Empty));
                                    columnModelGrid.Columns[columnModelGrid.Columns.Count - 1].Width = 4000;
                                }
                            }
                            colCount = 0;
                            ++lineCount;
                        }
                    }
                }
            }
            catch
            {
                // pare che il dato non sia valido
            }
            // Snapshot used by MaxHeight.
            totalRowData = tableModelGrid.Rows.Count;
            this.dataGridView.ResumeLayout();
            this.dataGridView.Refresh();
            // ColumnChanged fires only when the columns were rebuilt, not on every data update.
            if (disegnaColonne)
            {
                OnColumnChanged(new EventArgs());
            }
        }

        /// <summary>
        /// Raises the DataChanged event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected virtual void OnDataChanged(EventArgs e)
        {
            // Raised with this control as sender only when at least one handler is attached.
            if (DataChanged != null)
            {
                DataChanged(this, e);
            }
        }

        /// <summary>
        /// Raises the RowChanged event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected virtual void OnRowChanged(EventArgs e)
        {
            // Same null-guarded raise as OnDataChanged, for the RowChanged event.
            if (RowChanged != null)
            {
                RowChanged(this, e);
            }
        }

        /// <summary>
        /// Raises the ColumnChanged event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected virtual void OnColumnChanged(EventArgs e)
        {
            // Same null-guarded raise, used by SetText after a column rebuild.
            if (ColumnChanged != null)
            {
                ColumnChanged(this, e);
            }
        }
        /// <summary>
        /// Gestisce i cambiamenti del font
        /// </summary>
        /// <param name="sender">Mittente evento</param>
        /// <param name="e">argomentoevento</param>
        private void GridControlDataGrid_FontChanged(object sender, EventArgs e)
        {
            // Grid and cell style each get their own clone of the new font, so cell text follows
            // the control's Font.
            dataGridView.Font = (Font)this.Font.Clone();
            cellStyleData.Font = (Font)this.Font.Clone();
        }
        /// <summary>
        /// Gestisce i cambiamenti del forecolor
        /// </summary>
        /// <param name="sender">Mittente evento</param>
        /// <param name="e">argomentoevento</param>
        private void GridControl_ForeColorChanged(object sender, EventArgs e)
        {
            // Keeps cell text colour equal to the control's ForeColor.
            dataGridView.ForeColor = ForeColor;
            cellStyleData.ForeColor = ForeColor;
        }
        #region FILTER_PROPERTIES
        /// <summary>
        /// Returns a new collection without the listed names, sorted by DisplayName, so the
        /// designer's property grid hides those properties.
        /// </summary>
        private PropertyDescriptorCollection FilterProperties(PropertyDescriptorCollection pdc)
        {
            ArrayList hiddenNames = new ArrayList();

            string[] str_properties = new string[] 
                    {   "AcceptButton 			     ",
                        "AccessibleDescription 		     ",
                        "AccessibleName 		     ",
                        "AccessibleRole 		     ",
                        "AllowDrop 			     ",
                        "Anchor 			     ",                        
                        "AutoScaleMode 			     ",
                        "AutoScroll 			     ",
                        "AutoScrollMargin 		     ",
                        "AutoScrollMinSize 		     ",
                        "AutoSize 			     ",
                        "AutoSizeMode 			     ",        
                        "AutoValidate 			     ",
                        "BackgroundImage 		     ",
                        "BackgroundImageLayout 		     ",
                        "CancelButton 			     ",
                        "CausesValidation 		     ",
                        "ContextMenuStrip 		     ",
                        "ControlBox 			     ",
                        "Cursor 			     ",
                        "DataBindings 			     ",
                        "DoubleBuffered 		     ",
                        "Enabled 			     ",
                        "FormBorderStyle 		     ",
                        "HelpButton 			     ",
                        "Icon 				     ",
                        "ImeMode 			     ",
                        "IsMdiContainer 		     ",
                        "KeyPreview 			     ",
                        "Locked 			     ",
                        "MainMenuStrip 			     ",
                        "MaximizeBox 			     ",
                        "MaximumSize 			     ",
                        "MinimizeBox 			     ",
                        "MinimumSize 			     ",
                        "Name 				     ",
                        "Padding 			     ",
                        "RightToLeft 			     ",
                        "RightToLeftLayout 		     ",
                        "ShowIcon 			     ",
                        "ShowInTaskbar 			     ",
                        "SizeGripStyle 			     ",
                        "StartPosition 			     ",
                        "TabIndex 			     ",
                        "TabIndex 			     ",
                        "Tag 				     ",
                        "Text 				     ",
                        "TopMost 			     ",
                        "UseWaitCursor 			     ",
                        "WindowState 			     "
                    };
            // The entries carry padding, so trimming is what makes them equal to real property
            // names; the repeated "TabIndex" has no extra effect.
            foreach (string s in str_properties)
            {
                hiddenNames.Add(s.Trim());
            }

            PropertyDescriptorCollection newPDC = new PropertyDescriptorCollection(new PropertyDescriptor[] { });
            foreach (PropertyDescriptor p in pdc)
            {
                // Insertion sort with culture-aware CompareTo: each kept property goes before the
                // first entry that sorts after it. Adding "Image", then "Columns", then "Fade"
                // yields Columns, Fade, Image; equal names keep their arrival order.
                if (!hiddenNames.Contains(p.Name))
                {
                    int i;
                    for (i = 0; i < newPDC.Count; i++)
                    {
                        // stop at the first name greater than p's
                        if (p.DisplayName.CompareTo(newPDC[i].DisplayName) < 0)
                        {
                            break;
                        }
                    }

                    // add p there, or at the end
                    if (i >= newPDC.Count)
                    {
                        newPDC.Add(p);
                    }
                    else
                    {
                        newPDC.Insert(i, p);
                    }
                }
            }

            return newPDC;
        }
        #endregion
        #region ICustomTypeDescriptor Members

        /// <summary>
        /// Call this to get a converter for a class.
        /// </summary>
        /// <returns>A TypeConverter that can convert the class.</returns>
        public TypeConverter GetConverter()
        {
            // Passing true (noCustomTypeDesc) makes TypeDescriptor skip this class's own
            // ICustomTypeDescriptor, which avoids calling back into these methods recursively.
            return TypeDescriptor.GetConverter(this, true);
        }

        /// <summary>
        /// Call this to retrieve the events from a class that don't take any
        /// arguments.
        /// </summary>
        /// <param name="attributes">The attributes to use when filtering the
        /// events.</param>
        /// <returns>A filtered list of events from a class that don't take any
        /// arguments.</returns>
        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            // Events are passed through unfiltered; only properties are filtered.
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        /// <summary>
        /// Call this to retrieve all the events from a class that don't take any
        /// arguments.
        /// </summary>
        /// <returns>A list of all the events from a class that don't take any
        /// arguments.</returns>
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// Gets the name of the component from the TypeDescritor.
        /// </summary>
        /// <returns>The name of the component.</returns>
        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        /// <summary>
        /// Gets the owner of this PropertyDescriptor.
        /// </summary>
        /// <param name="pd">The PropertyDescriptor to get the owner of.</param>
        /// <returns>An object that owns the given PropertyDescriptor.</returns>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // Every property, including those inherited from the base control, is reported as
            // owned by this instance.
            return this;
        }

        /// <summary>
        /// Retrieves the attributes for this component.
        /// </summary>
        /// <returns>A collection of the component's attributes.</returns>
        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }


        /// <summary>
        /// Gets the properties for this instance of a component using the
        /// attribute array as a filter.
        /// </summary>
        /// <param name="attributes">An array of attributes to use as a filter. This can be null.</param>
        /// <returns>A filtered collection of properties for this instance of a component.</returns>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // Get the collection of properties
            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(this, attributes, true);
            // Perform Filter; the property grid sees only the filtered, sorted list.
            return FilterProperties(pdc);
        }


        /// <summary>
        /// Call this to retrieve the component's properties.
        /// </summary>
        /// <returns>A filtered collection of properties from a class</returns>
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            // Get the collection of properties
            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(this, true);
            // Filter properties
            return FilterProperties(pdc);
        }

        /// <summary>
        /// Gets an editor for the given type.
        /// </summary>
        /// <param name="editorBaseType">The type of editor to retrieve.</param>
        /// <returns>An editor for the given type or null if there's not one associated with the type.</returns>
        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }
        /// <summary>
        /// Gets the default property of the component.
        /// </summary>
        public PropertyDescriptor GetDefaultProperty()
        {
            // Passed through unchanged, like the other members here that are not about properties.
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        /// <summary>
        /// Gets the event descriptor marked as the default event for a component.
        /// </summary>
        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        /// <summary>
        /// Gets the name of the class.
        /// </summary>
        /// <returns>The name of the class.</returns>
        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        #endregion

        /// <summary>
        /// Raises the BorderStyleChanged event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnStyleChanged(EventArgs e)
        {
            // ConfigMode on the table is on for any border style other than None, and off with the
            // None style set in the constructor.
            tableModelGrid.Table.ConfigMode = !(BorderStyle == BorderStyle.None);

            base.OnStyleChanged(e);
        }

        /// <summary>
        /// Gestisce il caso di Control collegati al Form Management
        /// </summary>
        /// <returns>True se il Control è libero</returns>
        private bool ControlsBlocked()
        {
            // Walks up the parent chain and returns false as soon as an ancestor's Name starts
            // with "FormHost", and true otherwise, including when there is no parent.
            Control p;

            for (p =this.Parent; p != null; p = p.Parent)
            {
                if (p.Name.StartsWith("FormHost"))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Empty hook called on every language change; derived controls override it to refresh
        /// their texts.
        /// </summary>
        protected virtual void ml_UpdateControls()
        {
        }


        public void GridControl_Disposed(object sender, EventArgs e)
        {
            // A new delegate for the same target and method compares equal, so this removes the
            // handler added in the constructor.
            MLRuntime.MLRuntime.LanguageChanged -= new MLRuntime.MLRuntime.LanguageChangedDelegate(ml_UpdateControls);
        }

        /// <summary>
        /// Fade mode used by SetVisibleCore when the control is shown or hidden.
        /// </summary>
        private WinAPI.FadeType fadeType;

        [Browsable(true), DefaultValue(WinAPI.FadeType.None)]
        public WinAPI.FadeType Fade
        {
            get
            {
                return fadeType;
            }
            set
            {
                fadeType = value;
            }
        }

        /// <summary>
        /// Duration passed to WinAPI.AnimateWindow; the default is 100.
        /// </summary>
        private int fadeTime = 100;

        [Browsable(true), DefaultValue(100)]
        public int FadeTime
        {
            get { return fadeTime; }
            set { fadeTime = value; }
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            // Guarded because InitializeComponent sets BackColor before the constructor creates
            // flatRenderer.
            base.OnBackColorChanged(e);
            if (flatRenderer != null)
            {
                flatRenderer.BackColor = this.BackColor;
            }
        }

        protected override void SetVisibleCore(bool value)
        {
            // Animation runs only when WinAPI.GetFadeFlag returns a non-zero flag for this mode
            // and direction. Reading Handle creates the window handle if it does not exist yet,
            // and base.SetVisibleCore still runs afterwards.
            if (WinAPI.GetFadeFlag(this.fadeType, value) != 0)
            {
                WinAPI.AnimateWindow(this.Handle, fadeTime, WinAPI.GetFadeFlag(this.fadeType, value));
            }
            base.SetVisibleCore(value);
        }

        public void SetFadeFromString(string fade)
        {
            // Passed by ref so the helper can overwrite fadeType directly.
            WinAPI.SetFadeFromString(fade, ref this.fadeType);
        }

        public string GetFadeString()
        {
            return WinAPI.GetFadeString(fadeType);
        }

        /// <summary>
        /// Forwards to WinAPI, which supplies the full list of fade texts.
        /// </summary>
        public string GetAllFadeString()
        {
            return WinAPI.GetAllFadeString();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns titleImageList, before the base class
            // disposes child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds the container, an image list of four header images (black, white, green, red by
        /// key), and the XPTable grid bound to columnModelGrid and tableModelGrid with selection,
        /// scrolling and column resizing off. It also hooks the Font and ForeColor handlers; the
        /// constructor's later settings override several of these values.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GridControl));
            XPTable.Models.DataSourceColumnBinder dataSourceColumnBinder1 = new XPTable.Models.DataSourceColumnBinder();
            this.titleImageList = new System.Windows.Forms.ImageList(this.components);
            this.dataGridView = new XPTable.Models.Table();
            this.columnModelGrid = new XPTable.Models.ColumnModel();
            this.tableModelGrid = new XPTable.Models.TableModel();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // titleImageList
            // 
            this.titleImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("titleImageList.ImageStream")));
            this.titleImageList.TransparentColor = System.Drawing.Color.Fuchsia;
            this.titleImageList.Images.SetKeyName(0, "top_black.png");
            this.titleImageList.Images.SetKeyName(1, "top_white.png");
            this.titleImageList.Images.SetKeyName(2, "top_green.png");
            this.titleImageList.Images.SetKeyName(3, "top_red.png");
            // 
            // dataGridView
            // 
            this.dataGridView.Alignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.dataGridView.AllowSelection = false;
            this.dataGridView.AutoColumnSize = true;
            this.dataGridView.BackColor = System.Drawing.Color.Transparent;
            this.dataGridView.ColumnModel = this.columnModelGrid;
            this.dataGridView.ColumnResizing = false;
            this.dataGridView.CustomEditKey = System.Windows.Forms.Keys.None;
            this.dataGridView.DataMember = null;
            this.dataGridView.DataSourceColumnBinder = dataSourceColumnBinder1;
            resources.ApplyResources(this.dataGridView, "dataGridView");
            this.dataGridView.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dataGridView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.dataGridView.HideSelection = true;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.Scrollable = false;
            this.dataGridView.SelectionStyle = XPTable.Models.SelectionStyle.Grid;
            this.dataGridView.ShowSelectionRectangle = false;
            this.dataGridView.TableModel = this.tableModelGrid;
            this.dataGridView.TopIndex = -1;
            // 
            // GridControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.dataGridView);
            resources.ApplyResources(this, "$this");
            this.Name = "GridControl";
            this.FontChanged += new System.EventHandler(this.GridControlDataGrid_FontChanged);
            this.ForeColorChanged += new System.EventHandler(this.GridControl_ForeColorChanged);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
