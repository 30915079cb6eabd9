/*
 * Serializable record of a test's daily details (task serial, code, name, alias, operator, state,
 * and registration and test dates), each a plain get/set over a private field.
 */
using System;

namespace Entry.SystemManage
{
    [Serializable]
    public class DailyEntry:BaseEntry
    {
        private int? _testserial;

        /// <summary>
        /// 任务编号
        /// </summary>
        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        private string _testcode;

        /// <summary>
        /// 试验编号
        /// </summary>
        public string TestCode
        {
            get { return _testcode; }
            set { _testcode = value; }
        }

        private string _testname;

        /// <summary>
        /// 试验名称
        /// </summary>
        public string TestName
        {
            get { return _testname; }
            set { _testname = value; }
        }

        /// <summary>
        /// Backs TestDate, not the OrderDate property that follows it. OrderDate's field _orderdate
        /// is declared at the end of the class, which C# allows.
        /// </summary>
        private DateTime? _testdate;

        /// <summary>
        /// 登记日期
        /// </summary>
        public DateTime? OrderDate
        {
            get { return _orderdate; }
            set { _orderdate = value; }
        }

        /// <summary>
        /// 试验日期
        /// </summary>
        public DateTime? TestDate
        {
            get { return _testdate; }
            set { _testdate = value; }
        }

        /// <summary>
        /// Nullable, so an unknown state is null rather than 0.
        /// </summary>
        private int? _teststate;

        /// <summary>
        /// 试验状态
        /// </summary>
        public int? TestState
        {
            get { return _teststate; }
            set { _teststate = value; }
        }

        private string _testalias;

        /// <summary>
        /// 试验代号
        /// </summary>
        public string TestAlias
        {
            get { return _testalias; }
            set { _testalias = value; }
        }

        private string _testoperator;

        /// <summary>
        /// 认可项目操作人
        /// </summary>
        public string TestOperator
        {
            get { return _testoperator; }
            set { _testoperator = value; }
        }

        private DateTime? _orderdate;
    }
}
