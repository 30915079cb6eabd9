/*
 * Carries one row of contract fee statistics: contract, order, project and test details together
 * with the fee amounts. It is serializable and derives from BaseEntry. Every member is an
 * auto-property except the read-only unpaid amount, which is recomputed from TestFee and
 * PracticalFee on each read and is never stored.
 */
using System;

namespace Entry.FeeManage
{
    /// <summary>
    /// 合同类费用统计信息实体类
    /// </summary>
    /// <description>合同类费用统计信息实体类</description>
    [Serializable]
    public class FeeSumCOModel : BaseEntry
    {
        //编号
        public int Number
        {
            get;
            set;
        }
        //合同编号
        public string ContractCode
        {
            get;
            set;
        }
        //合同日期
        public DateTime? ContractDate
        {
            get;
            set;
        }
        //委托单编号
        public string OrderCode
        {
            get;
            set;
        }
        //委托日期
        public DateTime? OrderDate
        {
            get;
            set;
        }
        //委托单位
        public string OrderCompany
        {
            get;
            set;
        }
        //工程名称
        public string ProjName
        {
            get;
            set;
        }
        //收费方式
        public string FeeMode
        {
            get;
            set;
        }
        //检测金额
        public decimal? TestFee
        {
            get;
            set;
        }
        //实收金额
        public decimal? PracticalFee
        {
            get;
            set;
        }
        //未收金额
        public decimal? NotAcceptAmount
        {
            get
            {
                // Without a test fee there is no basis for an amount owed, so the result is null
                // rather than zero.
                if (!TestFee.HasValue)
                    return null;
                // A missing paid amount counts as nothing paid, so the whole fee is unpaid:
                // TestFee 500 with no PracticalFee gives 500.
                if (!PracticalFee.HasValue)
                    return TestFee;
                // With both present, TestFee 500 and PracticalFee 320 give 180; no clamping is
                // done, so paying more than the fee gives a negative value.
                return TestFee - PracticalFee;
            }
        }
        //缴费方式
        public string FeeType
        {
            get;
            set;
        }
        //检测项目
        public string TestName
        {
            get;
            set;
        }
        //试验编号
        public string TestCode
        {
            get;
            set;
        }
        //检测人
        public string TestOperator
        {
            get;
            set;
        }
    }
}
