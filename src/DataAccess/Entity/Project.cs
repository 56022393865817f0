using System;
using System.ComponentModel.DataAnnotations;

namespace ElviLor.DataAccess.Entity
{
    /// <summary>
    /// 项目
    /// </summary>
    public class Project : ICommon
    {
        /// <summary>
        /// Key
        /// </summary>
        [Key]
        public int Key { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        [MaxLength(64), MinLength(1)]
        public string Name { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// 合同金额
        /// </summary>
        public int ContractSum { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime EndDate { get; set; }

        /// <summary>
        /// 决算金额
        /// </summary>
        public int Sum { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [MaxLength(512)]
        public string Memo { get; set; }
    }
    
    /// <summary>
    /// A total per project and type. It is a different class from the exported
    /// ElviLor.Model.ProjectSum, so files that import both namespaces must qualify the name.
    /// </summary>
    public class ProjectSum
    {
        public int ProjectId { get; set; }
        public int Type { get; set; }
        public decimal Total { get; set; }
    }
}
