/*
 * Holds one fee-standard record as bindable text fields: remark, test parameter, indicator,
 * internal serial, test project, fee, unit, code and alias. Every setter stores the value first
 * and only then calls BaseEntry.OnPropertyChanged with the property's name, so a listener reading
 * the property during the notification sees the new value. TestName2 and TestProject2 are separate
 * from TestName1 and TestProject1 on FeeManageCondition; only TestAlias shares a name across the
 * two classes.
 */
using System;

namespace Entry.FeeManage
{
    /// <summary>
    /// 收费标准
    /// </summary>
    [Serializable]
    public class FeeManageForm:BaseEntry
    {
        private string comEdtRemark;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return comEdtRemark; }
            set 
            { 
                comEdtRemark=value;
                OnPropertyChanged("Remark");
            }
        }

        private string comEdtTestName2;
        /// <summary>
        /// 试验参数
        /// </summary>
        public string TestName2
        {
            get { return comEdtTestName2; }
            set 
            { 
                comEdtTestName2=value;
                OnPropertyChanged("TestName2");
            }
        }

        private string comEdtTestIndicator;
        /// <summary>
        /// 试验指标
        /// </summary>
        public string TestIndicator
        {
            get { return comEdtTestIndicator; }
            set 
            { 
                comEdtTestIndicator=value;
                OnPropertyChanged("TestIndicator");
            }
        }

        /// <summary>
        /// Kept as a string, so ordering serials by this value is ordering by text, where "10"
        /// sorts before "9".
        /// </summary>
        private string edtInternalSerial;
        /// <summary>
        /// 内部序号
        /// </summary>
        public string InternalSerial
        {
            get { return edtInternalSerial; }
            set
            {
                edtInternalSerial = value;
                OnPropertyChanged ("InternalSerial");
            }
           
        }

        private string comEdtTestProject2;
        /// <summary>
        /// 试验项目
        /// </summary>
        public string TestProject2
        {
            get { return comEdtTestProject2; }
            set 
            {
                comEdtTestProject2 = value;
                OnPropertyChanged("TestProject2");
            }
        }

        /// <summary>
        /// The fee is stored as a string, so any text is accepted and nothing in this class parses
        /// it, checks that it is a number or ties it to FeeUnit.
        /// </summary>
        private string edtTestFee;
        /// <summary>
        /// 试验费
        /// </summary>
        public string TestFee
        {
            get { return edtTestFee; }
            set 
            {
                edtTestFee=value;
                OnPropertyChanged ("TestFee");
            }
        }

        private string comEdtFeeUnit;
        /// <summary>
        /// 单位
        /// </summary>
        public string FeeUnit
        {
            get { return comEdtFeeUnit; }
            set 
            {
                comEdtFeeUnit=value;
                OnPropertyChanged ("FeeUnit");
            }
        }

        private string edtCode;
        /// <summary>
        /// 编码
        /// </summary>
        public string Code
        {
            get { return edtCode; }
            set 
            {
                edtCode=value;
                // Like every setter here, the literal name must match the property exactly,
                // because listeners match on that text.
                OnPropertyChanged("Code");
            }
        }

        private string testAlias;
        /// <summary>
        /// 别名
        /// </summary>
        public string TestAlias
        {
            get { return testAlias; }
            set 
            {
                testAlias=value;
                OnPropertyChanged("TestAlias");
            }
        }
    }
}
