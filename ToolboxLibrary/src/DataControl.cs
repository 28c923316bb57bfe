/*
 * Shows one field of incoming race-timing messages in a label, and the control's DataType decides
 * which field. DataString takes the raw message and its field list, picks a message family from
 * the prefix, and routes the matching field through SetText, which marshals the write onto the UI
 * thread. ChangeDefaultValue marshals DefaultValue in the same way, and DefaultValue sets a
 * placeholder mask and an alignment for each type. The stored special setting is state shared
 * between DataString and DefaultValue. The type also drives DataString, OnPaint and the localized
 * names that GetDropDownList, GetTypeDataControlString and SetTypeDataControlFromString exchange
 * with an editor. OnPaint draws time-like types anchored at the right edge with fixed digit
 * widths, and SetVisibleCore adds a fade through WinAPI.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.ComponentModel;

namespace ToolboxLibrary
{
    public partial class DataControl : LabelControl
    {
        /// <summary>
        /// Horizontal padding unit in pixels. OnPaint applies it five times on each side, and only
        /// when DefaultBackGround is set. The vertical position there comes from the measured glyph
        /// height, not from a fixed margin.
        /// </summary>
        private const int TEXT_LEFTRIGHT_MARGIN = 4;
        private const int TEXT_UPDOWN_MARGIN = 2;
        private const string REPLACE_CRLF = "#*#";

        /// <summary>
        /// Backing field for TypeDataControl. DefaultValue, DataString, OnPaint and
        /// GetTypeDataControlString all switch on it. One value therefore decides the placeholder
        /// mask, which message field is shown and whether the fixed-width painting path is used.
        /// Writing the field directly skips the setter, so no placeholder reset and no DataChanged
        /// event would follow.
        /// </summary>
        private DataType _typeDataControl;
        private string _dataString = string.Empty;
        private StringFormat stringFormat = new StringFormat(StringFormatFlags.MeasureTrailingSpaces);

        private bool firstValue = true;
        private bool _blockControl = false;
        /// <summary>
        /// Last SpecialSetting passed to DataString. It starts at the enum's default value and
        /// changes only when DataString receives a different one. DefaultValue reads it solely to
        /// align the Group type, so for every other type its value has no visible effect.
        /// </summary>
        private SpecialSetting _specialSetting;

        /// <summary>
        /// Raised through OnDataChanged, which in this file is called only from the TypeDataControl
        /// setter. Subscribers are therefore told when the field type is assigned, not when a new
        /// value arrives through DataString or SetText. Handlers run on whatever thread assigned
        /// the property.
        /// </summary>
        public event DataChangedHandler DataChanged;

        #region InitializeControl
        /// <summary>
        /// Sets the painting styles before any value is shown. Text starts as the short mask, and
        /// TypeDataControl keeps its backing field's default until a caller assigns a type. That
        /// first assignment replaces the mask through DefaultValue.
        /// </summary>
        public DataControl()
        {
            // Builds the designer-generated part of the control first. The margin and text
            // assigned by the lines that follow override anything it sets.
            InitializeComponent();

            // User painting with double buffering avoids flicker as values update many times a
            // second. Transparent backgrounds are allowed so the control can sit over graphics.
            SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);

            // The control is never selectable, so it cannot take keyboard focus away from the
            // host.
            SetStyle(ControlStyles.Selectable, false);
            // Applies the style bits set above to the existing window at once. Without this call
            // the new styles would take effect only when the handle is next created.
            UpdateStyles();

            // A zero margin lets layout containers such as flow or table panels place neighbouring
            // controls flush against this one.
            Margin = new Padding(0);

            // Placeholder shown until a type is set or data arrives.
            Text = "#####";

        }
        #endregion

        #region Properties

        /// <summary>
        /// The attribute names Number as the designer's default for the property. It does not set
        /// the backing field, which keeps its own initial value.
        /// </summary>
        [DefaultValue(typeof(DataType), "DataType.Number")]
        [Browsable(true)]
        public DataType TypeDataControl
        {
            get { return _typeDataControl; }
            // The field is written before DefaultValue runs, because DefaultValue reads
            // _typeDataControl and would otherwise apply the previous type's mask. The event is
            // raised last, so handlers already see the new placeholder text and alignment.
            set
            {
                _typeDataControl = value;
                // The placeholder text and alignment are re-applied on every type change, because
                // firstValue is never cleared.
                if (firstValue)
                {
                    // Replacing Text with the mask discards whatever value the control showed.
                    // After a type change the control stays on the placeholder until DataString or
                    // SetText delivers data for the new type. For example, switching from Name to
                    // Gap turns a shown name into the right-aligned time mask.
                    DefaultValue();
                }
                // Listeners are notified even when the same type is assigned again.
                OnDataChanged(new EventArgs());
            }
        }
        
        /// <summary>
        /// Hidden from the property grid and never written by the designer, so the flag exists only
        /// at run time and begins as false on every new instance.
        /// </summary>
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Boolean BlockControl
        {
            get { return _blockControl; }
            set { _blockControl = value; }
        }
        #endregion

        #region PublicMethods
        /// <summary>
        /// Imposta il valore di default in base al tipo del dato
        /// </summary>
        public void DefaultValue()
        {
            // A type with no case below leaves the switch untouched, so its Text and TextAlign
            // keep whatever they held before. Every case writes both values, so a type change also
            // resets an alignment set elsewhere, for example in the designer.
            switch (_typeDataControl)
            {
                case DataType.Time:
                case DataType.TotalTime:
                case DataType.RunTime:
                case DataType.LapTime:
                case DataType.BestTime:
                case DataType.Gap:
                case DataType.ModifiedTime:
                case DataType.HorseMaxTime:
                case DataType.HorseLimitTime:
                case DataType.HorseMaxTime2:
                case DataType.HorseLimitTime2:
                case DataType.FirstPhaseTime:
                case DataType.BestTimeTime:
                case DataType.BestTimeGap:
                case DataType.PrevTime:
                case DataType.PrevGap:
                case DataType.NextTime:
                case DataType.NextGap:
                case DataType.TimeBlue:
                case DataType.TotalTimeBlue:
                case DataType.RunTimeBlue:
                case DataType.LapTimeBlue:
                case DataType.GapBlue:
                    // The time mask is right-aligned. That alignment shows only for the types here
                    // that use base label painting, such as HorseMaxTime, HorseLimitTime or
                    // FirstPhaseTime. The types in OnPaint's time case draw through their own
                    // path.
                    Text = "##:##:##.####";
                    TextAlign = ContentAlignment.MiddleRight;
                    break;

                case DataType.Penalty:
                case DataType.PenaltyBlue:
                case DataType.VelocitaStSp:
                case DataType.VelocitaLap:
                    // Penalties and speeds get the short mask with right alignment. Penalty and
                    // PenaltyBlue go through OnPaint's fixed-width path. VelocitaStSp and
                    // VelocitaLap use base painting, where this TextAlign applies.
                    Text = "#####";
                    TextAlign = ContentAlignment.MiddleRight;
                    break;

                // Number, rank and run fields are grouped with the text fields. Numeric values
                // such as a rank are therefore left-aligned, unlike times and penalties.
                case DataType.Number:
                case DataType.Rank:
                case DataType.Run:
                case DataType.SwimLength:
                case DataType.SwimHead:
                case DataType.SwimLaps:
                case DataType.SwimEvent:
                case DataType.SwimSex:
                case DataType.SwimStyle:
                case DataType.SwimCategory:
                case DataType.Name:
                case DataType.Nation:
                case DataType.Club:
                case DataType.Lap:
                case DataType.RunningGroup:
                case DataType.HorseName:
                case DataType.Phase:
                case DataType.RaceName:
                case DataType.BestTimeNum:
                case DataType.BestTimeNome:
                case DataType.BestTimeNazione:
                case DataType.PrevRank:
                case DataType.PrevNum:
                case DataType.PrevNome:
                case DataType.PrevNazione:
                case DataType.NextRank:
                case DataType.NextNum:
                case DataType.NextNome:
                case DataType.NextNazione:
                case DataType.NumberBlue:
                case DataType.RankBlue:
                case DataType.RunBlue:
                case DataType.NameBlue:
                case DataType.NationBlue:
                case DataType.ClubBlue:
                case DataType.GroupBlue:
                case DataType.LapBlue:
                case DataType.BestTimeSocieta:
                case DataType.PrevSocieta:
                case DataType.SuccSocieta:
                    // None of the types in this group appears in OnPaint's time case. All of them
                    // use base label painting, so the left alignment set here is the one that
                    // takes effect.
                    Text = "#####";
                    TextAlign = ContentAlignment.MiddleLeft;
                    break;

                // Group has its own case because its alignment depends on _specialSetting.
                // GroupBlue sits with the left-aligned text fields and ignores the setting.
                case DataType.Group:
                    
                    Text = "#####";
                    // Only Group depends on the special setting: it is centred for Falcon and
                    // left-aligned otherwise.
                    if (_specialSetting == SpecialSetting.Falcon)
                    {
                        // Because DataString calls ChangeDefaultValue whenever the setting
                        // changes, the Group alignment follows the setting from the next message
                        // on. That call also resets Text to this mask.
                        TextAlign = ContentAlignment.MiddleCenter;
                    }
                    else
                    {
                        TextAlign = ContentAlignment.MiddleLeft;
                    }
                    break;
            }
        }
        
        /// <summary>
        /// Contenuto della trama dati
        /// </summary>
        public void DataString(string data, List<string> datas, SpecialSetting specialSetting)
        {

            // A change of special setting re-applies the placeholder and alignment first, because
            // the Group alignment depends on it. This happens before any new value is written.
            if (_specialSetting != specialSetting)
            {
                // The setting is stored before ChangeDefaultValue runs, because DefaultValue reads
                // _specialSetting to align Group. Storing it afterwards would apply the old
                // alignment.
                _specialSetting = specialSetting;
                // The reset applies to every type, not just Group. Any change of setting therefore
                // replaces the shown value with the mask, and if this message carries no field for
                // the control's type, the mask stays until a later message does. This call sits
                // outside the try block below, so an exception from it reaches the caller.
                ChangeDefaultValue();
            }
            // The first prefix test that passes wins, and the remaining families are not tried. If
            // a prefix matches but the field count is too small, control moves on to the next
            // prefix test, which cannot match either, so the call does nothing. A null data string
            // throws on StartsWith and is swallowed here as well, which leaves the display
            // unchanged.
            try
            {
                // Each message family is recognised by its prefix and a minimum field count. The
                // count must be greater than the highest index read in that branch, here 38, or
                // the lookup throws and the empty catch below drops the whole message.
                if (data.StartsWith("$STARTXT") && datas.Count > 38)
                {
                    // When datas[1] is "2", only the best, previous and next competitor fields are
                    // taken from the message. The blue and normal competitor fields are skipped
                    // for that message.
                    if (datas[1] == "2")
                    {
                        // Only the best, previous and next competitor types react to this kind,
                        // and every other type keeps its current text. Indexes 33 to 35 are not
                        // read in this branch, so the blue flag is not consulted and a "2" message
                        // leaves VelocitaStSp and VelocitaLap unchanged.
                        switch (_typeDataControl)
                        {
                            case DataType.BestTimeNum:
                                // For example, with datas[1] equal to "2", a BestTimeNum control
                                // shows datas[16] and a NextGap control shows datas[32].
                                SetText(datas[16]);
                                break;

                            case DataType.BestTimeNome:
                                SetText(datas[17]);
                                break;

                            case DataType.BestTimeNazione:
                                SetText(datas[18]);
                                break;

                            case DataType.BestTimeTime:
                                SetText(datas[19]);
                                break;

                            case DataType.BestTimeGap:
                                SetText(datas[20]);
                                break;

                            case DataType.PrevRank:
                                SetText(datas[21]);
                                break;

                            case DataType.PrevNum:
                                SetText(datas[22]);
                                break;


                            case DataType.PrevNome:
                                SetText(datas[23]);
                                break;


                            case DataType.PrevNazione:
                                SetText(datas[24]);
                                break;


                            case DataType.PrevTime:
                                SetText(datas[25]);
                                break;


                            case DataType.PrevGap:
                                SetText(datas[26]);
                                break;


                            case DataType.NextRank:
                                SetText(datas[27]);
                                break;

                            case DataType.NextNum:
                                SetText(datas[28]);
                                break;

                            case DataType.NextNome:
                                SetText(datas[29]);
                                break;

                            case DataType.NextNazione:
                                SetText(datas[30]);
                                break;
                            case DataType.NextTime:
                                SetText(datas[31]);
                                break;


                            case DataType.NextGap:
                                SetText(datas[32]);
                                break;

                            case DataType.BestTimeSocieta:
                                // The three club fields jump from index 32 to 36, past the indexes
                                // this kind does not read.
                                SetText(datas[36]);
                                break;


                            case DataType.PrevSocieta:
                                SetText(datas[37]);
                                break;

                            case DataType.SuccSocieta:
                                SetText(datas[38]);
                                break;
                        }
                        //sono i dati blu
                    }
                    else
                        if (datas[33] == "B")
                        {
                            // The blue mapping reuses the normal competitor's indexes: number 2,
                            // name 3, nation 6, club 7, rank 8, total 9, run 10, lap 11 and gap
                            // 13. Index 5 has no blue counterpart here, and for a blue message the
                            // horse name comes only from the second pass below.
                            switch (_typeDataControl)
                            {
                                case DataType.NumberBlue:
                                    // Blue number and normal number share datas[2]. Which control
                                    // updates depends only on the "B" flag in datas[33].
                                    SetText(datas[2]);
                                    break;

                                case DataType.NameBlue:
                                    SetText(datas[3]);
                                    break;

                                case DataType.NationBlue:
                                    SetText(datas[6]);
                                    break;

                                case DataType.ClubBlue:
                                    SetText(datas[7]);
                                    break;

                                case DataType.RankBlue:
                                    SetText(datas[8]);
                                    break;

                                case DataType.TotalTimeBlue:
                                    SetText(datas[9]);
                                    break;

                                case DataType.RunTimeBlue:
                                    SetText(datas[10]);
                                    break;

                                case DataType.LapTimeBlue:
                                    SetText(datas[11]);
                                    break;

                                case DataType.GapBlue:
                                    SetText(datas[13]);
                                    break;
                            }
                        }
                        else
                        {
                            // Any message that is neither the "2" kind nor flagged "B" in
                            // datas[33] lands here, whatever else datas[33] holds. Only one of the
                            // blue and normal branches runs, so a Name control is not updated by a
                            // blue message and a NameBlue control is not updated by a normal one.
                            switch (_typeDataControl)
                            {
                                case DataType.Number:
                                    SetText(datas[2]);
                                    break;

                                case DataType.Name:
                                    SetText(datas[3]);
                                    break;

                                case DataType.HorseName:
                                    SetText(datas[5]);
                                    break;

                                case DataType.Nation:
                                    SetText(datas[6]);
                                    break;

                                case DataType.Club:
                                    SetText(datas[7]);
                                    break;

                                case DataType.Rank:
                                    SetText(datas[8]);
                                    break;

                                case DataType.TotalTime:
                                    SetText(datas[9]);
                                    break;

                                case DataType.RunTime:
                                    SetText(datas[10]);
                                    break;

                                case DataType.LapTime:
                                    SetText(datas[11]);
                                    break;

                                case DataType.Gap:
                                    // Gap reads index 13 and skips index 12, which no branch of
                                    // this family reads. GapBlue above does the same.
                                    SetText(datas[13]);
                                    break;

                                // These types are listed only so that they are ignored here. They
                                // are filled from other message families.
                                case DataType.Time:
                                case DataType.Group:
                                case DataType.Lap:
                                case DataType.BestTime:
                                case DataType.RunningGroup:
                                    break;
                            }
                        }
                    // This second pass runs for every message except the "2" kind, blue or not. It
                    // fills the shared fields (group, best, previous, next, speeds, clubs) from
                    // the same indexes used in the "2" branch above.
                    if (datas[1] != "2")
                    switch (_typeDataControl)
                    {
                        // A case that ends in a bare break acts exactly like an unlisted type and
                        // leaves the text alone. TotalTime, RunTime, LapTime and Gap were already
                        // set by the normal branch when the message is not blue. For a blue
                        // message they stay unchanged.
                        case DataType.Lap:
                        case DataType.TotalTime:
                        case DataType.RunTime:
                        case DataType.LapTime:
                        case DataType.BestTime:
                        case DataType.Gap:
                        case DataType.RunningGroup:
                        case DataType.ModifiedTime:
                        case DataType.HorseMaxTime:
                        case DataType.HorseLimitTime:
                        case DataType.HorseMaxTime2:
                        case DataType.HorseLimitTime2:
                        case DataType.FirstPhaseTime:
                        case DataType.Phase:
                        case DataType.RaceName:
                            break;

                        case DataType.HorseName :
                            // HorseName is read in both passes. For a normal message the same
                            // datas[5] is written twice with no visible difference. For a blue
                            // message this is the only write, so a HorseName control also follows
                            // blue competitors.
                            SetText(datas[5]);
                            break;


                        case DataType.Group:
                            // Group is filled from datas[15] whether or not the message is blue.
                            // GroupBlue has no case in this family, so it keeps its text.
                            SetText(datas[15]);
                            break;

                        case DataType.BestTimeNum:
                            // From here the indexes repeat the "2" branch: best competitor 16 to
                            // 20, previous 21 to 26, next 27 to 32 and clubs 36 to 38. A best,
                            // previous or next control therefore updates from every $STARTXT
                            // message that passes the count check.
                            SetText(datas[16]);
                            break;


                        case DataType.BestTimeNome:
                            SetText(datas[17]);
                            break;

                        case DataType.BestTimeNazione:
                            SetText(datas[18]);
                            break;

                        case DataType.BestTimeTime:
                            SetText(datas[19]);
                            break;


                        case DataType.BestTimeGap:
                            SetText(datas[20]);
                            break;


                        case DataType.PrevRank:
                            SetText(datas[21]);
                            break;


                        case DataType.PrevNum:
                            SetText(datas[22]);
                            break;


                        case DataType.PrevNome:
                            SetText(datas[23]);
                            break;


                        case DataType.PrevNazione:
                            SetText(datas[24]);
                            break;


                        case DataType.PrevTime:
                            SetText(datas[25]);
                            break;


                        case DataType.PrevGap:
                            SetText(datas[26]);
                            break;


                        case DataType.NextRank:
                            SetText(datas[27]);
                            break;


                        case DataType.NextNum:
                            SetText(datas[28]);
                            break;


                        case DataType.NextNome:
                            SetText(datas[29]);
                            break;


                        case DataType.NextNazione:
                            SetText(datas[30]);
                            break;


                        case DataType.NextTime:
                            SetText(datas[31]);
                            break;


                        case DataType.NextGap:
                            SetText(datas[32]);
                            break;


                        case DataType.VelocitaStSp:
                            // The two speed types are read only in this second pass, from
                            // datas[34] and datas[35]. They update from normal and blue messages
                            // but never from the "2" kind.
                            SetText(datas[34]);
                            break;


                        case DataType.VelocitaLap:
                            SetText(datas[35]);
                            break;


                        case DataType.BestTimeSocieta:
                            SetText(datas[36]);
                            break;


                        case DataType.PrevSocieta:
                            SetText(datas[37]);
                            break;


                        case DataType.SuccSocieta:
                            SetText(datas[38]);
                            break;


                    }
                }
                else
                    if (data.StartsWith("$STARTXR") && datas.Count > 4)
                    {
                        // The count test guarantees that datas[4], the highest index read in this
                        // family, exists. Any value other than "B" there, including an empty
                        // field, selects the normal mapping.
                        if (datas[4] != "B")
                        {
                            switch (_typeDataControl)
                            {
                                // Rank is matched only to do nothing, which is the same outcome as
                                // any unlisted type such as Number or Name.
                                case DataType.Rank:
                                    break;

                                case DataType.Time:
                                    // A plain Time control takes datas[1]. This family is where
                                    // Time is filled, because the $STARTXT branches pass it by.
                                    SetText(datas[1]);
                                    break;

                                case DataType.Penalty:
                                    SetText(datas[2]);
                                    break;

                                // ModifiedTime is set only for a normal message in this family. A
                                // blue message has no matching case, so the value from the
                                // previous normal message stays.
                                case DataType.ModifiedTime:
                                    SetText(datas[3]);
                                    break;
                            }
                        }
                        else
                        {
                            switch (_typeDataControl)
                            {
                                // The blue side covers only time and penalty, from the same
                                // indexes 1 and 2 that the normal side uses.
                                case DataType.TimeBlue:
                                    SetText(datas[1]);
                                    break;

                                case DataType.PenaltyBlue:
                                    SetText(datas[2]);
                                    break;
                            }
                        }
                    }
                    else
                        if (data.StartsWith("$STARTXA") && datas.Count > 16)
                        {
                            // The switches below read localtype, so the remap affects only this
                            // message and only this family. The same control still reacts as Time
                            // to $STARTXR messages.
                            DataType localtype = _typeDataControl;
                            // Inside an InfoControl, a plain time field shows the total time from
                            // this family. Only the local copy is remapped, so the stored type
                            // stays unchanged.
                            if (Parent != null && Parent.GetType() == typeof(InfoControl))
                            {
                                // The exact type comparison means that a parent of a subclass of
                                // InfoControl does not trigger the remap. With no parent, the
                                // check stops at the null test.
                                if (localtype == DataType.Time)
                                {
                                    // For example, a Time control inside an InfoControl that
                                    // receives a $STARTXAR message shows datas[6], the field the
                                    // TotalTime case reads.
                                    localtype = DataType.TotalTime;
                                }
                                // TimeBlue becomes TotalTimeBlue. That type is read only in the
                                // non-$STARTXAR branch, from datas[6], so a $STARTXAR message
                                // leaves such a control unchanged.
                                if (localtype == DataType.TimeBlue)
                                {
                                    localtype = DataType.TotalTimeBlue;
                                }
                            }
                            // "$STARTXAR" carries the normal competitor. Any other "$STARTXA..."
                            // message is read with the blue mapping, which still fills a few
                            // shared fields such as first-phase time, running group and modified
                            // time.
                            if (data.StartsWith("$STARTXAR"))
                            {
                                // Every index from 1 to 16 is read in this branch, and the count
                                // test above requires at least 17 fields. Time is listed as a
                                // no-op, so outside an InfoControl a Time control ignores this
                                // family.
                                switch (localtype)
                                {
                                    case DataType.Time:                        
                                    case DataType.Penalty:
                                    case DataType.Run:
                                    case DataType.SwimLength:
                                    case DataType.SwimHead:
                                    case DataType.SwimLaps:
                                    case DataType.SwimEvent:
                                    case DataType.SwimSex:
                                    case DataType.SwimStyle:
                                    case DataType.SwimCategory:
                                    case DataType.BestTime:
                                        break;

                                    case DataType.Name:
                                        // The $STARTXA layout differs from $STARTXT. Here name,
                                        // nation and club are fields 1, 2 and 4, where $STARTXT
                                        // uses 3, 6 and 7.
                                        SetText(datas[1]);
                                        break;

                                    case DataType.Nation:
                                        SetText(datas[2]);
                                        break;

                                    case DataType.HorseName:
                                        SetText(datas[3]);
                                        break;

                                    case DataType.Club:
                                        SetText(datas[4]);
                                        break;

                                    case DataType.Group:
                                        SetText(datas[5]);
                                        break;

                                    // Both TotalTime controls and, inside an InfoControl, remapped
                                    // Time controls end up here.
                                    case DataType.TotalTime:
                                        SetText(datas[6]);
                                        break;

                                    case DataType.RunTime:
                                        SetText(datas[7]);
                                        break;

                                    case DataType.LapTime:
                                        SetText(datas[8]);
                                        break;

                                    // BestTimeTime is read from datas[9] in both sub-branches, so
                                    // it updates from every $STARTXA message, normal or not.
                                    case DataType.BestTimeTime:
                                        SetText(datas[9]);
                                        break;

                                    case DataType.FirstPhaseTime:
                                        SetText(datas[10]);
                                        break;

                                    case DataType.Gap:
                                        SetText(datas[11]);
                                        break;

                                    case DataType.ModifiedTime:
                                        SetText(datas[12]);
                                        break;

                                    case DataType.Lap:
                                        SetText(datas[13]);
                                        break;

                                    case DataType.Rank:
                                        SetText(datas[14]);
                                        break;

                                    case DataType.RunningGroup:
                                        SetText(datas[15]);
                                        break;

                                    case DataType.Number:
                                        // Number sits at the end of this layout, in datas[16], the
                                        // highest index the count test protects.
                                        SetText(datas[16]);
                                        break;

                                }
                            }
                            else
                            {
                                // For any $STARTXA message other than $STARTXAR, the blue types
                                // read the same indexes as their normal twins in the branch above.
                                // FirstPhaseTime, RunningGroup, ModifiedTime and BestTimeTime are
                                // read here too, so those four update from both kinds.
                                switch (localtype)
                                {
                                    case DataType.FirstPhaseTime: SetText(datas[10]); break;

                                    case DataType.RunningGroup: SetText(datas[15]); break;

                                    case DataType.ModifiedTime: SetText(datas[12]); break;

                                    case DataType.TimeBlue:
                                    case DataType.PenaltyBlue:
                                    case DataType.RunBlue:
                                        break;
                                    
                                    case DataType.NameBlue:
                                        // NameBlue reads datas[1], the index Name uses in the
                                        // $STARTXAR branch. A blue name control follows these
                                        // messages, and a normal Name control does not.
                                        SetText(datas[1]);
                                        break;

                                    case DataType.NationBlue:
                                        SetText(datas[2]);
                                        break;

                                    // HorseName is matched to do nothing, and datas[3] is not read
                                    // in this branch. A message in this branch therefore never
                                    // changes the horse name.
                                    case DataType.HorseName:
                                        break;

                                    case DataType.ClubBlue:
                                        SetText(datas[4]);
                                        break;

                                    case DataType.GroupBlue:
                                        SetText(datas[5]);
                                        break;

                                    case DataType.TotalTimeBlue:
                                        SetText(datas[6]);
                                        break;

                                    case DataType.RunTimeBlue:
                                        SetText(datas[7]);
                                        break;

                                    case DataType.LapTimeBlue:
                                        SetText(datas[8]);
                                        break;

                                    case DataType.BestTimeTime:
                                        SetText(datas[9]);
                                        break;

                                    case DataType.GapBlue:
                                        SetText(datas[11]);
                                        break;

                                    case DataType.LapBlue:
                                        SetText(datas[13]);
                                        break;

                                    case DataType.RankBlue:
                                        SetText(datas[14]);
                                        break;

                                    case DataType.NumberBlue:
                                        SetText(datas[16]);
                                        break;
                                }
                            }
                        }
                        else
                            if (data.StartsWith("$STARTXN") && datas.Count > 7)
                            {
                                // The swimming types take indexes 1 to 7 in the order SwimSex,
                                // SwimStyle, SwimCategory, SwimEvent, SwimLength, SwimHead and
                                // SwimLaps. The count test requires the eighth field, index 7.
                                switch (_typeDataControl)
                                {
                                    case DataType.SwimSex:
                                        SetText(datas[1]);
                                        break;

                                    case DataType.SwimStyle:
                                        SetText(datas[2]);
                                        break;

                                    case DataType.SwimCategory:
                                        SetText(datas[3]);
                                        break;

                                    case DataType.SwimEvent:
                                        SetText(datas[4]);
                                        break;

                                    case DataType.SwimLength:
                                        SetText(datas[5]);
                                        break;

                                    case DataType.SwimHead:
                                        SetText(datas[6]);
                                        break;

                                    case DataType.SwimLaps:
                                        SetText(datas[7]);
                                        break;

                                }
                            }
                            else
                                if (data.StartsWith("$STARTXD"))
                                {
                                    // This family has no count test, so a message with fewer
                                    // fields than the index a type needs throws inside the try and
                                    // is dropped. For example, a RaceName control needs eight
                                    // fields to reach datas[7], while a HorseMaxTime control needs
                                    // only two.
                                    switch (_typeDataControl)
                                    {
                                        // FirstPhaseTime is listed only to do nothing here. It is
                                        // filled from $STARTXA messages instead.
                                        case DataType.FirstPhaseTime:
                                            break;

                                        case DataType.HorseMaxTime:
                                            // The four horse time fields take indexes 1 to 4 in
                                            // the order HorseMaxTime, HorseLimitTime,
                                            // HorseMaxTime2, HorseLimitTime2.
                                            SetText(datas[1]);
                                            break;

                                        case DataType.HorseLimitTime:
                                            SetText(datas[2]);
                                            break;

                                        case DataType.HorseMaxTime2:
                                            SetText(datas[3]);
                                            break;

                                        case DataType.HorseLimitTime2:
                                            SetText(datas[4]);
                                            break;

                                        case DataType.Run:
                                            // Run, Phase and RaceName follow at indexes 5, 6 and
                                            // 7. RunBlue has no case in this family.
                                            SetText(datas[5]);
                                            break;

                                        case DataType.Phase:
                                            SetText(datas[6]);
                                            break;

                                        case DataType.RaceName:
                                            SetText(datas[7]);
                                            break;
                                    }
                                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Assegna il valore di default alla label
        /// </summary>
        public void ChangeDefaultValue()
        {
            // Marshals to the UI thread synchronously, so the defaults are applied before
            // DataString goes on to write the new value.
            if (InvokeRequired)
            {
                // Invoke blocks the calling thread until the UI thread has run DefaultValue. When
                // DataString continues, the mask is already in place, and a SetText queued
                // afterwards lands on top of it. The delegate points back to this method, which
                // then finds InvokeRequired false.
                ChangeDefaultValueCallback d = ChangeDefaultValue;
                Invoke(d, new object[] { });
            }
            else
            {
                // On the UI thread the defaults apply at once, with no queueing.
                DefaultValue();
            }
        }

        /// <summary>
        /// Assegna il testo alla label
        /// </summary>
        /// <param name="text"></param>
        public void SetText(string text)
        {
            // Uses BeginInvoke, so a caller off the UI thread does not wait. The text appears once
            // the UI thread processes the message queue, in the order the calls were queued.
            if (InvokeRequired)
            {
                // The callback re-enters SetText on the UI thread, where InvokeRequired is false
                // and the text is written directly. Because the caller does not wait, a burst of
                // messages queues one write per message, and the label passes through each value
                // in turn.
                SetTextCallback d = SetText;
                BeginInvoke(d, new object[] { text });
            }
            else
            {
                // Assigning Text invalidates the label, so OnPaint draws the new value at the next
                // paint.
                Text = text;
            }
        }

        /// <summary>
        /// Restituisce la stringa della lista da visualizzare nel editor dei valori
        /// </summary>
        /// <returns></returns>
        public String GetDropDownList()
        {
            // Entries are joined with '|' and no separator follows the last one, so splitting on
            // '|' gives one item per entry and no empty item. Each entry uses the same MultiLang
            // id and text as GetTypeDataControlString and SetTypeDataControlFromString, so a
            // chosen item can be turned back into its DataType by string equality. The entries
            // follow the order written here, not the ids; for example, id 7 comes before id 6.
            return MultiLang.ml.ml_string(3, "Numero") + "|" +
                MultiLang.ml.ml_string(4, "Tempo") + "|" +
                MultiLang.ml.ml_string(5, "Posizione") + "|" +
                MultiLang.ml.ml_string(7, "Penalità") + "|" +
                MultiLang.ml.ml_string(6, "Manche") + "|" +
                MultiLang.ml.ml_string(8, "Lunghezza") + "|" +
                MultiLang.ml.ml_string(11, "Batteria") + "|" +
                MultiLang.ml.ml_string(10, "Giri") + "|" +
                MultiLang.ml.ml_string(9, "Evento") + "|" +
                MultiLang.ml.ml_string(12, "Sesso") + "|" +
                MultiLang.ml.ml_string(13, "Stile") + "|" +
                MultiLang.ml.ml_string(14, "Categoria") + "|" +
                MultiLang.ml.ml_string(15, "Nome") + "|" +
                MultiLang.ml.ml_string(16, "Nazione") + "|" +
                MultiLang.ml.ml_string(17, "Società") + "|" +
                MultiLang.ml.ml_string(18, "Gruppo") + "|" +
                MultiLang.ml.ml_string(19, "Lap") + "|" +
                MultiLang.ml.ml_string(20, "Tempo Totale") + "|" +
                MultiLang.ml.ml_string(21, "Tempo Manche") + "|" +
                MultiLang.ml.ml_string(22, "Tempo Lap") + "|" +
                MultiLang.ml.ml_string(101, "Velocità Media") + "|" +
                MultiLang.ml.ml_string(102, "Velocità Lap") + "|" +
                MultiLang.ml.ml_string(23, "Tempo Migliore") + "|" +
                MultiLang.ml.ml_string(24, "Distacco") + "|" +
                MultiLang.ml.ml_string(25, "Cavallo") + "|" +
                MultiLang.ml.ml_string(26, "Corr. Crono") + "|" +
                MultiLang.ml.ml_string(27, "Tempo Massimo") + "|" +
                MultiLang.ml.ml_string(28, "Tempo Limite") + "|" +
                MultiLang.ml.ml_string(29, "Tempo Massimo F2") + "|" +
                MultiLang.ml.ml_string(30, "Tempo Limite F2") + "|" +
                MultiLang.ml.ml_string(115, "Gruppo in Corsa") + "|" +
                MultiLang.ml.ml_string(33, "Tempo 1a Fase") + "|" +
                MultiLang.ml.ml_string(31, "Fase") + "|" +
                MultiLang.ml.ml_string(32, "Nome Gara") + "|" +
                MultiLang.ml.ml_string(34, "Miglior Tempo") + "|" +
                MultiLang.ml.ml_string(35, "Num. Miglior Tempo") + "|" +
                MultiLang.ml.ml_string(36, "Nome Miglior Tempo") + "|" +
                MultiLang.ml.ml_string(37, "Naz. Miglior Tempo") + "|" +
                MultiLang.ml.ml_string(38, "Distaco Miglior Tempo") + "|" +
                MultiLang.ml.ml_string(103, "Società Miglior Tempo") + "|" +
                MultiLang.ml.ml_string(39, "Pos. Precedente") + "|" +
                MultiLang.ml.ml_string(41, "Tempo Precedente") + "|" +
                MultiLang.ml.ml_string(40, "Numero Precedente") + "|" +
                MultiLang.ml.ml_string(42, "Nome Precedente") + "|" +
                MultiLang.ml.ml_string(43, "Naz. Precedente") + "|" +
                MultiLang.ml.ml_string(44, "Dist. Precedente") + "|" +
                MultiLang.ml.ml_string(104, "Società Precedente") + "|" +
                MultiLang.ml.ml_string(45, "Pos. Successivo") + "|" +
                MultiLang.ml.ml_string(46, "Tempo Successivo") + "|" +
                MultiLang.ml.ml_string(47, "Num. Successivo") + "|" +
                MultiLang.ml.ml_string(48, "Nome Successivo") + "|" +
                MultiLang.ml.ml_string(49, "Naz. Successivo") + "|" +
                MultiLang.ml.ml_string(50, "Dist. Successivo") + "|" +
                MultiLang.ml.ml_string(105, "Società Successivo") + "|" +
                MultiLang.ml.ml_string(51, "Numero Blu") + "|" +
                MultiLang.ml.ml_string(52, "Tempo Blu") + "|" +
                MultiLang.ml.ml_string(53, "Pos. Blu") + "|" +
                MultiLang.ml.ml_string(54, "Pen. Blu") + "|" +
                MultiLang.ml.ml_string(55, "Manche Blu") + "|" +
                MultiLang.ml.ml_string(57, "Nome Blu") + "|" +
                MultiLang.ml.ml_string(56, "Nazione Blu") + "|" +
                MultiLang.ml.ml_string(58, "Società Blu") + "|" +
                MultiLang.ml.ml_string(59, "Gruppo Blu") + "|" +
                MultiLang.ml.ml_string(60, "Lap Blu") + "|" +
                MultiLang.ml.ml_string(61, "Tempo Totale Blu") + "|" +
                MultiLang.ml.ml_string(62, "Tempo Manche Blu") + "|" +
                MultiLang.ml.ml_string(63, "Tempo Lap Blu") + "|" +
                MultiLang.ml.ml_string(64, "Dist. Blu");
        }

        /// <summary>
        /// Restituisce la stringa del tipo del dato del controllo
        /// </summary>
        /// <returns></returns>
        public String GetTypeDataControlString()
        {
            // Returns the same translated label that GetDropDownList lists for the type, so an
            // editor can match the current item by text. It reads the property rather than the
            // field, which gives the same value because the getter only returns the field.
            switch (TypeDataControl)
            {
                case DataType.Number:
                    // Each case returns at once, so at most one label is produced. The ids and
                    // texts must stay identical to those in GetDropDownList and
                    // SetTypeDataControlFromString for the round trip from type to text and back
                    // to work.
                    return MultiLang.ml.ml_string(3, "Numero");

                case DataType.Time:
                    return MultiLang.ml.ml_string(4, "Tempo");

                case DataType.Rank:
                    return MultiLang.ml.ml_string(5, "Posizione");

                case DataType.Penalty:
                    return MultiLang.ml.ml_string(7, "Penalità");

                case DataType.Run:
                    return MultiLang.ml.ml_string(6, "Manche");

                case DataType.SwimLength:
                    return MultiLang.ml.ml_string(8, "Lunghezza");

                case DataType.SwimHead:
                    return MultiLang.ml.ml_string(11, "Batteria");

                case DataType.SwimLaps:
                    return MultiLang.ml.ml_string(10, "Giri");

                case DataType.SwimEvent:
                    return MultiLang.ml.ml_string(9, "Evento");

                case DataType.SwimSex:
                    return MultiLang.ml.ml_string(12, "Sesso");

                case DataType.SwimStyle:
                    return MultiLang.ml.ml_string(13, "Stile");

                case DataType.SwimCategory:
                    return MultiLang.ml.ml_string(14, "Categoria");
                
                case DataType.Name:
                    return MultiLang.ml.ml_string(15, "Nome");

                case DataType.Nation:
                    return MultiLang.ml.ml_string(16, "Nazione");

                case DataType.Club:
                    return MultiLang.ml.ml_string(17, "Società");

                case DataType.Group:
                    return MultiLang.ml.ml_string(18, "Gruppo");

                case DataType.Lap:
                    return MultiLang.ml.ml_string(19, "Lap");

                case DataType.TotalTime:
                    return MultiLang.ml.ml_string(20, "Tempo Totale");

                case DataType.RunTime:
                    return MultiLang.ml.ml_string(21, "Tempo Manche");

                case DataType.LapTime:
                    return MultiLang.ml.ml_string(22, "Tempo Lap");

                case DataType.BestTime:
                    return MultiLang.ml.ml_string(23, "Tempo Migliore");

                case DataType.Gap:
                    return MultiLang.ml.ml_string(24, "Distacco");

                case DataType.HorseName:
                    return MultiLang.ml.ml_string(25, "Cavallo");

                case DataType.ModifiedTime :
                    return MultiLang.ml.ml_string(26, "Corr. Crono");

                case DataType.HorseMaxTime:
                    return MultiLang.ml.ml_string(27, "Tempo Massimo");

                case DataType.HorseLimitTime:
                    return MultiLang.ml.ml_string(28, "Tempo Limite");

                case DataType.HorseMaxTime2:
                    return MultiLang.ml.ml_string(29, "Tempo Massimo F2");

                case DataType.HorseLimitTime2:
                    return MultiLang.ml.ml_string(30, "Tempo Limite F2");

                case DataType.RunningGroup :
                    return MultiLang.ml.ml_string(115, "Gruppo in Corsa");

                case DataType.FirstPhaseTime:
                    return MultiLang.ml.ml_string(33, "Tempo 1a Fase");

                case DataType.Phase:
                    return MultiLang.ml.ml_string(31, "Fase");

                case DataType.RaceName:
                    return MultiLang.ml.ml_string(32, "Nome Gara");

                case DataType.BestTimeTime:
                    return MultiLang.ml.ml_string(34, "Miglior Tempo");

                case DataType.BestTimeNum:
                    return MultiLang.ml.ml_string(35, "Num. Miglior Tempo");

                case DataType.BestTimeNome:
                    return MultiLang.ml.ml_string(36, "Nome Miglior Tempo");

                case DataType.BestTimeNazione:
                    return MultiLang.ml.ml_string(37, "Naz. Miglior Tempo");

                case DataType.BestTimeGap:
                    return MultiLang.ml.ml_string(38, "Distaco Miglior Tempo");

                case DataType.PrevRank:
                    return MultiLang.ml.ml_string(39, "Pos. Precedente");

                case DataType.PrevTime:
                    return MultiLang.ml.ml_string(41, "Tempo Precedente");

                case DataType.PrevNum:
                    return MultiLang.ml.ml_string(40, "Numero Precedente");

                case DataType.PrevNome:
                    return MultiLang.ml.ml_string(42, "Nome Precedente");

                case DataType.PrevNazione:
                    return MultiLang.ml.ml_string(43, "Naz. Precedente");

                case DataType.PrevGap:
                    return MultiLang.ml.ml_string(44, "Dist. Precedente");

                case DataType.NextRank:
                    return MultiLang.ml.ml_string(45, "Pos. Successivo");

                case DataType.NextTime:
                    return MultiLang.ml.ml_string(46, "Tempo Successivo");

                case DataType.NextNum:
                    return MultiLang.ml.ml_string(47, "Num. Successivo");

                case DataType.NextNome:
                    return MultiLang.ml.ml_string(48, "Nome Successivo");

                case DataType.NextNazione:
                    return MultiLang.ml.ml_string(49, "Naz. Successivo");

                case DataType.NextGap:
                    return MultiLang.ml.ml_string(50, "Dist. Successivo");

                case DataType.NumberBlue:
                    return MultiLang.ml.ml_string(51, "Numero Blu");

                case DataType.TimeBlue:
                    return MultiLang.ml.ml_string(52, "Tempo Blu");

                case DataType.RankBlue:
                    return MultiLang.ml.ml_string(53, "Pos. Blu");

                case DataType.PenaltyBlue:
                    return MultiLang.ml.ml_string(54, "Pen. Blu");

                case DataType.RunBlue:
                    return MultiLang.ml.ml_string(55, "Manche Blu");

                case DataType.NameBlue:
                    return MultiLang.ml.ml_string(57, "Nome Blu");

                case DataType.NationBlue:
                    return MultiLang.ml.ml_string(56, "Nazione Blu");

                case DataType.ClubBlue:
                    return MultiLang.ml.ml_string(58, "Società Blu");

                case DataType.GroupBlue:
                    return MultiLang.ml.ml_string(59, "Gruppo Blu");

                case DataType.LapBlue:
                    return MultiLang.ml.ml_string(60, "Lap Blu");

                case DataType.TotalTimeBlue:
                    return MultiLang.ml.ml_string(61, "Tempo Totale Blu");

                case DataType.RunTimeBlue:
                    return MultiLang.ml.ml_string(62, "Tempo Manche Blu");

                case DataType.LapTimeBlue:
                    return MultiLang.ml.ml_string(63, "Tempo Lap Blu");

                case DataType.GapBlue:
                    return MultiLang.ml.ml_string(64, "Dist. Blu");

                case DataType.VelocitaStSp:
                    return MultiLang.ml.ml_string(101, "Velocità Media");

                case DataType.VelocitaLap:
                    return MultiLang.ml.ml_string(102, "Velocità Lap");

                case DataType.BestTimeSocieta:
                    return MultiLang.ml.ml_string(103, "Società Miglior Tempo");

                case DataType.PrevSocieta:
                    return MultiLang.ml.ml_string(104, "Società Precedente");

                case DataType.SuccSocieta: // because SuccessivoSocieta is too long
                    return MultiLang.ml.ml_string(105, "Società Successivo");


            }
            // A type without a case above reaches this line and gets an empty string.
            return string.Empty;
        }

        /// <summary>
        /// Imposta il tipo del dato del controllo dalla stringa
        /// </summary>
        /// <param name="typeDataControl"></param>
        public void SetTypeDataControlFromString(String typeDataControl)
        {
            // Each candidate label is fetched from MultiLang on every comparison and matched with
            // ordinal, case-sensitive string equality. A label saved in another language or with
            // different spacing therefore matches nothing. With no match nothing is assigned, and
            // the type, the placeholder and DataChanged all stay as they were.
            if (typeDataControl == MultiLang.ml.ml_string(3, "Numero"))
            {
                // Assigning through the property rather than the field applies the placeholder and
                // raises DataChanged for the new type.
                TypeDataControl = DataType.Number;
            }
            else
                if (typeDataControl == MultiLang.ml.ml_string(4, "Tempo"))
                {
                    // Equality is on the whole string, so "Tempo" matches only Time and never
                    // TotalTime or the other labels that begin with the same word.
                    TypeDataControl = DataType.Time;
                }
                else
                    if (typeDataControl == MultiLang.ml.ml_string(5, "Posizione"))
                    {
                        TypeDataControl = DataType.Rank;
                    }
                    else
                        if (typeDataControl == MultiLang.ml.ml_string(7, "Penalità"))
                        {
                            TypeDataControl = DataType.Penalty;
                        }
                        else
                            if (typeDataControl == MultiLang.ml.ml_string(7, "Penalità"))
                            {
                                TypeDataControl = DataType.Penalty;
                            }
                            else
                                if (typeDataControl == MultiLang.ml.ml_string(6, "Manche"))
                                {
                                    TypeDataControl = DataType.Run;
                                }
                                else
                                    if (typeDataControl == MultiLang.ml.ml_string(8, "Lunghezza"))
                                    {
                                        TypeDataControl = DataType.SwimLength;
                                    }
                                    else
                                        if (typeDataControl == MultiLang.ml.ml_string(11, "Batteria"))
                                        {
                                            TypeDataControl = DataType.SwimHead;
                                        }
                                        else
                                            if (typeDataControl == MultiLang.ml.ml_string(10, "Giri"))
                                            {
                                                TypeDataControl = DataType.SwimLaps;
                                            }
                                            else
                                                if (typeDataControl == MultiLang.ml.ml_string(9, "Evento"))
                                                {
                                                    TypeDataControl = DataType.SwimEvent;
                                                }
                                                else
                                                    if (typeDataControl == MultiLang.ml.ml_string(12, "Sesso"))
                                                    {
                                                        TypeDataControl = DataType.SwimSex;
                                                    }
                                                    else
                                                        if (typeDataControl == MultiLang.ml.ml_string(13, "Stile"))
                                                        {
                                                            TypeDataControl = DataType.SwimStyle;
                                                        }
                                                        else
                                                            if (typeDataControl == MultiLang.ml.ml_string(14, "Categoria"))
                                                            {
                                                                TypeDataControl = DataType.SwimCategory;
                                                            }
                                                            else
                                                                if (typeDataControl == MultiLang.ml.ml_string(15, "Nome"))
                                                                {
                                                                    TypeDataControl = DataType.Name;
                                                                }
                                                                else
                                                                    if (typeDataControl == MultiLang.ml.ml_string(16, "Nazione"))
                                                                    {
                                                                        TypeDataControl = DataType.Nation;
                                                                    }
                                                                    else
                                                                        if (typeDataControl == MultiLang.ml.ml_string(17, "Società"))
                                                                        {
                                                                            TypeDataControl = DataType.Club;
                                                                        }
                                                                        else
                                                                            if (typeDataControl == MultiLang.ml.ml_string(18, "Gruppo"))
                                                                            {
                                                                                TypeDataControl = DataType.Group;
                                                                            }
                                                                            else
                                                                                if (typeDataControl == MultiLang.ml.ml_string(19, "Lap"))
                                                                                {
                                                                                    TypeDataControl = DataType.Lap;
                                                                                }
                                                                                else
                                                                                    if (typeDataControl == MultiLang.ml.ml_string(20, "Tempo Totale"))
                                                                                    {
                                                                                        TypeDataControl = DataType.TotalTime;
                                                                                    }
                                                                                    else
                                                                                        if (typeDataControl == MultiLang.ml.ml_string(21, "Tempo Manche"))
                                                                                        {
                                                                                            TypeDataControl = DataType.RunTime;
                                                                                        }
                                                                                        else
                                                                                            if (typeDataControl == MultiLang.ml.ml_string(22, "Tempo Lap"))
                                                                                            {
                                                                                                TypeDataControl = DataType.LapTime;
                                                                                            }
                                                                                            else
                                                                                                if (typeDataControl == MultiLang.ml.ml_string(23, "Tempo Migliore"))
                                                                                                {
                                                                                                    TypeDataControl = DataType.BestTime;
                                                                                                }
                                                                                                else
                                                                                                    if (typeDataControl == MultiLang.ml.ml_string(24, "Distacco"))
                                                                                                    {
                                                                                                        TypeDataControl = DataType.Gap;
                                                                                                    }
                                                                                                    else
                                                                                                        if (typeDataControl == MultiLang.ml.ml_string(25, "Cavallo"))
                                                                                                        {
                                                                                                            TypeDataControl = DataType.HorseName;
                                                                                                        }
                                                                                                        else
                                                                                                            if (typeDataControl == MultiLang.ml.ml_string(26, "Corr. Crono"))
                                                                                                            {
                                                                                                                TypeDataControl = DataType.ModifiedTime;
                                                                                                            }
                                                                                                            else
                                                                                                                if (typeDataControl == MultiLang.ml.ml_string(27, "Tempo Massimo"))
                                                                                                                {
                                                                                                                    TypeDataControl = DataType.HorseMaxTime;
                                                                                                                }
                                                                                                                else
                                                                                                                    if (typeDataControl == MultiLang.ml.ml_string(28, "Tempo Limite"))
                                                                                                                    {
                                                                                                                        TypeDataControl = DataType.HorseLimitTime;
                                                                                                                    }
                                                                                                                    else
                                                                                                                        if (typeDataControl == MultiLang.ml.ml_string(29, "Tempo Massimo F2"))
                                                                                                                        {
                                                                                                                            TypeDataControl = DataType.HorseMaxTime2;
                                                                                                                        }
                                                                                                                        else
                                                                                                                            if (typeDataControl == MultiLang.ml.ml_string(30, "Tempo Limite F2"))
                                                                                                                            {
                                                                                                                                TypeDataControl = DataType.HorseLimitTime2;
                                                                                                                            }
                                                                                                                            else
                                                                                                                                if (typeDataControl == MultiLang.ml.ml_string(115, "Gruppo in Corsa"))
                                                                                                                                {
                                                                                                                                    TypeDataControl = DataType.RunningGroup;
                                                                                                                                }
                                                                                                                                else
                                                                                                                                    if (typeDataControl == MultiLang.ml.ml_string(33, "Tempo 1a Fase"))
                                                                                                                                    {
                                                                                                                                        TypeDataControl = DataType.FirstPhaseTime;
                                                                                                                                    }
                                                                                                                                    else
                                                                                                                                        if (typeDataControl == MultiLang.ml.ml_string(31, "Fase"))
                                                                                                                                        {
                                                                                                                                            TypeDataControl = DataType.Phase;
                                                                                                                                        }
                                                                                                                                        else
                                                                                                                                            if (typeDataControl == MultiLang.ml.ml_string(32, "Nome Gara"))
                                                                                                                                            {
                                                                                                                                                TypeDataControl = DataType.RaceName;
                                                                                                                                            }
                                                                                                                                            else
                                                                                                                                                if (typeDataControl == MultiLang.ml.ml_string(34, "Miglior Tempo"))
                                                                                                                                                {
                                                                                                                                                    // The first equal label in this chain wins. Two
                                                                                                                                                    // types whose translations came out identical would
                                                                                                                                                    // both resolve to the one tested earlier, here
                                                                                                                                                    // BestTime at id 23 ahead of BestTimeTime at id 34.
                                                                                                                                                    TypeDataControl = DataType.BestTimeTime;
                                                                                                                                                }
                                                                                                                                                else
                                                                                                                                                    if (typeDataControl == MultiLang.ml.ml_string(35, "Num. Miglior Tempo"))
                                                                                                                                                    {
                                                                                                                                                        TypeDataControl = DataType.BestTimeNum;
                                                                                                                                                    }
                                                                                                                                                    else
                                                                                                                                                        if (typeDataControl == MultiLang.ml.ml_string(36, "Nome Miglior Tempo"))
                                                                                                                                                        {
                                                                                                                                                            TypeDataControl = DataType.BestTimeNome;
                                                                                                                                                        }
                                                                                                                                                        else
                                                                                                                                                            if (typeDataControl == MultiLang.ml.ml_string(37, "Naz. Miglior Tempo"))
                                                                                                                                                            {
                                                                                                                                                                TypeDataControl = DataType.BestTimeNazione;
                                                                                                                                                            }
                                                                                                                                                            else
                                                                                                                                                                if (typeDataControl == MultiLang.ml.ml_string(38, "Distaco Miglior Tempo"))
                                                                                                                                                                {
                                                                                                                                                                    TypeDataControl = DataType.BestTimeGap;
                                                                                                                                                                }
                                                                                                                                                                else
                                                                                                                                                                    if (typeDataControl == MultiLang.ml.ml_string(39, "Pos. Precedente"))
                                                                                                                                                                    {
                                                                                                                                                                        TypeDataControl = DataType.PrevRank;
                                                                                                                                                                    }
                                                                                                                                                                    else
                                                                                                                                                                        if (typeDataControl == MultiLang.ml.ml_string(41, "Tempo Precedente"))
                                                                                                                                                                        {
                                                                                                                                                                            TypeDataControl = DataType.PrevTime;
                                                                                                                                                                        }
                                                                                                                                                                        else
                                                                                                                                                                            if (typeDataControl == MultiLang.ml.ml_string(40, "Numero Precedente"))
                                                                                                                                                                            {
                                                                                                                                                                                TypeDataControl = DataType.PrevNum;
                                                                                                                                                                            }
                                                                                                                                                                            else
                                                                                                                                                                                if (typeDataControl == MultiLang.ml.ml_string(42, "Nome Precedente"))
                                                                                                                                                                                {
                                                                                                                                                                                    TypeDataControl = DataType.PrevNome;
                                                                                                                                                                                }
                                                                                                                                                                                else
                                                                                                                                                                                    if (typeDataControl == MultiLang.ml.ml_string(43, "Naz. Precedente"))
                                                                                                                                                                                    {
                                                                                                                                                                                        TypeDataControl = DataType.PrevNazione;
                                                                                                                                                                                    }
                                                                                                                                                                                    else
                                                                                                                                                                                        if (typeDataControl == MultiLang.ml.ml_string(44, "Dist. Precedente"))
                                                                                                                                                                                        {
                                                                                                                                                                                            TypeDataControl = DataType.PrevGap;
                                                                                                                                                                                        }
                                                                                                                                                                                        else
                                                                                                                                                                                            if (typeDataControl == MultiLang.ml.ml_string(45, "Pos. Successivo"))
                                                                                                                                                                                            {
                                                                                                                                                                                                TypeDataControl = DataType.NextRank;
                                                                                                                                                                                            }
                                                                                                                                                                                            else
                                                                                                                                                                                                if (typeDataControl == MultiLang.ml.ml_string(46, "Tempo Successivo"))
                                                                                                                                                                                                {
                                                                                                                                                                                                    TypeDataControl = DataType.NextTime;
                                                                                                                                                                                                }
                                                                                                                                                                                                else
                                                                                                                                                                                                    if (typeDataControl == MultiLang.ml.ml_string(47, "Num. Successivo"))
                                                                                                                                                                                                    {
                                                                                                                                                                                                        TypeDataControl = DataType.NextNum;
                                                                                                                                                                                                    }
                                                                                                                                                                                                    else
                                                                                                                                                                                                        if (typeDataControl == MultiLang.ml.ml_string(48, "Nome Successivo"))
                                                                                                                                                                                                        {
                                                                                                                                                                                                            TypeDataControl = DataType.NextNome;
                                                                                                                                                                                                        }
                                                                                                                                                                                                        else
                                                                                                                                                                                                            if (typeDataControl == MultiLang.ml.ml_string(49, "Naz. Successivo"))
                                                                                                                                                                                                            {
                                                                                                                                                                                                                TypeDataControl = DataType.NextNazione;
                                                                                                                                                                                                            }
                                                                                                                                                                                                            else
                                                                                                                                                                                                                if (typeDataControl == MultiLang.ml.ml_string(50, "Dist. Successivo"))
                                                                                                                                                                                                                {
                                                                                                                                                                                                                    TypeDataControl = DataType.NextGap;
                                                                                                                                                                                                                }
                                                                                                                                                                                                                else
                                                                                                                                                                                                                    if (typeDataControl == MultiLang.ml.ml_string(51, "Numero Blu"))
                                                                                                                                                                                                                    {
                                                                                                                                                                                                                        // The blue labels follow the same pattern. Ids 57
                                                                                                                                                                                                                        // and 56 are tested in that order, which matters
                                                                                                                                                                                                                        // only if both ever translate to the same text.
                                                                                                                                                                                                                        TypeDataControl = DataType.NumberBlue;
                                                                                                                                                                                                                    }
                                                                                                                                                                                                                    else
                                                                                                                                                                                                                        if (typeDataControl == MultiLang.ml.ml_string(52, "Tempo Blu"))
                                                                                                                                                                                                                        {
                                                                                                                                                                                                                            TypeDataControl = DataType.TimeBlue;
                                                                                                                                                                                                                        }
                                                                                                                                                                                                                        else
                                                                                                                                                                                                                            if (typeDataControl == MultiLang.ml.ml_string(53, "Pos. Blu"))
                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                TypeDataControl = DataType.RankBlue;
                                                                                                                                                                                                                            }
                                                                                                                                                                                                                            else
                                                                                                                                                                                                                                if (typeDataControl == MultiLang.ml.ml_string(54, "Pen. Blu"))
                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                    TypeDataControl = DataType.PenaltyBlue;
                                                                                                                                                                                                                                }
                                                                                                                                                                                                                                else
                                                                                                                                                                                                                                    if (typeDataControl == MultiLang.ml.ml_string(55, "Manche Blu"))
                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                        TypeDataControl = DataType.RunBlue;
                                                                                                                                                                                                                                    }
                                                                                                                                                                                                                                    else
                                                                                                                                                                                                                                        if (typeDataControl == MultiLang.ml.ml_string(57, "Nome Blu"))
                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                            TypeDataControl = DataType.NameBlue;
                                                                                                                                                                                                                                        }
                                                                                                                                                                                                                                        else
                                                                                                                                                                                                                                            if (typeDataControl == MultiLang.ml.ml_string(56, "Nazione Blu"))
                                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                                TypeDataControl = DataType.NationBlue;
                                                                                                                                                                                                                                            }
                                                                                                                                                                                                                                            else
                                                                                                                                                                                                                                                if (typeDataControl == MultiLang.ml.ml_string(58, "Società Blu"))
                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                    TypeDataControl = DataType.ClubBlue;
                                                                                                                                                                                                                                                }
                                                                                                                                                                                                                                                else
                                                                                                                                                                                                                                                    if (typeDataControl == MultiLang.ml.ml_string(59, "Gruppo Blu"))
                                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                                        TypeDataControl = DataType.GroupBlue;
                                                                                                                                                                                                                                                    }
                                                                                                                                                                                                                                                    else
                                                                                                                                                                                                                                                        if (typeDataControl == MultiLang.ml.ml_string(60, "Lap Blu"))
                                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                                            TypeDataControl = DataType.LapBlue;
                                                                                                                                                                                                                                                        }
                                                                                                                                                                                                                                                        else
                                                                                                                                                                                                                                                            if (typeDataControl == MultiLang.ml.ml_string(61, "Tempo Totale Blu"))
                                                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                                                TypeDataControl = DataType.TotalTimeBlue;
                                                                                                                                                                                                                                                            }
                                                                                                                                                                                                                                                            else
                                                                                                                                                                                                                                                                if (typeDataControl == MultiLang.ml.ml_string(62, "Tempo Manche Blu"))
                                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                                    TypeDataControl = DataType.RunTimeBlue;
                                                                                                                                                                                                                                                                }
                                                                                                                                                                                                                                                                else
                                                                                                                                                                                                                                                                    if (typeDataControl == MultiLang.ml.ml_string(63, "Tempo Lap Blu"))
                                                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                                                        TypeDataControl = DataType.LapTimeBlue;
                                                                                                                                                                                                                                                                    }
                                                                                                                                                                                                                                                                    else
                                                                                                                                                                                                                                                                        if (typeDataControl == MultiLang.ml.ml_string(64, "Dist. Blu"))
                                                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                                                            TypeDataControl = DataType.GapBlue;

                                                                                                                                                                                                                                                                        }
                                                                                                                                                                                                                                                                        else
                                                                                                                                                                                                                                                                            if (typeDataControl == MultiLang.ml.ml_string(101, "Velocità Media"))
                                                                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                                                                // The speed and club labels use ids from 101 upward,
                                                                                                                                                                                                                                                                                // apart from the range used above, but they are
                                                                                                                                                                                                                                                                                // matched the same way.
                                                                                                                                                                                                                                                                                TypeDataControl = DataType.VelocitaStSp;
                                                                                                                                                                                                                                                                            }
                                                                                                                                                                                                                                                                            else
                                                                                                                                                                                                                                                                                if (typeDataControl == MultiLang.ml.ml_string(102, "Velocità Lap"))
                                                                                                                                                                                                                                                                                {
                                                                                                                                                                                                                                                                                    TypeDataControl = DataType.VelocitaLap;
                                                                                                                                                                                                                                                                                }
                                                                                                                                                                                                                                                                                else
                                                                                                                                                                                                                                                                                    if (typeDataControl == MultiLang.ml.ml_string(103, "Società Miglior Tempo"))
                                                                                                                                                                                                                                                                                    {
                                                                                                                                                                                                                                                                                        TypeDataControl = DataType.BestTimeSocieta;
                                                                                                                                                                                                                                                                                    }
                                                                                                                                                                                                                                                                                    else
                                                                                                                                                                                                                                                                                        if (typeDataControl == MultiLang.ml.ml_string(104, "Società Precedente"))
                                                                                                                                                                                                                                                                                        {
                                                                                                                                                                                                                                                                                            TypeDataControl = DataType.PrevSocieta;
                                                                                                                                                                                                                                                                                        }
                                                                                                                                                                                                                                                                                        else
                                                                                                                                                                                                                                                                                            if (typeDataControl == MultiLang.ml.ml_string(105, "Società Successivo"))
                                                                                                                                                                                                                                                                                            {
                                                                                                                                                                                                                                                                                                // Last link in the chain. A string that matched
                                                                                                                                                                                                                                                                                                // nothing above falls out here without any change.
                                                                                                                                                                                                                                                                                                TypeDataControl = DataType.SuccSocieta;
                                                                                                                                                                                                                                                                                            }
        }
        #endregion

        #region ProtectedMethods

        /// <summary>
        /// Draws time-like fields right to left, one character at a time, so that digits line up in
        /// fixed columns however the value changes. Every other field type falls back to the normal
        /// label painting.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Right edge of the next glyph to draw. It starts at the right side of the drawing
            // rectangle and moves left after each character.
            float startX = 0;
            float charWidth, heightResult, colonWidth, numberWidth, letterHeight;

            // FitBlackBox lets glyphs extend beyond the layout box instead of being clipped.
            // MeasureTrailingSpaces makes a lone space measure with its real width rather than
            // nearly zero.
            StringFormatFlags flags = StringFormatFlags.FitBlackBox | StringFormatFlags.MeasureTrailingSpaces;
            // The generic typographic format is cloned because its flags are changed below.
            // Changing them on the shared instance would affect every other user of it.
            StringFormat strFormatTrimSpace = (StringFormat)StringFormat.GenericTypographic.Clone();

            // Only these types take the fixed-width path. TextAlign has no effect here, because
            // drawing always starts from the right edge, and the other time-masked types such as
            // HorseMaxTime or FirstPhaseTime fall to the default case.
            switch (_typeDataControl)
            {
                case DataType.Time:
                case DataType.Penalty:
                case DataType.TotalTime:
                case DataType.RunTime:
                case DataType.LapTime:
                case DataType.BestTime:
                case DataType.Gap:
                case DataType.ModifiedTime :
                case DataType.BestTimeTime :
                case DataType.BestTimeGap :
                case DataType.PrevTime :
                case DataType.PrevGap :
                case DataType.NextTime :
                case DataType.NextGap :
                case DataType.TimeBlue :
                case DataType.PenaltyBlue :
                case DataType.TotalTimeBlue :
                case DataType.RunTimeBlue :
                case DataType.LapTimeBlue :
                case DataType.GapBlue :

                    // Grid-fitted antialiasing keeps the separately drawn glyphs on whole pixels,
                    // so neighbouring characters render with consistent widths.
                    e.Graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;

                    // The flags are added on top of the typographic defaults, which measure
                    // without the extra padding GDI+ normally puts around text. The widths below
                    // therefore match the glyphs closely.
                    strFormatTrimSpace.FormatFlags |= flags;

                    // Rectangle is a struct, so this is a copy of the client area, and inflating
                    // it below does not change the control's own bounds.
                    Rectangle rect = ClientRectangle;

                    if (DefaultBackGround)
                    {
                        // With the default background, the drawing area shrinks by 20 pixels on
                        // each side (4 * 5), so time digits stay clear of the background edges.
                        rect.Inflate(-TEXT_LEFTRIGHT_MARGIN * 5, 0);
                    }

                    // When DefaultBackGround is false, the text ends flush at the control's right
                    // edge.
                    startX = rect.Right;
                    
                    // The height of "0" is used to centre the text vertically. For example, a
                    // 40-pixel rectangle and a 16-pixel glyph give a top of 12.
                    heightResult = e.Graphics.MeasureString("0", Font, 100, strFormatTrimSpace).Height;
                    // Widths are rounded up to whole pixels, so adding many characters never
                    // accumulates fractional drift between frames.
                    colonWidth = (float)Math.Ceiling(e.Graphics.MeasureString(":", Font, 100, strFormatTrimSpace).Width);
                    // Both widths are measured again on every paint, so a change of Font takes
                    // effect at the next repaint with no cached value to refresh.
                    numberWidth = (float)Math.Ceiling(e.Graphics.MeasureString("0", Font, 100, strFormatTrimSpace).Width);
                    // Half of the spare height above the glyph. If the font is taller than the
                    // rectangle, the value goes negative and the text starts above the top edge.
                    letterHeight = (rect.Height - heightResult) / 2;

                    // The suffix is added only when Text is not blank. An empty or space-only
                    // value then draws just the prefix and no dangling unit.
                    string text = Prefix + Text + (Text.Trim() != string.Empty ? Suffix : string.Empty);

                    // Walks the text from its last character to its first. Each glyph is placed
                    // just left of the one before it, so the right edge of the text stays fixed at
                    // startX.
                    for (int i = text.Length - 1; i >= 0; i--)
                    {
                        // Each character is drawn as its own string, so no kerning applies between
                        // neighbours and every position depends only on the widths assigned here.
                        char ch = text[i];
                        // Any character other than '.', ',' or ':' takes the width of "0". Digits
                        // therefore get one fixed advance, and a changing time does not shift
                        // sideways as its digits change.
                        if (ch != '.' && ch != ',' && ch != ':')
                        {
                            charWidth = numberWidth;
                        }
                        else
                            {
                            if (ch >= '0' && ch <= '9')
                            {
                                charWidth = colonWidth;
                            }
                            else
                            {
                                // Separators are measured one by one, so a narrow ':' or '.' takes
                                // only its own width and does not get a digit's width.
                                charWidth = (float)Math.Ceiling(e.Graphics.MeasureString(ch.ToString(), Font, 100, strFormatTrimSpace).Width);
                            }
                        }

                        // startX is moved left before drawing, so the glyph ends where the
                        // previous one began. For example, with rect.Right = 200 and a digit width
                        // of 12, the last digit is drawn at 188 and the one before it at 176.
                        startX -= charWidth;
                        // A brush with the current ForeColor is created for each glyph and
                        // disposed by the using block as soon as that glyph is drawn. Text wider
                        // than the rectangle keeps moving left past its left edge, and the part
                        // outside the control is clipped.
                        using (SolidBrush foreBrush = new SolidBrush(ForeColor))
                            e.Graphics.DrawString(ch.ToString(), Font, foreBrush, startX , letterHeight, strFormatTrimSpace);
                    }
                    // Nothing follows the loop in this case. The cloned format is disposed after
                    // the switch.
                    break;
                    
                default :
                    // A non-time field gives focus back to its parent before painting. The control
                    // is set to be non-selectable and should never keep focus.
                    if (Focused)
                    {
                        Parent.Focus();
                    }
                    // Base painting honours TextAlign, so the alignment chosen by DefaultValue
                    // applies to these types.
                    base.OnPaint(e);
                    break;
            }
            // Both cases reach this line because neither returns early, so the clone made at the
            // top is disposed on every paint.
            strFormatTrimSpace.Dispose();
        }

        /// <summary>
        /// Raises DataChanged with this control as sender, and does nothing when there are no
        /// subscribers. A derived class can override it to act before the event is raised, or in
        /// its place.
        /// </summary>
        protected virtual void OnDataChanged(EventArgs e)
        {
            if (DataChanged != null)
            {
                DataChanged(this, e);
            }
        }

        /// <summary>
        /// Runs the fade animation only when GetFadeFlag returns a non-zero flag for this
        /// visibility change. The visibility itself is then always applied.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            // GetFadeFlag combines the Fade setting with the direction of the change. A zero
            // result means no animation, and the control shows or hides directly.
            if (WinAPI.GetFadeFlag(Fade, value) != 0)
            {
                // Reading Handle creates the window handle if it does not exist yet.
                // WinAPI.AnimateWindow receives that handle, FadeTime and the same flag computed
                // for the test above.
                WinAPI.AnimateWindow(Handle, FadeTime, WinAPI.GetFadeFlag(Fade, value));
            }
            // The base call runs after any animation, whichever branch was taken, so the Visible
            // property and the state Windows Forms tracks are updated in every case.
            base.SetVisibleCore(value);
        }

        #endregion

        /// <summary>
        /// Matches ChangeDefaultValue, so the method can be passed to Invoke with an empty argument
        /// array.
        /// </summary>
        private delegate void ChangeDefaultValueCallback();

        /// <summary>
        /// Signature of the DataChanged event. The sender is the DataControl whose type was
        /// assigned.
        /// </summary>
        public delegate void DataChangedHandler(object sender, EventArgs e);

        /// <summary>
        /// Matches SetText, so the method can be queued through BeginInvoke with the text as its
        /// only argument.
        /// </summary>
        private delegate void SetTextCallback(string text);
    }
}
