/*
 * Defines a stored lookup entry whose integer Type is a cash flow code, with a Value of 1 to 32
 * characters and a Memo of up to 512.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ElviLor.DataAccess.Entity
{
    public class KeyValue : ICommon
    {
        [Key]
        public int Key { get; set; }

        public int Type { get; set; }
        /// <summary>
        /// 内容
        /// </summary>
        [MaxLength(32), MinLength(1)]
        public string Value { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [MaxLength(512)]
        public string Memo { get; set; }
    }
}
