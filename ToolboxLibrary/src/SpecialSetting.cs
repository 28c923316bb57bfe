namespace ToolboxLibrary
{
    /// <summary>
    /// Preference that the host passes with every message of the data stream.
    /// </summary>
    public enum SpecialSetting
    {
        None,
        Falcon
    }
}
