namespace FastReport.Data
{
    /// <summary>
    /// The project's connection to the box's data queries (the .dal files), registered with the
    /// report engine before a report is loaded.
    /// </summary>
    public class DALConnection : DataConnectionBase
    {
    }
}
