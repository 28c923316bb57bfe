namespace ToolboxLibrary
{
    /// <summary>
    /// Kind of list a GridControl shows, and so the message family it takes.
    /// </summary>
    public enum GridType
    {
        RankFinish,
        RankIntermediate,
        StartList
    }
}
