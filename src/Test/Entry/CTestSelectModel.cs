/*
 * Holds one selectable test item as a serializable set of plain fields: a fee item code, category,
 * alias, name, fee item, unit, fee, internal serial, remark and a selection flag. Every property
 * reads and writes its own backing field directly. None of them validates, notifies or calculates,
 * so any checking has to happen in the code that fills the object.
 */
using System;

namespace Test.Entry
{
    /// <summary>
    /// 选中项目Entry
    /// </summary>
    [Serializable]
    public class CTestSelectModel
    {
        /// <summary>
        /// A non-nullable int, so an unset code reads as 0 rather than null.
        /// </summary>
        private int _feeitemcode;

        private string _testcategory;

        private string _testalias;

        private string _testname;

        private string _feeitem;

        private string _unit;

        /// <summary>
        /// Nullable, so a missing fee stays distinct from a fee of zero.
        /// </summary>
        private decimal? _fee;

        /// <summary>
        /// Nullable like the fee; an unset serial reads as null.
        /// </summary>
        private int? _internalserial;

        private string _remark;

        /// <summary>
        /// Defaults to false, so a new instance starts unselected.
        /// </summary>
        private bool _checked;

        #region  Public_Properties  定义公共属性

        /// <summary>
        /// 表字段 FeeItemCode
        /// </summary>
        public int FeeItemCode
        {
            get { return _feeitemcode; }
            set
            { _feeitemcode = value; }
        }

        /// <summary>
        /// 表字段 TestCategory
        /// </summary>
        public string TestCategory
        {
            get { return _testcategory; }
            set
            { _testcategory = value; }
        }

        /// <summary>
        /// 表字段 TestAlias
        /// </summary>
        public string TestAlias
        {
            get { return _testalias; }
            set
            { _testalias = value; }
        }

        /// <summary>
        /// 表字段 TestName
        /// </summary>
        public string TestName
        {
            get { return _testname; }
            set
            { _testname = value; }
        }

        /// <summary>
        /// 表字段 FeeItem
        /// </summary>
        public string FeeItem
        {
            get { return _feeitem; }
            set
            { _feeitem = value; }
        }

        /// <summary>
        /// 表字段 Unit
        /// </summary>
        public string Unit
        {
            get { return _unit; }
            set
            { _unit = value; }
        }

        /// <summary>
        /// 表字段 Fee
        /// </summary>
        public decimal? Fee
        {
            get { return _fee; }
            set
            { _fee = value; }
        }

        /// <summary>
        /// 表字段 InternalSerial
        /// </summary>
        public int? InternalSerial
        {
            get { return _internalserial; }
            set
            { _internalserial = value; }
        }

        /// <summary>
        /// 表字段 Remark
        /// </summary>
        public string Remark
        {
            get { return _remark; }
            set
            { _remark = value; }
        }
        /// <summary>
        /// 表字段 Checked
        /// </summary>
        public bool Checked
        {
            // The selection state. Setting it notifies no one, so callers must read it back to see
            // a change.
            get { return _checked; }
            set
            { _checked = value; }
        }
        #endregion
    }
}
