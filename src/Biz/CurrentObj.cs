/*
 * Holds one entry with a type, amount, project and memo, storing Date as a DateTime and offering
 * StrDate as its text form for editing.
 */
using System;

namespace ElviLor.Biz
{
    public class CurrentObj
    {
        public int Key { get; set; }
        public string Type { get; set; }
        public DateTime Date { get; set; }
        public string StrDate
        {
            get
            {
                // DateTime.MinValue, the default of an unset Date, is shown as an empty string
                // rather than as a formatted year-one date.
                if (DateTime.MinValue != Date)
                {
                    return Date.ToString("yyyy-MM-dd");
                }
                return string.Empty;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    DateTime date = DateTime.MinValue;
                    if (DateTime.TryParse(value, out date))
                    {
                        Date = date;
                    }
                }
            }
        }

        public decimal Amount { get; set; }
        public string Project { get; set; }
        public string Memo { get; set; }
    }
}
