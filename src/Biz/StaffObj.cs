/*
 * Wraps the Staff, AccountBook and KeyValue entities as editable objects: each constructor copies
 * the entity's fields, and EndEdit through IEditableObject writes a new entity built from the
 * current values with DaCommon.Update, while BeginEdit and CancelEdit do nothing. KeyValueObj also
 * converts its numeric Type to a display name from the KVCashFlowType table and back again when
 * saving.
 */
using System;

namespace ElviLor.Biz
{
    /// <summary>
    /// 员工
    /// </summary>
    public class StaffObj : System.ComponentModel.IEditableObject
    {
        /// <summary>
        /// Key
        /// </summary>
        public int Key { get; set; }
        /// <summary>
        /// 姓名
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Memo { get; set; }

        public StaffObj(DataAccess.Entity.Staff entity)
        {
            Key = entity.Key;
            Name = entity.Name;
            Memo = entity.Memo;
        }

        #region IEditableObject接口实现
        public void BeginEdit()
        {
        }

        public void CancelEdit()
        {
        }

        public void EndEdit()
        {
            // Uses the three-argument Staff constructor, so the Key read from the entity is passed
            // back unchanged with the edited name and memo.
            DataAccess.DaCommon<DataAccess.Entity.Staff>.Update(new DataAccess.Entity.Staff(Key, Name, Memo));
        }

        #endregion
    }

    /// <summary>
    /// Editable view of an account book, holding only its key, name and memo.
    /// </summary>
    public class AccountBookObj : System.ComponentModel.IEditableObject
    {
        public int Key { get; set; }
        /// <summary>
        /// 方案名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Memo { get; set; }

        public AccountBookObj(DataAccess.Entity.AccountBook entity)
        {
            Key = entity.Key;
            Name = entity.Name;
            Memo = entity.Memo;
        }

        #region IEditableObject接口实现
        public void BeginEdit()
        {
        }

        public void CancelEdit()
        {
        }

        public void EndEdit()
        {
            DataAccess.DaCommon<DataAccess.Entity.AccountBook>.Update(
                new DataAccess.Entity.AccountBook()
                {
                    Key = Key,
                    Name = Name,
                    Memo = Memo
                }
            );
        }

        #endregion
    }

    public class KeyValueObj : System.ComponentModel.IEditableObject
    {
        /// <summary>
        /// Key
        /// </summary>
        public int Key { get; set; }

        public string Type { get; set; }

        public string Value { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Memo { get; set; }

        public KeyValueObj(DataAccess.Entity.KeyValue entity)
        {
            Key = entity.Key;
            // The numeric type is shown as its cash flow name, so code 1 becomes 收入 and code -1
            // becomes 支出.
            Type = KVConstHelper.GetInstance().GetValue<KVCashFlowType>(entity.Type);
            Value = entity.Value;
            Memo = entity.Memo;
        }

        #region IEditableObject接口实现
        public void BeginEdit()
        {
        }

        public void CancelEdit()
        {
        }

        public void EndEdit()
        {
            DataAccess.DaCommon<DataAccess.Entity.KeyValue>.Update(
                new DataAccess.Entity.KeyValue()
                {
                    Key = Key,
                    Type = KVConstHelper.GetInstance().GetKey<KVCashFlowType>(Type),
                    Value = Value,
                    Memo = Memo
                }
            );
        }

        #endregion
    }
}
