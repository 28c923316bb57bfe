/*
 * Drives GridControl the way a host does: through DataString, with the message split on '#$#'. The
 * tests then read back its XPTable columns and cells. A message is a family tag such as $STARTT0
 * joined to a tab-separated header line, then two tab-separated code lines, then one data line per
 * row. The tests cover which families a RankType accepts, when columns are kept or rebuilt, row
 * layout and height, preset columns per ColumnType and UI culture, header images and visibility,
 * clearing, scrolling and painting.
 */
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ToolboxLibrary;
using XPTable.Models;
using Xunit;

public class GridControlTests
{
    /// <summary>
    /// Family $STARTT0 is eight characters. It is followed by headers Rank, Name and Time, two code
    /// lines of 2, 0, 2 that the grid turns into right, left, right alignment, and then data rows
    /// for ROSSI and BIANCHI.
    /// </summary>
    const string Finish = "$STARTT0Rank\tName\tTime#$#2\t0\t2#$#2\t0\t2#$#1\tROSSI\t1:02#$#2\tBIANCHI\t1:03";

    static Table TableOf(GridControl grid)
    {
        // The grid hosts its XPTable as its first child control.
        return (Table)grid.Controls[0];
    }

    static string[] Headers(GridControl grid)
    {
        return grid.Columns.Select(c => c.Text).ToArray();
    }

    static string[][] Rows(GridControl grid)
    {
        // Reads every row of the model, with one string per grid column, including the trailing
        // blank column.
        TableModel model = TableOf(grid).TableModel;
        return Enumerable.Range(0, model.Rows.Count)
            .Select(r => Enumerable.Range(0, grid.Columns.Count).Select(c => model[r, c].Text).ToArray())
            .ToArray();
    }

    static void Send(GridControl grid, string data)
    {
        // The whole message goes in together with its '#$#' pieces, with no special setting.
        grid.DataString(data, Host.Split(data), SpecialSetting.None);
    }

    [Fact]
    public void BuildsColumnsAndRowsFromItsOwnFamily()
    {
        GridControl grid = new GridControl();
        int columnChanges = 0;
        grid.ColumnChanged += delegate { columnChanges++; };

        Send(grid, Finish);

        // There are three named columns plus a trailing column with an empty header, which also
        // appears as an empty cell in every row.
        Assert.Equal(new[] { "Rank", "Name", "Time", "" }, Headers(grid));
        Assert.Equal(new[] { ColumnAlignment.Right, ColumnAlignment.Left, ColumnAlignment.Right },
            grid.Columns.Take(3).Select(c => c.Alignment).ToArray());
        Assert.Equal(new[] { new[] { "1", "ROSSI", "1:02", "" }, new[] { "2", "BIANCHI", "1:03", "" } }, Rows(grid));
        // Building the columns from the first message raises ColumnChanged exactly once.
        Assert.Equal(1, columnChanges);
    }

    [Theory]
    [InlineData(GridType.RankFinish, "$STARTT0", true)]
    [InlineData(GridType.RankFinish, "$STARTT1", false)]
    [InlineData(GridType.RankIntermediate, "$STARTT1", true)]
    [InlineData(GridType.RankIntermediate, "$STARTL", false)]
    [InlineData(GridType.StartList, "$STARTL", true)]
    [InlineData(GridType.StartList, "$STARTT0", false)]
    public void TakesOnlyItsOwnFamily(GridType rankType, string family, bool taken)
    {
        GridControl grid = new GridControl { RankType = rankType };
        // Substring(8) strips '$STARTT0', so only the family tag differs between cases. A rejected
        // message leaves the grid with no columns and no rows.
        Send(grid, family + Finish.Substring(8));
        Assert.Equal(taken ? new[] { "Rank", "Name", "Time", "" } : new string[0], Headers(grid));
        Assert.Equal(taken ? 2 : 0, Rows(grid).Length);
    }

