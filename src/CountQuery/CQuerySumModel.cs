/*
 * Holds one summary row of the fee statistics query: a test category and name, how many tests were
 * counted and the per-test fee. No total is computed here; quantity and unit fee are kept apart,
 * so a caller needing the amount multiplies them, e.g. 3 tests at 120.00 give 360.00.
 */
using System;

namespace Entry.CountQuery
{
    /// <summary>
    /// 承载收费统计情况查询概况列表实体类
    /// </summary>
    [Serializable]
    public class CQuerySumModel
    {
        //构造
        public CQuerySumModel()
        {

        }
        /// <summary>
        /// 试验类别
        /// </summary>
        private string _testcategory;
        public string TestCategory
        {
            get { return _testcategory; }
            set { _testcategory = value; }
        }
        /// <summary>
        /// 试验名称
        /// </summary>
        private string _testname;
        public string TestName
        {
            get { return _testname; }
            set { _testname = value; }
        }
        /// <summary>
        /// 试验数量
        /// </summary>
        private int _testquantity;
        public int TestQuantity
        {
            get { return _testquantity; }
            set { _testquantity = value; }
        }
        /// <summary>
        /// 试验费用（单价）
        /// </summary>
        private decimal _testfee;
        public decimal TestFee
        {
            get { return _testfee; }
            set { _testfee = value; }
        }
    }
}
