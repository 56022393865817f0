/*
 * Defines the stored account book record: an integer Key marked as primary key, a Name of 1 to 64
 * characters and a Memo of up to 512.
 */
using System.ComponentModel.DataAnnotations;

namespace ElviLor.DataAccess.Entity
{
    /// <summary>
    /// 账本
    /// </summary>
    public class AccountBook : ICommon
    {
        [Key]
        public int Key { get; set; }
        /// <summary>
        /// 方案名称
        /// </summary>
        [MinLength(1), MaxLength(64)]
        public string Name { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        [MaxLength(512)]
        public string Memo { get; set; }
    }
}