    [Fact]
    public void KeepsTheColumnsWhenTheHeadersMatch_RebuildsThemWhenNot()
    {
        GridControl grid = new GridControl();
        int columnChanges = 0;
        grid.ColumnChanged += delegate { columnChanges++; };
        Send(grid, Finish);
        Column rank = grid.Columns[0];

        // The headers equal the current ones, so the same Column objects are kept. Their alignment
        // stays Right although this message's code lines say 0, and ColumnChanged is not raised.
        // Only the rows are replaced.
        Send(grid, "$STARTT0Rank\tName\tTime#$#0\t0\t0#$#0\t0\t0#$#1\tVERDI\t1:01");
        Assert.Same(rank, grid.Columns[0]);
        Assert.Equal(ColumnAlignment.Right, grid.Columns[0].Alignment);
        Assert.Equal(new[] { new[] { "1", "VERDI", "1:01", "" } }, Rows(grid));
        Assert.Equal(1, columnChanges);

        Send(grid, "$STARTT0Pos\tNome\tTempo#$#0\t0\t0#$#0\t0\t0#$#1\tVERDI\t1:01");
        // New headers rebuild the columns, which now take Left from the 0 codes, and ColumnChanged
        // is raised a second time.
        Assert.Equal(new[] { "Pos", "Nome", "Tempo", "" }, Headers(grid));
        Assert.Equal(ColumnAlignment.Left, grid.Columns[0].Alignment);
        Assert.Equal(2, columnChanges);
    }

    [Fact]
    public void ABlockedGridKeepsItsColumnsButTakesTheRows()
    {
        GridControl grid = new GridControl();
        Send(grid, Finish);
        // BlockControl is set after the first build, so the grid already has columns to keep.
        grid.BlockControl = true;
        int columnChanges = 0;
        grid.ColumnChanged += delegate { columnChanges++; };

        Send(grid, "$STARTT0Pos\tNome\tTempo#$#0\t0\t0#$#0\t0\t0#$#1\tVERDI\t1:01");

        // The blocked grid keeps its old headers and raises no ColumnChanged, yet its rows come
        // from the new message.
        Assert.Equal(new[] { "Rank", "Name", "Time", "" }, Headers(grid));
        Assert.Equal(new[] { new[] { "1", "VERDI", "1:01", "" } }, Rows(grid));
        Assert.Equal(0, columnChanges);
    }

    [Fact]
    public void MaxHeightHoldsTheDataRowsPlusFive()
    {
        GridControl grid = new GridControl();
        Send(grid, Finish);
        // Two data rows plus five spare rows make 7 row heights, and the header height is added on
        // top.
        Assert.Equal(7 * grid.RowHeight + grid.HeaderHeight, grid.MaxHeight);
    }

    [Fact]
    public void RowsStartAtStartRankPosition()
    {
        GridControl grid = new GridControl { StartRankPosition = 2 };
        Send(grid, Finish);
        // With StartRankPosition 2, the first data line is skipped and only BIANCHI's row is
        // shown.
        Assert.Equal(new[] { new[] { "2", "BIANCHI", "1:03", "" } }, Rows(grid));
    }

    [Fact]
    public void ADataLineStartingWithATabKeepsTheFieldsInStep()
    {
        GridControl grid = new GridControl();
        Send(grid, "$STARTT0Rank\tName\tTime#$#2\t0\t2#$#2\t0\t2#$#\tROSSI\t1:02#$#2\tBIANCHI\t1:03");
        // A data line beginning with a tab yields an empty first field. ROSSI stays under Name and
        // 1:02 under Time instead of shifting one column left.
        Assert.Equal(new[] { new[] { "", "ROSSI", "1:02", "" }, new[] { "2", "BIANCHI", "1:03", "" } }, Rows(grid));
    }

