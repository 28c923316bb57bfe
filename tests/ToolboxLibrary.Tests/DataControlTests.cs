using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ToolboxLibrary;
using Xunit;

public class DataControlTests
{
    static DataControl Field(DataType type)
    {
        return new DataControl { TypeDataControl = type };
    }

    /// <summary>
    /// Each count is one above the matching ignored case in the next theory, so it is the shortest
    /// message accepted.
    /// </summary>
    [Theory]
    [InlineData("$STARTXT", 39, DataType.Name, "v3")]
    [InlineData("$STARTXT", 39, DataType.Group, "v15")]
    [InlineData("$STARTXR", 5, DataType.Time, "v1")]
    [InlineData("$STARTXAR", 17, DataType.Name, "v1")]
    [InlineData("$STARTXA", 17, DataType.NameBlue, "v1")]
    [InlineData("$STARTXN", 8, DataType.SwimSex, "v1")]
    [InlineData("$STARTXD", 8, DataType.RaceName, "v7")]
    public void ShowsTheFieldItsTypePicksFromEachFamily(string family, int count, DataType type, string shown)
    {
        DataControl field = Field(type);
        Host.Send(field, Host.Message(family, count));
        Assert.Equal(shown, field.Text);
    }

    [Theory]
    [InlineData("$STARTXT", 38, DataType.Name)]
    [InlineData("$STARTXR", 4, DataType.Time)]
    [InlineData("$STARTXAR", 16, DataType.Name)]
    [InlineData("$STARTXN", 7, DataType.SwimSex)]
    [InlineData("$STARTXD", 7, DataType.RaceName)]
    [InlineData("$STARTT0", 39, DataType.Name)]
    public void IgnoresATooShortMessageOrAnotherFamily(string family, int count, DataType type)
    {
        DataControl field = Field(type);
        // The placeholder is kept so the assertion proves the text did not change.
        string placeholder = field.Text;
        Host.Send(field, Host.Message(family, count));
        Assert.Equal(placeholder, field.Text);
    }

    [Fact]
    public void CompetitorLineOfKind2FillsOnlyBestPreviousAndNext()
    {
        DataControl name = Field(DataType.Name);
        DataControl group = Field(DataType.Group);
        DataControl best = Field(DataType.BestTimeNum);
        DataControl next = Field(DataType.SuccSocieta);
        // The two extra values make a kind-2 line. Name and Group keep their placeholders.
        string message = Host.Message("$STARTXT", 39, "1", "2");
        foreach (DataControl field in new[] { name, group, best, next })
            Host.Send(field, message);

        Assert.Equal("#####", name.Text);
        Assert.Equal("#####", group.Text);
        Assert.Equal("v16", best.Text);
        Assert.Equal("v38", next.Text);
    }

    [Fact]
    public void BlueCompetitorFillsTheBlueFieldsAndTheSharedOnes()
    {
        DataControl name = Field(DataType.Name);
        DataControl nameBlue = Field(DataType.NameBlue);
        DataControl group = Field(DataType.Group);
        // "B" marks a blue competitor. NameBlue fills and Name stays "#####", while Group, being
        // shared, fills either way.
        string message = Host.Message("$STARTXT", 39, "33", "B");
        foreach (DataControl field in new[] { name, nameBlue, group })
            Host.Send(field, message);
        Assert.Equal("#####", name.Text);
        Assert.Equal("v3", nameBlue.Text);
        Assert.Equal("v15", group.Text);

        DataControl time = Field(DataType.Time);
        DataControl timeBlue = Field(DataType.TimeBlue);
        message = Host.Message("$STARTXR", 5, "4", "B");
        Host.Send(time, message);
        Host.Send(timeBlue, message);
        Assert.Equal("##:##:##.####", time.Text);
        Assert.Equal("v1", timeBlue.Text);
    }

    [Fact]
    public void PlaceholderAndAlignmentFollowTheType_GroupCentredForFalcon()
    {
        DataControl time = Field(DataType.Time);
        Assert.Equal("##:##:##.####", time.Text);
        Assert.Equal(ContentAlignment.MiddleRight, time.TextAlign);
        DataControl penalty = Field(DataType.Penalty);
        Assert.Equal("#####", penalty.Text);
        Assert.Equal(ContentAlignment.MiddleRight, penalty.TextAlign);
        DataControl fresh = new DataControl();
        Assert.Equal(DataType.Number, fresh.TypeDataControl);
        Assert.Equal("#####", fresh.Text);
        DataControl number = Field(DataType.Number);
        Assert.Equal("#####", number.Text);
        Assert.Equal(ContentAlignment.MiddleLeft, number.TextAlign);

        DataControl group = Field(DataType.Group);
        Assert.Equal(ContentAlignment.MiddleLeft, group.TextAlign);
        // Alignment is worked out again with each message, so sending None after Falcon restores
        // the left alignment.
        Host.Send(group, Host.Message("$STARTXD", 8), SpecialSetting.Falcon);
        Assert.Equal(ContentAlignment.MiddleCenter, group.TextAlign);
        Host.Send(group, Host.Message("$STARTXD", 8), SpecialSetting.None);
        Assert.Equal(ContentAlignment.MiddleLeft, group.TextAlign);
    }

    [Fact]
    public void SetTextFromAnotherThreadReachesTheUIThread()
    {
        DataControl field = Field(DataType.Name);
        using (Host.Show(field))
        {
            int uiThread = Thread.CurrentThread.ManagedThreadId;
            int setOn = -1;
            field.TextChanged += delegate { setOn = Thread.CurrentThread.ManagedThreadId; };

            // Wait blocks this thread, which owns the handle, so SetText must return without
            // waiting on it. The text only arrives as DoEvents pumps messages, for up to 200 × 5
            // ms.
            Task.Run(() => field.SetText("ROSSI")).Wait();
            for (int i = 0; i < 200 && field.Text != "ROSSI"; i++)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            Assert.Equal("ROSSI", field.Text);
            Assert.Equal(uiThread, setOn);
        }
    }

    [Fact]
    public void TimeIsDrawnRightAlignedInFixedDigitColumns()
    {
        DataControl one = Field(DataType.Time);
        DataControl eleven = Field(DataType.Time);
        foreach (DataControl field in new[] { one, eleven })
        {
            field.Bounds = new Rectangle(0, 0, 200, 40);
            field.BackColor = Color.White;
            field.ForeColor = Color.Black;
            field.Font = new Font("Arial", 14);
        }
        one.Text = "1";
        eleven.Text = "11";
        using (Host.Show(one, eleven))
        {
            Bitmap a = Host.Render(one), b = Host.Render(eleven);
            Rectangle inkA = Host.Ink(a, Host.IsDark), inkB = Host.Ink(b, Host.IsDark);
            // Ending past 185 of the 200 pixels shows the time is right aligned.
            Assert.True(inkA.Right > 185);
            Assert.Equal(inkA.Right, inkB.Right);
            // The last digit is drawn in the same column in both, the first "1" of "11" left of it.
            for (int x = inkA.Left; x < 200; x++)
                for (int y = 0; y < 40; y++)
                    Assert.Equal(a.GetPixel(x, y), b.GetPixel(x, y));
            // The extra digit shows as ink further left, not as a shift of the last one.
            Assert.True(inkB.Left < inkA.Left);
        }
    }
}
