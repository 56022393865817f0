/*
 * Lazily creates one shared registry that maps each lookup class's type name to a single instance
 * of it, and forwards code-to-name, name-to-code and list-all requests to that instance. The
 * generic type argument chooses the table; a type not added in the constructor throws
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;

namespace ElviLor.Biz
{
    public class KVConstHelper
    {
        private static KVConstHelper _Instance;

        private Dictionary<string, KVObj> _container = new Dictionary<string, KVObj>();

        private KVConstHelper()
        {
            // Keys are the class names, so GetValue<KVProjectStatus> finds this entry; a new
            // lookup table needs its own line here.
            _container.Add(typeof(KVProjectStatus).Name, new KVProjectStatus());
            _container.Add(typeof(KVCashFlowType).Name, new KVCashFlowType());
            _container.Add(typeof(KVCurrentType).Name, new KVCurrentType());
        }

        public static KVConstHelper GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new KVConstHelper();
            }
            return _Instance;
        }

        public string GetValue<T>(int key)
            where T : KVObj
        {
            string name = typeof(T).Name;
            if (_container.ContainsKey(name))
            {
                return _container[name].GetValue(key);
            }
            throw new NotSupportedException("不支持类型:" + name);
        }

        public List<string> GetAllValue<T>()
            where T : KVObj
        {
            string name = typeof(T).Name;
            if (_container.ContainsKey(name))
            {
                return _container[name].GetAllValue();
            }
            throw new NotSupportedException("不支持类型:" + name);
        }

        /// <summary>
        /// Unlike the other lookups, T has no KVObj constraint, so any type compiles and an
        /// unregistered one only fails at run time with NotSupportedException.
        /// </summary>
        public int GetKey<T>(string value)
        {
            string name = typeof(T).Name;
            if(_container.ContainsKey(name))
            {
                return _container[name].GetKey(value);
            }
            throw new NotSupportedException("不支持类型:" + name);
        }
    }
}
