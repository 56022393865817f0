/*
 * Defines the stored staff record, keyed by Key, with a Name of 1 to 64 characters and a Memo of
 * up to 512.
 */
using System.ComponentModel.DataAnnotations;

namespace ElviLor.DataAccess.Entity
{
    /// <summary>
    /// 员工
    /// </summary>
    public class Staff : ICommon
    {
        /// <summary>
        /// Key
        /// </summary>
        [Key]
        public int Key { get; set; }
        /// <summary>
        /// 姓名
        /// </summary>
        [MaxLength(64), MinLength(1)]
        public string Name { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        [MaxLength(512)]
        public string Memo { get; set; }

        /// <summary>
        /// The parameterless constructor is kept alongside the three-value one, which
        /// StaffObj.EndEdit uses.
        /// </summary>
        public Staff()
        {

        }

        public Staff(int key, string name, string memo)
        {
            Key = key;
            Name = name;
            Memo = memo;
        }
    }
}
