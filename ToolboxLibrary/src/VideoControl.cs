namespace ToolboxLibrary
{
    /// <summary>
    /// The library's video surface, on which other controls are laid. It has no members of its
    /// own: the data stream reaches the controls laid on it just as through a panel.
    /// </summary>
    public class VideoControl : PanelControl
    {
    }
}
