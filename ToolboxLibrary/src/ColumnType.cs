namespace ToolboxLibrary
{
    /// <summary>
    /// Preset columns of a GridControl; Custom keeps the columns that the data brings.
    /// </summary>
    public enum ColumnType
    {
        Custom,
        SingleStart,
        GroupStart,
        CronoBase,
        Ippica,
        Nuoto,
        Inseguimento,
        Parallelo
    }
}