    [Theory]
    [InlineData("en-US", ColumnType.CronoBase, GridType.RankFinish, "Rank|Num|Time|Gap|Name|Club")]
    [InlineData("it-IT", ColumnType.CronoBase, GridType.RankFinish, "Pos|Num|Tempo|Dist.|Nome|Società")]
    [InlineData("en-US", ColumnType.Ippica, GridType.StartList, "Order|Bib|Surname|Name|Nat|Horse|S|Year|Category|Club")]
    public void PresetColumnsBySportAndLanguageWithSixtyBlankRows(string culture, ColumnType columnType, GridType rankType, string headers)
    {
        // CurrentUICulture belongs to the thread, so it is saved here and restored in finally.
        // This keeps the chosen language from reaching later tests.
        CultureInfo before = Thread.CurrentThread.CurrentUICulture;
        Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
        try
        {
            GridControl grid = new GridControl { RankType = rankType };
            // The object initializer has already applied RankType, so the preset for this
            // ColumnType is built for that rank type.
            grid.ColumnType = columnType;

            // The expected headers get a trailing empty entry for the extra blank column.
            Assert.Equal((headers + "|").Split('|'), Headers(grid));
            // A preset comes with 60 rows, and every cell is empty.
            Assert.Equal(60, Rows(grid).Length);
            Assert.All(Rows(grid), row => Assert.All(row, cell => Assert.Equal("", cell)));
        }
        finally
        {
            Thread.CurrentThread.CurrentUICulture = before;
        }
    }

    [Fact]
    public void HeaderImageIndexShowsTheFourHeaderImagesFromOne()
    {
        GridControl grid = new GridControl();
        Color[] colours = { Color.Black, Color.White, Color.Green, Color.Red };
        // Indexes 1 to 4 give black, white, green and red images, sampled at pixel (8, 8). Indexes
        // 0 and 5 give no image.
        for (int index = 0; index <= 5; index++)
        {
            grid.HeaderImageIndex = index;
            if (index == 0 || index == 5)
                Assert.Null(grid.HeaderImage);
            else
                Assert.Equal(colours[index - 1].ToArgb(), ((Bitmap)grid.HeaderImage).GetPixel(8, 8).ToArgb());
        }
    }

    [Fact]
    public void TypeNamesReadBackAsSet_UnknownNamesAsTheCodeSays()
    {
        GridControl grid = new GridControl();
        foreach (GridType rankType in new[] { GridType.RankFinish, GridType.RankIntermediate, GridType.StartList })
        {
            grid.RankType = rankType;
            string name = grid.GetRankTypeString();
            grid.RankType = GridType.RankFinish;
            // Each name produced by GetRankTypeString must parse back to the rank type it came
            // from.
            grid.SetRankTypeFromString(name);
            Assert.Equal(rankType, grid.RankType);
        }
        // An unknown rank name selects StartList rather than leaving the type unchanged. Below, an
        // unknown column name likewise selects Parallelo.
        grid.SetRankTypeFromString("Nothing");
        Assert.Equal(GridType.StartList, grid.RankType);

        foreach (ColumnType columnType in System.Enum.GetValues(typeof(ColumnType)))
        {
            grid.ColumnType = columnType;
            string name = grid.GetColumnTypeString();
            grid.ColumnType = ColumnType.Custom;
            grid.SetColumnTypeFromString(name);
            Assert.Equal(columnType, grid.ColumnType);
        }
        grid.SetColumnTypeFromString("Nothing");
        Assert.Equal(ColumnType.Parallelo, grid.ColumnType);
    }

    [Fact]
    public void HidingTheHeaderDropsItsImage_ShowingItRestoresTheIndexedOne()
    {
        GridControl grid = new GridControl { HeaderImageIndex = 2 };

        grid.HeaderVisible = false;
        // Hiding the header sets its style to None and drops the image. With no data rows,
        // MaxHeight is just the five spare rows and includes no header.
        Assert.Equal(ColumnHeaderStyle.None, TableOf(grid).HeaderStyle);
        Assert.Null(grid.HeaderImage);
        Assert.Equal(5 * grid.RowHeight, grid.MaxHeight);

        // HeaderHeight is zeroed first, so the check below shows that showing the header restores
        // ColumnModel's default height.
        grid.HeaderHeight = 0;
        grid.HeaderVisible = true;
        Assert.Equal(ColumnHeaderStyle.Nonclickable, TableOf(grid).HeaderStyle);
        // Index 2 is still set, so showing the header again brings back its white image.
        Assert.Equal(Color.White.ToArgb(), ((Bitmap)grid.HeaderImage).GetPixel(8, 8).ToArgb());
        Assert.Equal(ColumnModel.DefaultHeaderHeight, grid.HeaderHeight);
        Assert.Equal(5 * grid.RowHeight + grid.HeaderHeight, grid.MaxHeight);

        // An image assigned directly is not brought back by hiding and showing the header.
        // Afterwards the grid has no header image at all, not even the one for index 2.
        grid.HeaderImage = Host.Solid(Color.Blue, 4, 4);
        grid.HeaderVisible = false;
        grid.HeaderVisible = true;
        Assert.Null(grid.HeaderImage);
    }

