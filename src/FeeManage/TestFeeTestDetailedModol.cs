/*
 * Holds one fee-bearing test line (contract, order, client, test identity, state and fee) as a
 * serializable property bag. STestState turns the numeric state into display text through the
 * FeeCommonKey.FEE_STATUS lookup.
 */
using System;

namespace Entry.FeeManage
{
    /// <summary>
    /// 收费试验明细实体
    /// </summary>
    [Serializable()]
    public class TestFeeTestDetailedModol : BaseEntry
    {
        /// <summary>
        /// Every backing field starts null and nothing here validates or links them, so any field
        /// may be missing when the entity is read.
        /// </summary>
        private string _contractcode;
        private string _ordercode;
        private string _ordercompany;
        private string _testcode;
        private string _testname;
        private string _testrules;
        /// <summary>
        /// Nullable, so an unset state stays distinct from every status code, and STestState relies
        /// on that null to show an empty string.
        /// </summary>
        private int? _teststate;
        private string _testfeeitem;
        /// <summary>
        /// Nullable decimal, so a test with no fee yet reads as null rather than zero.
        /// </summary>
        private decimal? _testfee;

        /// <summary>
        /// 构造函数
        /// </summary>
        public TestFeeTestDetailedModol() { }

        /// <summary>
        /// 合同编号
        /// </summary>
        public string ContractCode
        {
            get { return this._contractcode; }
            set { this._contractcode = value; }
        }

        /// <summary>
        /// 委托单编号
        /// </summary>
        public string OrderCode
        {
            get { return this._ordercode; }
            set { this._ordercode = value; }
        }

        /// <summary>
        /// 委托单位(简称) 
        /// </summary>
        public string OrderCompany
        {
            get { return this._ordercompany; }
            set { this._ordercompany = value; }
        }

        /// <summary>
        /// 试验编号
        /// </summary>
        public string TestCode
        {
            get { return this._testcode; }
            set { this._testcode = value; }
        }

        /// <summary>
        /// 试验名称
        /// </summary>
        public string TestName
        {
            get { return this._testname; }
            set { this._testname = value; }
        }

        /// <summary>
        /// 试验依据规范条款
        /// </summary>
        public string TestRules
        {
            get { return this._testrules; }
            set { this._testrules = value; }
        }

        /// <summary>
        /// 项目状态  枚举FeeCommonKey.FEE_STATUS
        /// 1：已登记
        /// 2：试验中
        /// 3：已完成
        /// </summary>
        public int? TestState
        {
            get { return this._teststate; }
            set { this._teststate = value; }
        }
        /// <summary>
        /// 项目状态  枚举FeeCommonKey.FEE_STATUS
        /// 1：已登记
        /// 2：试验中
        /// 3：已完成
        /// </summary>
        public string STestState
        {
            // Read-only and computed on each access, so it follows the current TestState. It
            // yields an empty string both when the state is null and when the lookup returns null,
            // so callers never receive null from it.
            get
            {
                // A null state returns before the lookup, so FEE_STATUS is never indexed with a
                // missing value.
                if (TestState == null)
                {
                    return string.Empty;
                }
                else
                    return FeeCommonKey.FEE_STATUS[TestState.Value] == null ? string.Empty : FeeCommonKey.FEE_STATUS[TestState.Value];
            }
        }
        /// <summary>
        /// 试验收费内容（单价）
        /// </summary>
        public string TestFeeItem
        {
            get { return this._testfeeitem; }
            set { this._testfeeitem = value; }
        }

        /// <summary>
        /// 试验费
        /// </summary>
        public decimal? TestFee
        {
            get { return this._testfee; }
            set { this._testfee = value; }
        }


    }
}
