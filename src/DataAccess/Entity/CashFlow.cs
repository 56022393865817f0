using System;
using System.ComponentModel.DataAnnotations;

namespace ElviLor.DataAccess.Entity
{
    /// <summary>
    /// 経費
    /// </summary>
    public class CashFlow : ICommon
    {

        /// <summary>
        /// 経費ID
        /// </summary>
        [Key]
        public int Key { get; set; } 

        /// <summary>
        /// 経費区分
        /// </summary>
        public int Type { get; set; } 

        /// <summary>
        /// 経費分類
        /// </summary>
        public int Category { get; set; } 

        /// <summary>
        /// 金額
        /// </summary>
        public decimal Amount { get; set; } 

        /// <summary>
        /// 日付
        /// </summary>
        public DateTime Date { get; set; } 

        /// <summary>
        /// プロジェクトID
        /// </summary>
        public int ProjectId { get; set; } 

        /// <summary>
        /// スタッフID
        /// </summary>
        public int StaffId { get; set; }

        /// <summary>
        /// 家計簿
        /// </summary>
        public int AccountBookId { get; set; }

        /// <summary>
        /// メモ
        /// </summary>
        [MaxLength(512)]
        public string Memo { get; set; }
    }
}
