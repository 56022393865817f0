/*
 * Writes a list of exportable rows to a comma-separated text file in UTF-8, taking the header line
 * from the first item and then one line per item from GetRow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using ElviLor.Model;

namespace ElviLor
{
    public static class ExportToFilecs
    {
        public static void Export(string fileName, List<IExporSource> dataList)
        {
            // A null or empty list writes nothing and leaves any existing file at that path
            // untouched.
            if (dataList == null || dataList.Count <= 0)
                return;

            using (FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                using (StreamWriter sw = new StreamWriter(fileStream, Encoding.UTF8))
                {
                    sw.BaseStream.Seek(0, SeekOrigin.Begin);
                    sw.WriteLine(dataList.ElementAt(0).GetHeader());
                    foreach (IExporSource item in dataList)
                    {
                        sw.WriteLine(item.GetRow());
                    }

                    sw.Flush();
                    sw.Close();
                }
            }
        }
    }
}
