/*
 * Checks the static MLRuntime.LanguageChanged broadcast and the controls that listen to it.
 * Subscribers run in the order they subscribed, and a removed subscriber stops running. Each
 * control subscribes when constructed and unsubscribes when disposed. The Counting subclasses
 * override ml_UpdateControls only to count the calls that a broadcast causes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ToolboxLibrary;
using Xunit;

public class LanguageChangedTests
{
    class CountingPanel : PanelControl
    {
        public int Calls;
        protected override void ml_UpdateControls() { Calls++; }
    }

    class CountingGrid : GridControl
    {
        public int Calls;
        protected override void ml_UpdateControls() { Calls++; }
    }

    class CountingTitle : TitleDataControl
    {
        public int Calls;
        protected override void ml_UpdateControls() { Calls++; }
    }

    class CountingInfo : InfoControl
    {
        public int Calls;
        protected override void ml_UpdateControls() { Calls++; }
    }

    [Fact]
    public void BroadcastRunsEverySubscriberInOrderUntilRemoved()
    {
        List<string> calls = new List<string>();
        MLRuntime.MLRuntime.LanguageChangedDelegate first = () => calls.Add("first");
        MLRuntime.MLRuntime.LanguageChangedDelegate second = () => calls.Add("second");
        MLRuntime.MLRuntime.LanguageChanged += first;
        MLRuntime.MLRuntime.LanguageChanged += second;
        try
        {
            MLRuntime.MLRuntime.BroadcastLanguageChanged();
            MLRuntime.MLRuntime.LanguageChanged -= first;
            MLRuntime.MLRuntime.BroadcastLanguageChanged();
        }
        finally
        {
            // The event is static, so both handlers are removed in finally to keep them out of
            // later broadcasts.
            MLRuntime.MLRuntime.LanguageChanged -= first;
            MLRuntime.MLRuntime.LanguageChanged -= second;
        }
        // The first broadcast reaches both handlers in order. The second reaches only second.
        Assert.Equal(new[] { "first", "second", "second" }, calls);
    }

    [Fact]
    public void ControlsSubscribeWhenMadeAndUnsubscribeWhenDisposed()
    {
        CountingPanel panel = new CountingPanel();
        CountingGrid grid = new CountingGrid();
        CountingTitle title = new CountingTitle();
        CountingInfo info = new CountingInfo();
        Func<int[]> counts = () => new[] { panel.Calls, grid.Calls, title.Calls, info.Calls };

        MLRuntime.MLRuntime.BroadcastLanguageChanged();
        // Each control's ml_UpdateControls ran once, so construction alone subscribed it.
        Assert.Equal(new[] { 1, 1, 1, 1 }, counts());

        foreach (Control c in new Control[] { panel, grid, title, info })
            c.Dispose();
        MLRuntime.MLRuntime.BroadcastLanguageChanged();
        // Disposed controls no longer receive the broadcast.
        Assert.Equal(new[] { 1, 1, 1, 1 }, counts());
    }
}
