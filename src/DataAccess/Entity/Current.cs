using System;
using System.ComponentModel.DataAnnotations;

namespace ElviLor.DataAccess.Entity
{
    /// <summary>
    /// Deposit or withdrawal entry for a project. Type tells the kinds apart, and GetCurrentList
    /// totals Amount per pair of ProjectId and Type.
    /// </summary>
    public class Current : ICommon
    {

        /// <summary>
        /// 入出金情報ID
        /// </summary>
        [Key]
        public int Key { get; set; }

        /// <summary>
        /// 入出金種別
        /// </summary>
        public int Type { get; set; }

        /// <summary>
        /// 入出金日
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// 入出金金額
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// プロジェクトID
        /// </summary>
        public int ProjectId { get; set; }

        /// <summary>
        /// 備考
        /// </summary>
        [MaxLength(512)]
        public string Memo { get; set; }
    }
}
