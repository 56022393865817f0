namespace ElviLor.Model
{
    /// <summary>
    /// A report row that ExportToFilecs can write as one CSV line under its header.
    /// </summary>
    public interface IExporSource
    {
        string GetHeader();

        string GetRow();
    }
}
