using System;
using System.IO;
using ElviLor.DataAccess;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ElviLor.Tests
{
    /// <summary>
    /// Each test class starts from a deleted database file and the program's own start-up setup.
    /// </summary>
    public abstract class Database
    {
        protected Database()
        {
            File.Delete(AppDomain.CurrentDomain.BaseDirectory + "ElviLor.db");
            DaCommonADO.InitDatabase();
        }
    }
}
