/*
 * Holds one cash flow record in display form, with its related names kept as strings and its date
 * exposed as yyyy-MM-dd text over the public InitDate field.
 */
using System;

namespace ElviLor.Biz
{
    public class CashFlowObj
    {
        public int Key { get; set; }
        public DateTime InitDate;

        public string Type { get; set; }
        public string Category { get; set; }
        public decimal Amount { get; set; }

        public string Date {
            get
            {
                if (DateTime.MinValue != InitDate)
                {
                    return InitDate.ToString("yyyy-MM-dd");
                }
                return string.Empty;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    DateTime date = DateTime.MinValue;
                    // Text that fails to parse, such as "abc", leaves InitDate unchanged, so an
                    // unset record keeps showing an empty date.
                    if (DateTime.TryParse(value, out date))
                    {
                        InitDate = date;
                    }
                }
            }
        }
        public string Project { get; set; }
        public string Staff { get; set; }
        public string AccountBook { get; set; }
        public string Memo { get; set; }
    }
}
