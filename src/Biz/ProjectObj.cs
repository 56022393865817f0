/*
 * Wraps a stored Project entity for editing through IEditableObject: the constructor copies the
 * entity fields, the dates are exposed as yyyy-MM-dd text, and the numeric Status is read and set
 * through its display name from the KVProjectStatus table. EndEdit builds a new Project entity
 * from the current values and passes it to DaCommon.Update.
 */
using System;
using System.Collections.Generic;

namespace ElviLor.Biz
{
    /// <summary>
    ///     项目
    /// </summary>
    public class ProjectObj : System.ComponentModel.IEditableObject
    {
        /// <summary>
        /// Key
        /// </summary>      
        public int Key { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        private DateTime _StartDate;
        /// <summary>
        /// Empty or unparsable text leaves _StartDate unchanged, and a MinValue date reads back as
        /// an empty string.
        /// </summary>
        public string StartDate
        {
            get
            {
                if (DateTime.MinValue != _StartDate)
                {
                    return _StartDate.ToString("yyyy-MM-dd");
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
                        _StartDate = date;
                    }
                }
            }
        }

        /// <summary>
        /// 合同金额
        /// </summary>
        public int ContractSum { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        private DateTime _EndDate;
        /// <summary>
        /// Follows the same rules as StartDate: bad or empty text is ignored and MinValue shows as
        /// empty.
        /// </summary>
        public string EndDate
        {
            get
            {
                if (DateTime.MinValue != _EndDate)
                {
                    return _EndDate.ToString("yyyy-MM-dd");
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
                        _EndDate = date;
                    }
                }
            }
        }

        /// <summary>
        /// 决算金额
        /// </summary>
        public int Sum { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public int Status { get; set; }
        /// <summary>
        /// Converts between the stored Status number and its display name through KVConstHelper, so
        /// the setter expects one of the names in StatusNames. Any other name, such as null from a
        /// cleared selection, is ignored and the previous status remains.
        /// </summary>
        public string StatusName
        {
            get
            {
                return KVConstHelper.GetInstance().GetValue<KVProjectStatus>(Status);
            }
            set
            {
                if (StatusNames.Contains(value))
                {
                    Status = KVConstHelper.GetInstance().GetKey<KVProjectStatus>(value);
                }
            }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string Memo { get; set; }

        /// <summary>
        /// Filled once in the constructor with every status name, in the order GetAllValue returns
        /// them; the StatusName setter checks against this list, so it must not be null when
        /// StatusName is set.
        /// </summary>
        public List<string> StatusNames { get; set; }

        public ProjectObj(DataAccess.Entity.Project entity)
        {
            Key = entity.Key;
            Name = entity.Name;
            // The backing fields are written directly, so entity dates, including MinValue, are
            // kept without going through the text setters.
            _StartDate = entity.StartDate;
            ContractSum = entity.ContractSum;
            _EndDate = entity.EndDate;
            Sum = entity.Sum;
            Status = entity.Status;
            Memo = entity.Memo;
            StatusNames = KVConstHelper.GetInstance().GetAllValue<KVProjectStatus>();
        }

        #region IEditableObject接口实现
        public void BeginEdit()
        {
        }

        /// <summary>
        /// Does nothing, so values set since BeginEdit stay on the object after a cancel instead of
        /// being restored.
        /// </summary>
        public void CancelEdit()
        {
        }

        public void EndEdit()
        {
            // Every field, including Key, is sent; a change made through StatusName has already
            // been turned into the numeric Status by its setter.
            DataAccess.DaCommon<DataAccess.Entity.Project>.Update(
                new DataAccess.Entity.Project()
                {
                    Key = Key,
                    Name = Name,
                    StartDate = _StartDate,
                    ContractSum = ContractSum,
                    EndDate = _EndDate,
                    Sum = Sum,
                    Status = Status,
                    Memo = Memo
                }
            );
        }

        #endregion
    }
}
