/*
 * Feeds messages to container controls and checks which children receive them. A PanelControl
 * hands each message to its DataControl children, to those inside a nested panel and a
 * VideoControl, and to a GridControl, but the DataControl subclass receives nothing. An
 * InfoControl acts only on messages tagged with its own Guid. A panel's image is shown as its
 * background in the chosen layout.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ToolboxLibrary;
using Xunit;

public class PanelTests
{
    /// <summary>
    /// This is an unchanged DataControl subclass, used to show which children the panel skips.
    /// </summary>
    class OtherField : DataControl
    {
    }

    static DataControl Name()
    {
        return new DataControl { TypeDataControl = DataType.Name };
    }

    [Fact]
    public void PanelHandsEachMessageToItsDataGridVideoAndPanelChildren()
    {
        DataControl direct = Name(), nested = Name(), onVideo = Name();
        OtherField subclass = new OtherField { TypeDataControl = DataType.Name };
        PanelControl inner = new PanelControl();
        inner.Controls.Add(nested);
        VideoControl video = new VideoControl();
        video.Controls.Add(onVideo);
        GridControl grid = new GridControl();
        PanelControl panel = new PanelControl();
        panel.Controls.AddRange(new Control[] { direct, inner, video, grid, subclass });

        // A $STARTXT message of 39 fields, each holding 'vN'. Name controls take field 3.
        string competitor = Host.Message("$STARTXT", 39);
        panel.DataString(competitor, Host.Split(competitor), SpecialSetting.None);
        string ranking = "$STARTT0Rank\tName#$#2\t0#$#2\t0#$#1\tROSSI";
        panel.DataString(ranking, Host.Split(ranking), SpecialSetting.None);

        Assert.Equal("v3", direct.Text);
        Assert.Equal("v3", nested.Text);
        Assert.Equal("v3", onVideo.Text);
        Assert.Equal(3, grid.Columns.Count);
        // The subclass still shows '#####', so neither message reached it.
        Assert.Equal("#####", subclass.Text);
    }

    [Fact]
    public void PanelShowsItsBackgroundImageInItsLayout()
    {
        PanelControl panel = new PanelControl { Size = new Size(100, 50), BackColor = Color.White };
        panel.Image = Host.Solid(Color.Red, 10, 10);
        panel.SetImageLayoutFromString("Stretch");
        // The image becomes the panel's BackgroundImage itself, and the layout is taken from the
        // string.
        Assert.Same(panel.Image, panel.BackgroundImage);
        Assert.Equal(ImageLayout.Stretch, panel.BackgroundImageLayout);
        using (Host.Show(panel))
            Assert.True(Host.Ink(Host.Render(panel), Host.IsRed).Width > 90);
    }

    [Fact]
    public void InfoControlTakesOnlyItsOwnMessagesAsACompetitorLine()
    {
        InfoControl info = new InfoControl();
        DataControl name = Name();
        DataControl time = new DataControl { TypeDataControl = DataType.Time };
        info.Controls.Add(name);
        info.Controls.Add(time);

        // A message for another Guid and a $STARTXAR message are both ignored, so Name still shows
        // '#####'.
        string other = Host.Message("$STARTXB" + Guid.NewGuid(), 18);
        info.DataString(other, Host.Split(other), SpecialSetting.None);
        string plain = Host.Message("$STARTXAR", 18);
        info.DataString(plain, Host.Split(plain), SpecialSetting.None);
        Assert.Equal("#####", name.Text);

        // This message is tagged with the control's own Guid and has field 1 set to R. It fills
        // Name from field 2 and Time from field 7.
        string own = Host.Message("$STARTXB" + info.Guid, 18, "1", "R");
        info.DataString(own, Host.Split(own), SpecialSetting.None);
        Assert.Equal("v2", name.Text);
        Assert.Equal("v7", time.Text);
    }
}