    [Fact]
    public void ClearDataGridDropsTheRowsAndOnRequestTheColumns()
    {
        GridControl grid = new GridControl();
        Send(grid, Finish);
        // ColsWidth lists each column's width, with the trailing blank column at 4000.
        Assert.Equal(new[] { grid.Columns[0].Width, grid.Columns[1].Width, grid.Columns[2].Width, 4000 }, grid.ColsWidth());

        // With false, all four columns stay and only the rows go. With true, the Columns and the
        // Header list are both emptied.
        grid.ClearDataGrid(false);
        Assert.Equal(4, grid.Columns.Count);
        Assert.Empty(Rows(grid));

        grid.Header.Add("Rank");
        grid.ClearDataGrid(true);
        Assert.Empty(grid.Columns);
        Assert.Empty(grid.Header);
    }

    [Fact]
    public void EnsureVisibleValueScrollsToTheFirstRowHoldingTheValue()
    {
        GridControl grid = new GridControl { Size = new Size(200, 100) };
        // The grid is shown on a 200x100 form, so scrolling has a real visible height.
        using (Host.Show(grid))
        {
            string lines = string.Join("#$#", Enumerable.Range(1, 30).Select(i => i + "\tX" + i));
            // The data line 'x\tnone' comes first, so the row holding value 25 sits at row index
            // 25 and the range check below compares indexes directly. shown is the number of whole
            // rows that fit under the header.
            Send(grid, "$STARTT0Rank\tName#$#2\t0#$#2\t0#$#x\tnone#$#" + lines);
            Assert.Equal(0, TableOf(grid).TopIndex);

            grid.EnsureVisibleValue(25, 0);
            int top = TableOf(grid).TopIndex;
            int shown = (grid.Height - grid.HeaderHeight) / grid.RowHeight;
            Assert.InRange(25, top, top + shown - 1);

            // A value that no row holds leaves the scroll position where it was.
            grid.EnsureVisibleValue(99, 0);
            Assert.Equal(top, TableOf(grid).TopIndex);

            // Clearing the rows also scrolls back to the top.
            grid.ClearDataGrid(false);
            Assert.Equal(0, TableOf(grid).TopIndex);
        }
    }

    [Fact]
    public void PaintsTheHeaderImageAndRowsInAlternatingColours()
    {
        GridControl grid = new GridControl { Size = new Size(200, 100), HeaderImageIndex = 3 };
        // Index 3 gives a green header image. The rows alternate ColorRow1 and ColorRow2, starting
        // with ColorRow1 on the first data row.
        grid.ColorRow1 = Color.Red;
        grid.ColorRow2 = Color.Blue;
        using (Host.Show(grid))
        {
            Send(grid, Finish);
            Bitmap shown = Host.Render(TableOf(grid));
            int header = grid.HeaderHeight, row = grid.RowHeight;
            Assert.Equal(Color.Green.ToArgb(), shown.GetPixel(190, header / 2).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), shown.GetPixel(190, header + row / 2).ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), shown.GetPixel(190, header + row + row / 2).ToArgb());
            // No near-black pixel, meaning one with a channel sum under 100, lies in the header
            // band.
            Assert.True(Host.Ink(shown, c => c.R + c.G + c.B < 100).Top >= header);
        }
    }
}
