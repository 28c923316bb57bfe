/*
 * A Windows Forms control that paints, centered in its client area, the label for the value chosen
 * in TypeDataControl, and lets a host read and set that choice, its background image layout and a
 * show/hide fade as plain strings. Each label comes from an ml.ml_string call with a numeric id
 * and fallback text. The same id and text pairs appear in GetDropDownList,
 * GetTypeDataControlString and SetTypeDataControlFromString, so a string taken from the list can
 * be passed back to select a type. Setting TypeDataControl raises DataChanged, and OnPaint reads
 * the current type on every paint, so no label is cached. The ICustomTypeDescriptor members pass
 * through to TypeDescriptor, except that GetProperties drops a fixed set of property names. The
 * constructor subscribes to the static MLRuntime.LanguageChanged event, and the Disposed handler
 * removes that subscription, so the control has to be disposed for the event to release it.
 */
using System;
using System.ComponentModel;
using System.Collections;
using MultiLang;
using MLRuntime;

using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace ToolboxLibrary
{
    /// <summary>
    /// Because the control implements ICustomTypeDescriptor itself, a property grid or designer
    /// that asks TypeDescriptor about this instance gets the filtered list from GetProperties
    /// instead of the full set inherited from UserControl.
    /// </summary>
    public class TitleDataControl : UserControl, ICustomTypeDescriptor
    {
        #region Property

        /// <summary>
        /// Starts as the value Name has right after InitializeComponent, which is
        /// "TitleDataControl". It is a separate copy, so renaming the control later does not change
        /// it, and nothing here writes it back into Name.
        /// </summary>
        private string _ControlName = string.Empty;

        /// <summary>
        /// FilterProperties hides Name but has no entry for ControlName, so this property stays
        /// visible in the grid.
        /// </summary>
        [Browsable(true)]
        public string ControlName
        {
            get { return _ControlName; }
            set { _ControlName = value; }
        }

        /// <summary>
        /// Stretch and Zoom get their own labels, and every other layout (Tile, Center and None
        /// included) gets the id 75 label. SetImageLayoutFromString turns that label into None, so
        /// only Stretch, Zoom and None keep their value through a get/set round trip. For example,
        /// Tile becomes the id 75 text and then None.
        /// </summary>
        public string GetImageLayoutString()
        {
            if (this.BackgroundImageLayout == ImageLayout.Stretch)
                return ml.ml_string(73, "Stretch");
            else if (this.BackgroundImageLayout == ImageLayout.Zoom)
                return ml.ml_string(74, "Zoom");
            else
                return ml.ml_string(75, "Normale");
        }
        /// <summary>
        /// Uses ordinal, case-sensitive string equality against the same ml.ml_string calls that
        /// GetImageLayoutString uses. Any other text, including null or empty, sets
        /// ImageLayout.None.
        /// </summary>
        public void SetImageLayoutFromString(string layout)
        {
            if (layout == ml.ml_string(73, "Stretch"))
                this.BackgroundImageLayout = ImageLayout.Stretch;
            else if (layout == ml.ml_string(74, "Zoom"))
                this.BackgroundImageLayout = ImageLayout.Zoom;
            else
                this.BackgroundImageLayout = ImageLayout.None;
        }

        /// <summary>
        /// Holds whatever DataType value was last assigned, including values that have no case in
        /// GetTypeDataControlString; for those values the control paints no text.
        /// </summary>
        private DataType _typeDataControl;

        [DefaultValue(typeof(DataType), "DataType.Number")]
        public DataType TypeDataControl
        {
            get { return _typeDataControl; }
            // Raises DataChanged on every assignment, even when the new value equals the old one.
            // The setter does not call Invalidate, so the visible text changes only when a
            // DataChanged handler or some later event causes a repaint.
            set
            {
                _typeDataControl = value;
                OnDataChanged(new EventArgs()); // ridisegno del controllo
            }
        }

        /// <summary>
        /// Has the same shape as EventHandler. Subscribers receive this control as sender, along
        /// with the EventArgs passed to OnDataChanged.
        /// </summary>
        public delegate void DataChangedHandler(object sender, EventArgs e);
        
        // fired by changes in DataControl
        protected virtual void OnDataChanged(EventArgs e)
        {
            // With no subscribers the event is null and nothing happens. An override in a derived
            // class must call this base method, or DataChanged stops firing.
            if (DataChanged != null)
            {
                DataChanged(this, e);
            }
        }
        public event DataChangedHandler DataChanged;

        /// <summary>
        /// Joins every label with '|' into one string, with no separator after the last entry. The
        /// order is a fixed display order, not id order (7 before 6, 115 after 30, 41 before 40, 57
        /// before 56). A new DataType member needs the same id and text added here, in the
        /// GetTypeDataControlString switch and in SetTypeDataControlFromString; otherwise picking
        /// it from this list cannot set it.
        /// </summary>
        public string GetDropDownList()
        {
            // Every ml.ml_string call is made again each time this method runs, and nothing is
            // cached, so each call builds the list from what those calls return at that moment.
            return ml.ml_string(3, "Numero") + "|" +
                ml.ml_string(4, "Tempo") + "|" +
                ml.ml_string(5, "Posizione") + "|" +
                ml.ml_string(7, "Penalità") + "|" +
                ml.ml_string(6, "Manche") + "|" +
                ml.ml_string(8, "Lunghezza") + "|" +
                ml.ml_string(11, "Batteria") + "|" +
                ml.ml_string(10, "Giri") + "|" +
                ml.ml_string(9, "Evento") + "|" +
                ml.ml_string(12, "Sesso") + "|" +
                ml.ml_string(13, "Stile") + "|" +
                ml.ml_string(14, "Categoria") + "|" +
                ml.ml_string(15, "Nome") + "|" +
                ml.ml_string(16, "Nazione") + "|" +
                ml.ml_string(17, "Società") + "|" +
                ml.ml_string(18, "Gruppo") + "|" +
                ml.ml_string(19, "Lap") + "|" +
                ml.ml_string(20, "Tempo Totale") + "|" +
                ml.ml_string(21, "Tempo Manche") + "|" +
                ml.ml_string(22, "Tempo Lap") + "|" +
                ml.ml_string(23, "Tempo Migliore") + "|" +
                ml.ml_string(24, "Distacco") + "|" +
                ml.ml_string(25, "Cavallo") + "|" +
                ml.ml_string(26, "Corr. Crono") + "|" +
                ml.ml_string(27, "Tempo Massimo") + "|" +
                ml.ml_string(28, "Tempo Limite") + "|" +
                ml.ml_string(29, "Tempo Massimo F2") + "|" +
                ml.ml_string(30, "Tempo Limite F2") + "|" +
                ml.ml_string(115, "Gruppo in Corsa") + "|" +
                ml.ml_string(33, "Tempo 1a Fase") + "|" +
                ml.ml_string(31, "Fase") + "|" +
                ml.ml_string(32, "Nome Gara") + "|" +
                ml.ml_string(34, "Miglior Tempo") + "|" +
                ml.ml_string(35, "Num. Miglior Tempo") + "|" +
                ml.ml_string(36, "Nome Miglior Tempo") + "|" +
                ml.ml_string(37, "Naz. Miglior Tempo") + "|" +
                ml.ml_string(38, "Distaco Miglior Tempo") + "|" +
                ml.ml_string(39, "Pos. Precedente") + "|" +
                ml.ml_string(41, "Tempo Precedente") + "|" +
                ml.ml_string(40, "Numero Precedente") + "|" +
                ml.ml_string(42, "Nome Precedente") + "|" +
                ml.ml_string(43, "Naz. Precedente") + "|" +
                ml.ml_string(44, "Dist. Precedente") + "|" +
                ml.ml_string(45, "Pos. Successivo") + "|" +
                ml.ml_string(46, "Tempo Successivo") + "|" +
                ml.ml_string(47, "Num. Successivo") + "|" +
                ml.ml_string(48, "Nome Successivo") + "|" +
                ml.ml_string(49, "Naz. Successivo") + "|" +
                ml.ml_string(50, "Dist. Successivo") + "|" +
                ml.ml_string(51, "Numero Blu") + "|" +
                ml.ml_string(52, "Tempo Blu") + "|" +
                ml.ml_string(53, "Pos. Blu") + "|" +
                ml.ml_string(54, "Pen. Blu") + "|" +
                ml.ml_string(55, "Manche Blu") + "|" +
                ml.ml_string(57, "Nome Blu") + "|" +
                ml.ml_string(56, "Nazione Blu") + "|" +
                ml.ml_string(58, "Società Blu") + "|" +
                ml.ml_string(59, "Gruppo Blu") + "|" +
                ml.ml_string(60, "Lap Blu") + "|" +
                ml.ml_string(61, "Tempo Totale Blu") + "|" +
                ml.ml_string(62, "Tempo Manche Blu") + "|" +
                ml.ml_string(63, "Tempo Lap Blu") + "|" +
                ml.ml_string(64, "Dist. Blu");
        }
        /// <summary>
        /// The reverse of SetTypeDataControlFromString: returns the label for the current
        /// TypeDataControl, with the same id and fallback text for each member.
        /// </summary>
        public string GetTypeDataControlString()
        {
            switch (TypeDataControl)
            {
                case DataType.Number:
                    return ml.ml_string(3, "Numero");

                case DataType.Time:
                    return ml.ml_string(4, "Tempo");

                case DataType.Rank:
                    return ml.ml_string(5, "Posizione");

                // For example, Penalty returns the id 7 call, which is the same call
                // SetTypeDataControlFromString compares against to set Penalty, so the two methods
                // round-trip.
                case DataType.Penalty:
                    return ml.ml_string(7, "Penalità");

                case DataType.Run:
                    return ml.ml_string(6, "Manche");

                case DataType.SwimLength:
                    return ml.ml_string(8, "Lunghezza");

                case DataType.SwimHead:
                    return ml.ml_string(11, "Batteria");

                case DataType.SwimLaps:
                    return ml.ml_string(10, "Giri");

                case DataType.SwimEvent:
                    return ml.ml_string(9, "Evento");

                case DataType.SwimSex:
                    return ml.ml_string(12, "Sesso");

                case DataType.SwimStyle:
                    return ml.ml_string(13, "Stile");

                case DataType.SwimCategory:
                    return ml.ml_string(14, "Categoria");

                case DataType.Name:
                    return ml.ml_string(15, "Nome");

                case DataType.Nation:
                    return ml.ml_string(16, "Nazione");

                case DataType.Club:
                    return ml.ml_string(17, "Società");

                case DataType.Group:
                    return ml.ml_string(18, "Gruppo");

                case DataType.Lap:
                    return ml.ml_string(19, "Lap");

                case DataType.TotalTime:
                    return ml.ml_string(20, "Tempo Totale");

                case DataType.RunTime:
                    return ml.ml_string(21, "Tempo Manche");

                case DataType.LapTime:
                    return ml.ml_string(22, "Tempo Lap");

                case DataType.BestTime:
                    return ml.ml_string(23, "Tempo Migliore");

                case DataType.Gap:
                    return ml.ml_string(24, "Distacco");

                case DataType.HorseName:
                    return ml.ml_string(25, "Cavallo");

                case DataType.ModifiedTime:
                    return ml.ml_string(26, "Corr. Crono");

                case DataType.HorseMaxTime:
                    return ml.ml_string(27, "Tempo Massimo");

                case DataType.HorseLimitTime:
                    return ml.ml_string(28, "Tempo Limite");

                case DataType.HorseMaxTime2:
                    return ml.ml_string(29, "Tempo Massimo F2");

                case DataType.HorseLimitTime2:
                    return ml.ml_string(30, "Tempo Limite F2");

                case DataType.RunningGroup:
                    return ml.ml_string(115, "Gruppo in Corsa");

                case DataType.FirstPhaseTime:
                    return ml.ml_string(33, "Tempo 1a Fase");

                case DataType.Phase:
                    return ml.ml_string(31, "Fase");

                case DataType.RaceName:
                    return ml.ml_string(32, "Nome Gara");

                case DataType.BestTimeTime:
                    return ml.ml_string(34, "Miglior Tempo");

                case DataType.BestTimeNum:
                    return ml.ml_string(35, "Num. Miglior Tempo");
                case DataType.BestTimeNome:
                    return ml.ml_string(36, "Nome Miglior Tempo");

                case DataType.BestTimeNazione:
                    return ml.ml_string(37, "Naz. Miglior Tempo");

                case DataType.BestTimeGap:
                    return ml.ml_string(38, "Distaco Miglior Tempo");

                case DataType.PrevRank:
                    return ml.ml_string(39, "Pos. Precedente");

                case DataType.PrevTime:
                    return ml.ml_string(41, "Tempo Precedente");

                case DataType.PrevNum:
                    return ml.ml_string(40, "Numero Precedente");

                case DataType.PrevNome:
                    return ml.ml_string(42, "Nome Precedente");

                case DataType.PrevNazione:
                    return ml.ml_string(43, "Naz. Precedente");

                case DataType.PrevGap:
                    return ml.ml_string(44, "Dist. Precedente");

                case DataType.NextRank:
                    return ml.ml_string(45, "Pos. Successivo");

                case DataType.NextTime:
                    return ml.ml_string(46, "Tempo Successivo");

                case DataType.NextNum:
                    return ml.ml_string(47, "Num. Successivo");

                case DataType.NextNome:
                    return ml.ml_string(48, "Nome Successivo");

                case DataType.NextNazione:
                    return ml.ml_string(49, "Naz. Successivo");

                case DataType.NextGap:
                    return ml.ml_string(50, "Dist. Successivo");

                case DataType.NumberBlue:
                    return ml.ml_string(51, "Numero Blu");

                case DataType.TimeBlue:
                    return ml.ml_string(52, "Tempo Blu");

                case DataType.RankBlue:
                    return ml.ml_string(53, "Pos. Blu");

                case DataType.PenaltyBlue:
                    return ml.ml_string(54, "Pen. Blu");

                case DataType.RunBlue:
                    return ml.ml_string(55, "Manche Blu");

                case DataType.NameBlue:
                    return ml.ml_string(57, "Nome Blu");

                case DataType.NationBlue:
                    return ml.ml_string(56, "Nazione Blu");

                case DataType.ClubBlue:
                    return ml.ml_string(58, "Società Blu");

                case DataType.GroupBlue:
                    return ml.ml_string(59, "Gruppo Blu");

                case DataType.LapBlue:
                    return ml.ml_string(60, "Lap Blu");

                case DataType.TotalTimeBlue:
                    return ml.ml_string(61, "Tempo Totale Blu");

                case DataType.RunTimeBlue:
                    return ml.ml_string(62, "Tempo Manche Blu");

                case DataType.LapTimeBlue:
                    return ml.ml_string(63, "Tempo Lap Blu");

                case DataType.GapBlue:
                    return ml.ml_string(64, "Dist. Blu");

                // Reached for any DataType value that has no case above. The empty string makes
                // OnPaint draw nothing instead of failing.
                default:
                    return string.Empty;
            }
        }
        /// <summary>
        /// Checks labels in the same order as GetDropDownList and assigns through the
        /// TypeDataControl property, so a match also raises DataChanged. Comparison is ordinal and
        /// case-sensitive, and if two ids ever return the same text, the earlier branch wins. Text
        /// that matches no branch, including null or empty, leaves TypeDataControl unchanged and
        /// raises nothing.
        /// </summary>
        public void SetTypeDataControlFromString(string typeDataControl)
        {
            // The ml.ml_string calls are repeated on each invocation, so a stored string must
            // equal what those calls return now, not what they returned when the string was saved.
            if (typeDataControl == ml.ml_string(3, "Numero"))
                TypeDataControl = DataType.Number;

            else if (typeDataControl == ml.ml_string(4, "Tempo"))
                TypeDataControl = DataType.Time;

            else if (typeDataControl == ml.ml_string(5, "Posizione"))
                TypeDataControl = DataType.Rank;

            else if (typeDataControl == ml.ml_string(7, "Penalità"))
                TypeDataControl = DataType.Penalty;

            else if (typeDataControl == ml.ml_string(6, "Manche"))
                TypeDataControl = DataType.Run;

            else if (typeDataControl == ml.ml_string(8, "Lunghezza"))
                TypeDataControl = DataType.SwimLength;

            else if (typeDataControl == ml.ml_string(11, "Batteria"))
                TypeDataControl = DataType.SwimHead;

            else if (typeDataControl == ml.ml_string(10, "Giri"))
                TypeDataControl = DataType.SwimLaps;

            else if (typeDataControl == ml.ml_string(9, "Evento"))
                TypeDataControl = DataType.SwimEvent;

            else if (typeDataControl == ml.ml_string(12, "Sesso"))
                TypeDataControl = DataType.SwimSex;

            else if (typeDataControl == ml.ml_string(13, "Stile"))
                TypeDataControl = DataType.SwimStyle;

            else if (typeDataControl == ml.ml_string(14, "Categoria"))
                TypeDataControl = DataType.SwimCategory;

            else if (typeDataControl == ml.ml_string(15, "Nome"))
                TypeDataControl = DataType.Name;

            else if (typeDataControl == ml.ml_string(16, "Nazione"))
                TypeDataControl = DataType.Nation;

            else if (typeDataControl == ml.ml_string(17, "Società"))
                TypeDataControl = DataType.Club;

            else if (typeDataControl == ml.ml_string(18, "Gruppo"))
                TypeDataControl = DataType.Group;

            else if (typeDataControl == ml.ml_string(19, "Lap"))
                TypeDataControl = DataType.Lap;

            else if (typeDataControl == ml.ml_string(20, "Tempo Totale"))
                TypeDataControl = DataType.TotalTime;

            else if (typeDataControl == ml.ml_string(21, "Tempo Manche"))
                TypeDataControl = DataType.RunTime;

            else if (typeDataControl == ml.ml_string(22, "Tempo Lap"))
                TypeDataControl = DataType.LapTime;

            else if (typeDataControl == ml.ml_string(23, "Tempo Migliore"))
                TypeDataControl = DataType.BestTime;

            else if (typeDataControl == ml.ml_string(24, "Distacco"))
                TypeDataControl = DataType.Gap;

            else if (typeDataControl == ml.ml_string(25, "Cavallo"))
                TypeDataControl = DataType.HorseName;

            else if (typeDataControl == ml.ml_string(26, "Corr. Crono"))
                TypeDataControl = DataType.ModifiedTime;

            else if (typeDataControl == ml.ml_string(27, "Tempo Massimo"))
                TypeDataControl = DataType.HorseMaxTime;

            else if (typeDataControl == ml.ml_string(28, "Tempo Limite"))
                TypeDataControl = DataType.HorseLimitTime;

            else if (typeDataControl == ml.ml_string(29, "Tempo Massimo F2"))
                TypeDataControl = DataType.HorseMaxTime2;

            else if (typeDataControl == ml.ml_string(30, "Tempo Limite F2"))
                TypeDataControl = DataType.HorseLimitTime2;

            else if (typeDataControl == ml.ml_string(115, "Gruppo in Corsa"))
                TypeDataControl = DataType.RunningGroup;

            else if (typeDataControl == ml.ml_string(33, "Tempo 1a Fase"))
                TypeDataControl = DataType.FirstPhaseTime;

            else if (typeDataControl == ml.ml_string(31, "Fase"))
                TypeDataControl = DataType.Phase;

            else if (typeDataControl == ml.ml_string(32, "Nome Gara"))
                TypeDataControl = DataType.RaceName;

            else if (typeDataControl == ml.ml_string(34, "Miglior Tempo"))
                TypeDataControl = DataType.BestTimeTime;

            else if (typeDataControl == ml.ml_string(35, "Num. Miglior Tempo"))
                TypeDataControl = DataType.BestTimeNum;
            else if (typeDataControl == ml.ml_string(36, "Nome Miglior Tempo"))
                TypeDataControl = DataType.BestTimeNome;

            else if (typeDataControl == ml.ml_string(37, "Naz. Miglior Tempo"))
                TypeDataControl = DataType.BestTimeNazione;

            else if (typeDataControl == ml.ml_string(38, "Distaco Miglior Tempo"))
                TypeDataControl = DataType.BestTimeGap;

            else if (typeDataControl == ml.ml_string(39, "Pos. Precedente"))
                TypeDataControl = DataType.PrevRank;

            else if (typeDataControl == ml.ml_string(41, "Tempo Precedente"))
                TypeDataControl = DataType.PrevTime;

            else if (typeDataControl == ml.ml_string(40, "Numero Precedente"))
                TypeDataControl = DataType.PrevNum;

            else if (typeDataControl == ml.ml_string(42, "Nome Precedente"))
                TypeDataControl = DataType.PrevNome;

            else if (typeDataControl == ml.ml_string(43, "Naz. Precedente"))
                TypeDataControl = DataType.PrevNazione;

            else if (typeDataControl == ml.ml_string(44, "Dist. Precedente"))
                TypeDataControl = DataType.PrevGap;

            else if (typeDataControl == ml.ml_string(45, "Pos. Successivo"))
                TypeDataControl = DataType.NextRank;

            else if (typeDataControl == ml.ml_string(46, "Tempo Successivo"))
                TypeDataControl = DataType.NextTime;

            else if (typeDataControl == ml.ml_string(47, "Num. Successivo"))
                TypeDataControl = DataType.NextNum;

            else if (typeDataControl == ml.ml_string(48, "Nome Successivo"))
                TypeDataControl = DataType.NextNome;

            else if (typeDataControl == ml.ml_string(49, "Naz. Successivo"))
                TypeDataControl = DataType.NextNazione;

            else if (typeDataControl == ml.ml_string(50, "Dist. Successivo"))
                TypeDataControl = DataType.NextGap;

            else if (typeDataControl == ml.ml_string(51, "Numero Blu"))
                TypeDataControl = DataType.NumberBlue;

            else if (typeDataControl == ml.ml_string(52, "Tempo Blu"))
                TypeDataControl = DataType.TimeBlue;

            else if (typeDataControl == ml.ml_string(53, "Pos. Blu"))
                TypeDataControl = DataType.RankBlue;

            else if (typeDataControl == ml.ml_string(54, "Pen. Blu"))
                TypeDataControl = DataType.PenaltyBlue;

            else if (typeDataControl == ml.ml_string(55, "Manche Blu"))
                TypeDataControl = DataType.RunBlue;

            else if (typeDataControl == ml.ml_string(57, "Nome Blu"))
                TypeDataControl = DataType.NameBlue;

            else if (typeDataControl == ml.ml_string(56, "Nazione Blu"))
                TypeDataControl = DataType.NationBlue;

            else if (typeDataControl == ml.ml_string(58, "Società Blu"))
                TypeDataControl = DataType.ClubBlue;

            else if (typeDataControl == ml.ml_string(59, "Gruppo Blu"))
                TypeDataControl = DataType.GroupBlue;

            else if (typeDataControl == ml.ml_string(60, "Lap Blu"))
                TypeDataControl = DataType.LapBlue;

            else if (typeDataControl == ml.ml_string(61, "Tempo Totale Blu"))
                TypeDataControl = DataType.TotalTimeBlue;

            else if (typeDataControl == ml.ml_string(62, "Tempo Manche Blu"))
                TypeDataControl = DataType.RunTimeBlue;

            else if (typeDataControl == ml.ml_string(63, "Tempo Lap Blu"))
                TypeDataControl = DataType.LapTimeBlue;

            else if (typeDataControl == ml.ml_string(64, "Dist. Blu"))
                TypeDataControl = DataType.GapBlue;
        }


        #endregion

        public TitleDataControl()
        {
            // Must run before the next line, because InitializeComponent sets Name, which is then
            // copied into _ControlName. It also sets AutoScaleMode and DoubleBuffered, which the
            // lines below set again.
            InitializeComponent();
            _ControlName = this.Name;

            // UserPaint together with AllPaintingInWmPaint and OptimizedDoubleBuffer makes the
            // control draw in one buffered paint pass, which avoids flicker when the text changes.
            // SupportsTransparentBackColor allows a BackColor with alpha below 255.
            SetStyle(ControlStyles.UserPaint |
            ControlStyles.SupportsTransparentBackColor |
            ControlStyles.AllPaintingInWmPaint |
            ControlStyles.OptimizedDoubleBuffer, true);
            // With Selectable off, the control does not take focus when clicked or tabbed to.
            SetStyle(ControlStyles.Selectable, false); 

            // Pushes the changed style bits to the window, if its handle already exists.
            this.UpdateStyles();
            // With auto scaling off, the size the host gives the control is not rescaled for font
            // or DPI. A zero Margin means containers that honour margins leave no gap around it.
            this.AutoScaleMode = AutoScaleMode.None;
            this.Margin = new Padding(0);

            // LanguageChanged is reached through the type name, so it is static. This subscription
            // keeps the control referenced from that event until TitleDataControl_Disposed removes
            // it. The handler, ml_UpdateControls, does nothing in this class unless a subclass
            // overrides it.
            MLRuntime.MLRuntime.LanguageChanged += new MLRuntime.MLRuntime.LanguageChangedDelegate(ml_UpdateControls);
            // Disposed is raised from base.Dispose, which ties the removal of the language
            // subscription to disposal.
            this.Disposed += new EventHandler(TitleDataControl_Disposed);

        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // base.OnPaint raises the Paint event first, so anything Paint subscribers draw ends
            // up beneath the label. The background has already been painted before OnPaint is
            // reached.
            base.OnPaint(e);

            // The label is looked up again on every paint from TypeDataControl and drawn centered
            // both ways in ClientRectangle, using the control's Font and ForeColor. An empty label
            // draws nothing.
            TextRenderer.DrawText(e.Graphics,
                GetTypeDataControlString(),
                this.Font,
                this.ClientRectangle,
                this.ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        /// <summary>
        /// Returns a new collection holding every descriptor from pdc whose Name is not in the
        /// hidden list, in their original order. pdc itself is not modified.
        /// </summary>
        private PropertyDescriptorCollection FilterProperties(PropertyDescriptorCollection pdc)
        {
            // Each literal carries trailing tabs and spaces, so it only matches after the Trim in
            // the loop below. Matching is exact and case-sensitive against
            // PropertyDescriptor.Name, and a listed name that the control does not have never
            // matches anything.
            string[] names = { "AcceptButton 			     ",
		"AccessibleDescription			     ",
		"AccessibleName			     ",
		"AccessibleRole			     ",
		"AllowDrop			     ",
		"Anchor			     ",
		"AutoScaleMode			     ",
		"AutoScroll			     ",
		"AutoScrollMargin			     ",
		"AutoScrollMinSize			     ",
		"AutoSize			     ",
		"AutoSizeMode			     ",
		"AutoValidate			     ",
		"CancelButton			     ",
		"CausesValidation			     ",
		"ContextMenuStrip			     ",
		"ControlBox			     ",
		"Cursor			     ",
		"DataBindings			     ",
		"DoubleBuffered			     ",
		"Enabled			     ",
		"FormBorderStyle			     ",
		"HelpButton			     ",
		"Icon				     ",
		"ImeMode			     ",
		"IsMdiContainer			     ",
		"KeyPreview			     ",
		"Locked			     ",
		"MainMenuStrip			     ",
		"MaximizeBox			     ",
		"MaximumSize			     ",
		"MinimizeBox			     ",
		"MinimumSize			     ",
		"Name				     ",
		"Padding			     ",
		"RightToLeft			     ",
		"RightToLeftLayout			     ",
		"ShowIcon			     ",
		"ShowInTaskbar			     ",
		"SizeGripStyle			     ",
		"StartPosition			     ",
		"TabIndex			     ",
		"TabIndex			     ",
		"Tag				     ",
		"Text				     ",
		"TopMost			     ",
		"UseWaitCursor			     ",
		"WindowState			     "};

            // ArrayList.Contains compares each entry with string Equals, which is ordinal, and
            // scans the whole list for every descriptor.
            ArrayList hiddenNames = new ArrayList();
            foreach (string value in names)
            {
                // Trim strips the padding whitespace, tabs included, so "Tag", followed by tabs
                // and spaces, becomes "Tag".
                hiddenNames.Add(value.Trim());
            }

            // The single-argument constructor creates a collection that accepts Add. Starting from
            // an empty array lets only the kept descriptors go in.
            PropertyDescriptorCollection pdcn = new PropertyDescriptorCollection(new PropertyDescriptor[0]);
            foreach (PropertyDescriptor pd in pdc)
            {
                if (!hiddenNames.Contains(pd.Name))
                    pdcn.Add(pd);
            }

            return pdcn;
        }
        /// <summary>
        /// Each TypeDescriptor call in these interface members passes noCustomTypeDesc as true,
        /// which makes TypeDescriptor ignore this object's own ICustomTypeDescriptor. With false,
        /// TypeDescriptor would call back into these same methods and recurse without end.
        /// </summary>
        public System.ComponentModel.TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        /// <summary>
        /// Events are returned unfiltered; only properties are hidden.
        /// </summary>
        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        /// <summary>
        /// Explicit implementation: it is reachable only through an ICustomTypeDescriptor
        /// reference, unlike the public overload that takes attributes.
        /// </summary>
        EventDescriptorCollection System.ComponentModel.ICustomTypeDescriptor.GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public String GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        /// <summary>
        /// Returning this means every property descriptor, filtered or not, reads and writes on the
        /// control instance itself.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        /// <summary>
        /// Both GetProperties overloads pass the default descriptors through FilterProperties, so
        /// the hidden names disappear whether or not the caller supplies attribute filters.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(this, attributes, true);
            return FilterProperties(props);
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(this, true);
            return FilterProperties(props);
        }

        public Object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public String GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        #region UpdateControl

        /// <summary>
        /// Called on every MLRuntime.LanguageChanged while the subscription exists, and empty in
        /// this class; a subclass override receives those calls. The label needs no refresh code
        /// here because OnPaint looks it up anew, but nothing here invalidates the control, so new
        /// text shows only on the next paint.
        /// </summary>
        protected virtual void ml_UpdateControls()
        {
        }
        

        /// <summary>
        /// Removes the handler added in the constructor. A newly created delegate works for removal
        /// because delegates compare equal by target and method. The method is public, so calling
        /// it from elsewhere drops the subscription early.
        /// </summary>
        public void TitleDataControl_Disposed(object sender, EventArgs e)
        {
            // If this line were missing, the static event would keep the disposed control
            // referenced and would keep calling ml_UpdateControls on it.
            MLRuntime.MLRuntime.LanguageChanged -= new MLRuntime.MLRuntime.LanguageChangedDelegate(ml_UpdateControls);

        }
        #endregion
        #region transition


        /// <summary>
        /// Left unset, the field holds the enum's default value. SetVisibleCore reads it on every
        /// show and hide.
        /// </summary>
        WinAPI.FadeType fadeType;

        [Browsable(true)]
        [DefaultValue(WinAPI.FadeType.None)]
        public WinAPI.FadeType Fade
        {
            get { return fadeType; }
            set { fadeType = value; }
        }

        /// <summary>
        /// Passed unchanged to WinAPI.AnimateWindow as its time argument. The setter stores any int
        /// exactly as given.
        /// </summary>
        int fadeTime = 100;
        [Browsable(true)]
        [DefaultValue(100)]
        public int FadeTime
        {
            get { return fadeTime; }
            set { fadeTime = value;}
        }

     
        /// <summary>
        /// Asks WinAPI.GetFadeFlag for a flag based on the current fade type and the visibility
        /// being requested; zero means no animation. A non-zero flag runs WinAPI.AnimateWindow
        /// before base.SetVisibleCore changes the Visible state.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {

            // Reading this.Handle creates the window handle if it does not exist yet, so a fade on
            // a control that has never been shown forces handle creation here. GetFadeFlag is
            // called twice with the same arguments: once for the test and once for the call.
            if (WinAPI.GetFadeFlag(fadeType, value) != 0)
                WinAPI.AnimateWindow(this.Handle, fadeTime, WinAPI.GetFadeFlag(fadeType, value));

            // Always reached, with or without animation, so Visible and layout follow the
            // requested value in every case.
            base.SetVisibleCore(value);
        }


        public void SetFadeFromString(string fade)
        {
                // fadeType is passed by reference, so WinAPI.SetFadeFromString writes the parsed
                // value straight into the field without going through the Fade setter.
                WinAPI.SetFadeFromString(fade, ref fadeType);
        }

        /// <summary>
        /// Together with GetAllFadeString, mirrors GetTypeDataControlString and GetDropDownList for
        /// the fade setting. The string format is decided entirely by WinAPI.
        /// </summary>
        public string GetFadeString()
        {
            return WinAPI.GetFadeString(fadeType);
        }

        public string GetAllFadeString()
        {
            return WinAPI.GetAllFadeString();
        }

        #endregion


        #region Componenti generati da progettazione

        /// <summary> 
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit Dispose call (disposing true)
            // and only when it exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs whether or not components exists. With disposing true it raises Disposed, which
            // calls TitleDataControl_Disposed and removes the language subscription.
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione componenti

        /// <summary> 
        /// Il metodo InitializeComponent è necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TitleDataControl));
            this.SuspendLayout();
            // 
            // TitleDataControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.DoubleBuffered = true;
            resources.ApplyResources(this, "$this");
            this.Name = "TitleDataControl";
            this.ResumeLayout(false);

        }

        #endregion  

        #endregion //Componenti generati da progettazione
    }
}
