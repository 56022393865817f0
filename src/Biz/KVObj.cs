/*
 * Builds in-memory lookups between integer keys and display names, loaded from the database once
 * when each lookup object is constructed. The base class answers key-to-name and name-to-key
 * queries over its dictionary. Each subclass fills that dictionary in its constructor from
 * DaCommon<T>.GetAll for one entity type. The key-value lookup also splits its entries into income
 * and outcome sets by cash-flow type.
 */
using ElviLor.DataAccess;
using ElviLor.DataAccess.Entity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElviLor.Biz
{
    public class KVObj
    {

        /// <summary>
        /// Filled only by subclass constructors; Dictionary.Add throws if two loaded rows share a
        /// key.
        /// </summary>
        protected Dictionary<int, string> _dict = new Dictionary<int, string>();
        public string GetValue(int key)
        {
            if (_dict.ContainsKey(key))
            {
                return _dict[key];
            }
            else
            {
                // A missing key yields an empty string instead of an exception.
                return string.Empty;
            }
        }

        public List<string> GetAllValue() 
        {
            return _dict.Values.ToList();
        }

        /// <summary>
        /// Linear scan that returns the first key whose name matches exactly, and 0 when no name
        /// matches.
        /// </summary>
        public int GetKey(string value)
        {
            foreach (KeyValuePair<int, string> item in _dict)
            {
                if (item.Value == value)
                {
                    return item.Key;
                }
            }
            return 0;
        }

    }

    public class KVKeyValue : KVObj
    {
        private Dictionary<int, string> _dictIncome = new Dictionary<int, string>();
        private Dictionary<int, string> _dictOutcome = new Dictionary<int, string>();

        public KVKeyValue()
        {
            var list = DaCommon<KeyValue>.GetAll();
            foreach (var keyvalue in list)
            {
                _dict.Add(keyvalue.Key, keyvalue.Value);
                // Every entry lands in _dict and in exactly one of the two split sets; any Type
                // other than In counts as outcome.
                if (keyvalue.Type == (int)KVCashFlowType.emCashFlowType.In)
                {
                    _dictIncome.Add(keyvalue.Key, keyvalue.Value);
                }
                else
                {
                    _dictOutcome.Add(keyvalue.Key, keyvalue.Value);
                }
            }
        }

        public List<string> GetValues(string cashFlowName) 
        {
            // Only a name that resolves to the In type returns income names; every other result
            // returns outcome names.
            var type = KVConstHelper.GetInstance().GetKey<KVCashFlowType>(cashFlowName);
            if (type == (int)KVCashFlowType.emCashFlowType.In)
            {
                return _dictIncome.Values.ToList();
            }
            else
            {
                return _dictOutcome.Values.ToList();
            }
        }
    }
    public class KVProject : KVObj
    {
        public KVProject()
        {
            var list = DaCommon<Project>.GetAll();
            foreach (var project in list)
            {
                _dict.Add(project.Key, project.Name);
            }
        }
    }

    public class KVGoingProject : KVObj
    {
        public KVGoingProject()
        {
            var list = DaCommon<Project>.GetAll();
            foreach (var project in list)
            {
                // Only projects whose Status equals Progress are added, so projects in any other
                // status have no key in this lookup.
                if (project.Status == (int)KVProjectStatus.emProjectStatus.Progress)
                {
                    _dict.Add(project.Key, project.Name);
                }
            }
        }

    }

    public class KVStaff : KVObj
    {
        public KVStaff()
        {
            var list = DaCommon<Staff>.GetAll();
            foreach (var staff in list)
            {
                _dict.Add(staff.Key, staff.Name);
            }
        }
    }

    public class KVAccountBook : KVObj
    {
        public KVAccountBook()
        {
            var list = DaCommon<AccountBook>.GetAll();
            foreach (var accountBook in list)
            {
                _dict.Add(accountBook.Key, accountBook.Name);
            }
        }
    }
}
