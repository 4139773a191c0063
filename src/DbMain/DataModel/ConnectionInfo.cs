namespace DbMain.DataModel
{
    /// <summary>
    /// A database connection as the hosting program describes it; ConnectionMetadataViewModel.Data
    /// holds one.
    /// </summary>
    public class ConnectionInfo
    {
    }
}
