/*
 * Holds the fee-type codes and the fee-status numbers, plus a lookup from each status number to
 * its display text. The lookup is built the first time FEE_STATUS is read, and that same
 * dictionary instance is returned on every later read. Any caller that changes it therefore
 * changes it for all later readers.
 */
using System.Collections.Generic;

namespace Entry.FeeManage
{
    public class FeeCommonKey
    {
        public const string FEETYPE_C = "C"; // 费用类型:常规费用
        public const string FEETYPE_O = "O"; // 费用类型:其它费用  
        public const string FEETYPE_T = "T"; // 费用类型:试验费用

        #region 
        /// <summary>
        /// 费用状态:委托
        /// </summary>
        public const int FEE_STATUS_ORDER = 0;
        /// <summary>
        /// 费用状态:试验
        /// </summary>
        public const int FEE_STATUS_TEST = 1;
        /// <summary>
        /// 费用状态:复核
        /// </summary>
        public const int FEE_STATUS_CHECK = 2;
        /// <summary>
        /// 费用状态:审批
        /// </summary>
        public const int FEE_STATUS_VERIFY = 3;
        /// <summary>
        /// 费用状态:打印
        /// </summary>
        public const int FEE_STATUS_PRINT = 4;
        /// <summary>
        /// Backing cache for FEE_STATUS. It stays null until the getter first runs.
        /// </summary>
        static Dictionary<int, string> Fee_Status;
        public static Dictionary<int, string> FEE_STATUS
        {
            get
            {
                // The dictionary is built only while the field is null. Keys 0 to 4 mirror
                // FEE_STATUS_ORDER through FEE_STATUS_PRINT, so a new status constant needs a
                // matching Add here.
                if (Fee_Status == null)
                {
                    Fee_Status = new Dictionary<int, string>();
                    Fee_Status.Add(0, "委托");
                    Fee_Status.Add(1, "试验");
                    Fee_Status.Add(2, "复核");
                    Fee_Status.Add(3, "审批");
                    Fee_Status.Add(4, "打印");
                }
                return FeeCommonKey.Fee_Status;
            }
            private set { FeeCommonKey.Fee_Status = value; }
        }
        #endregion

    }
}
