namespace ElviLor.DataAccess.Entity
{
    /// <summary>
    /// Every entity has an integer primary key, which DaCommon pages, orders and deletes by.
    /// </summary>
    public interface ICommon
    {
        int Key { get; set; }
    }
}
