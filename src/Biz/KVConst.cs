/*
 * Defines fixed lookup tables that map enum codes to Chinese display names, each class filling the
 * _dict inherited from KVObj in its constructor. KVConstHelper keeps one instance of each and
 * resolves codes and names through them.
 */
using System;

namespace ElviLor.Biz
{
    /// <summary>
    ///     状态：尚未开始，进行中，成功结束，失败结束
    /// </summary>
    public class KVProjectStatus : KVObj
    {
        /// <summary>
        /// Codes are not ordered by progress: NotStart is -1 and Failed is -2, so no range check
        /// should assume that they are.
        /// </summary>
        public enum emProjectStatus
        {
            NotStart = -1,
            Progress = 0,
            Success = 1,
            Failed = -2,
        }

        public KVProjectStatus()
        {
            _dict.Add((int)emProjectStatus.NotStart, "尚未开始");
            _dict.Add((int)emProjectStatus.Progress, "进行中");
            _dict.Add((int)emProjectStatus.Success, "成功结束");
            _dict.Add((int)emProjectStatus.Failed, "失败结束");
        }
    }
    public class KVCashFlowType : KVObj
    {
        public enum emCashFlowType
        {
            In = 1,
            Out = -1,
        }

        public KVCashFlowType()
        {
            _dict.Add((int)emCashFlowType.In, "收入");
            _dict.Add((int)emCashFlowType.Out, "支出");
        }
    }

    public class KVCurrentType : KVObj
    {
        public enum emCurrentType
        {
            In = 1,
            Out = -1,
        }

        public KVCurrentType()
        {
            _dict.Add((int)emCurrentType.In, "应收");
            _dict.Add((int)emCurrentType.Out, "应付");
        }
    }
}
