/*
 * Serializable set of filter inputs for a test query. It has two date ranges, test date and order
 * date, and each end of each range has its own check flag. It also holds fuzzy search and text
 * values for sample state, test type, test item, test parameter, operator, completion state,
 * project, sample code, test code, company, contract code and order code. Every setter assigns its
 * field and then calls OnPropertyChanged from BaseEntry with the property name as a string
 * literal, with no equality check, so reassigning an unchanged value still notifies. Values are
 * stored as given; nothing here validates ranges or requires any field to be set.
 */
using System;

namespace Entry.CountQuery
{
    [Serializable]
    public class QueryTestCondition : BaseEntry
    {
        /// <summary>
        /// Test date bounds are strings, not DateTime, so null, empty or malformed text is stored
        /// as is and no date comparison is done in this class.
        /// </summary>
        private string dateEdtTestDateEnd;

        /// <summary>
        /// 送检时间-截止
        /// </summary>
        public string TestDateEnd
        {
            get { return dateEdtTestDateEnd; }
            set
            {
                dateEdtTestDateEnd = value;
                // The literal must equal the property name; a mismatch would leave listeners keyed
                // on TestDateEnd without a notice.
                this.OnPropertyChanged("TestDateEnd");
            }
        }

        private string dateEdtTestDateStart;

        /// <summary>
        /// 送检时间-起始
        /// </summary>
        public string TestDateStart
        {
            get { return dateEdtTestDateStart; }
            set
            {
                dateEdtTestDateStart = value;
                this.OnPropertyChanged("TestDateStart");
            }
        }

        /// <summary>
        /// Each check flag is independent of its date string: clearing it keeps the date, and
        /// setting the date leaves the flag as it was.
        /// </summary>
        private bool chkTestDateEnd;

        /// <summary>
        /// 选中截止检测时间
        /// </summary>
        public bool ChkTestDateEnd
        {
            get { return chkTestDateEnd; }
            set
            {
                chkTestDateEnd = value;
                this.OnPropertyChanged("ChkTestDateEnd");
            }
        }

        private bool chkTestDateStart;

        /// <summary>
        /// 选中起始监测时间
        /// </summary>
        public bool ChkTestDateStart
        {
            get { return chkTestDateStart; }
            set
            {
                chkTestDateStart = value;
                this.OnPropertyChanged("ChkTestDateStart");
            }
        }

        /// <summary>
        /// The order date range repeats the one in QueryOrderCondition with the same property
        /// names, but the two classes share only BaseEntry, so a change to one is not copied to the
        /// other.
        /// </summary>
        private string dateEdtOrderDateEnd;

        /// <summary>
        /// 委托时间-截止
        /// </summary>
        public string OrderDateEnd
        {
            get { return dateEdtOrderDateEnd; }
            set
            {
                dateEdtOrderDateEnd = value;
                this.OnPropertyChanged("OrderDateEnd");
            }
        }

        private string dateEdtOrderDateStart;

        /// <summary>
        /// 委托时间-起始
        /// </summary>
        public string OrderDateStart
        {
            get { return dateEdtOrderDateStart; }
            set
            {
                dateEdtOrderDateStart = value;
                this.OnPropertyChanged("OrderDateStart");
            }
        }

        /// <summary>
        /// Both ranges can be enabled together, and nothing links the test date flags to the order
        /// date flags.
        /// </summary>
        private bool chkOrderDateEnd;

        /// <summary>
        /// 选中截止委托时间
        /// </summary>
        public bool ChkOrderDateEnd
        {
            get { return chkOrderDateEnd; }
            set
            {
                chkOrderDateEnd = value;
                this.OnPropertyChanged("ChkOrderDateEnd");
            }
        }

        private bool chkOrderDateStart;

        /// <summary>
        /// 选中起始委托时间
        /// </summary>
        public bool ChkOrderDateStart
        {
            get { return chkOrderDateStart; }
            set
            {
                chkOrderDateStart = value;
                this.OnPropertyChanged("ChkOrderDateStart");
            }
        }


        /// <summary>
        /// The fuzzy text is stored untrimmed and unescaped.
        /// </summary>
        private string edtFuzzyQuery;

        /// <summary>
        /// 模糊查询
        /// </summary>
        public string FuzzyQuery
        {
            get { return edtFuzzyQuery; }
            set
            {
                edtFuzzyQuery = value;
                this.OnPropertyChanged("FuzzyQuery");
            }
        }


        /// <summary>
        /// Sample state is a string here, while CQueryIndicatorModel4.CollectionState is an int?,
        /// and no conversion between the two happens in this class.
        /// </summary>
        private string comEdtCollectionState;

        /// <summary>
        /// 样品状态
        /// </summary>
        public string CollectionState
        {
            get { return comEdtCollectionState; }
            set
            {
                comEdtCollectionState = value;
                this.OnPropertyChanged("CollectionState");
            }
        }


        /// <summary>
        /// Test type, item, parameter, operator and completion state are all free strings; none is
        /// restricted to a fixed list here.
        /// </summary>
        private string comEdtSubProject;
        /// <summary>
        /// 检测类型
        /// </summary>
        public string SubProject
        {
            get { return comEdtSubProject; }
            set
            {
                comEdtSubProject = value;
                this.OnPropertyChanged("SubProject");
            }
        }

        private string comEdtTestName;
        /// <summary>
        /// 检测项目
        /// </summary>
        public string TestName
        {
            get { return comEdtTestName; }
            set
            {
                comEdtTestName = value;
                this.OnPropertyChanged("TestName");
            }
        }

        private string comEdtTestCategoryName;
        /// <summary>
        /// 检测参数
        /// </summary>
        public string TestCategoryName
        {
            get { return comEdtTestCategoryName; }
            set
            {
                comEdtTestCategoryName = value;
                this.OnPropertyChanged("TestCategoryName");
            }
        }

        private string comEdtTestOperator;
        /// <summary>
        /// 检验员
        /// </summary>
        public string TestOperator
        {
            get { return comEdtTestOperator; }
            set
            {
                comEdtTestOperator = value;
                this.OnPropertyChanged("TestOperator");
            }
        }

        /// <summary>
        /// Completion state is text even though it reads like a status flag; any value, including
        /// empty, is accepted.
        /// </summary>
        private string comEdtTestState;
        /// <summary>
        /// 试验完成状态
        /// </summary>
        public string TestState
        {
            get { return comEdtTestState; }
            set
            {
                comEdtTestState = value;
                this.OnPropertyChanged("TestState");
            }
        }

        private string comEdtProjName;
        /// <summary>
        /// 工程名称
        /// </summary>
        public string ProjName
        {
            get { return comEdtProjName; }
            set
            {
                comEdtProjName = value;
                this.OnPropertyChanged("ProjName");
            }
        }

        private string comEdtSampleCode;
        /// <summary>
        /// 样品编号
        /// </summary>
        public string SampleCode
        {
            get { return comEdtSampleCode; }
            set
            {
                comEdtSampleCode = value;
                this.OnPropertyChanged("SampleCode");
            }
        }

        /// <summary>
        /// TestCode is text, while CQueryIndicatorModel4.TestSerial is an int; no link between them
        /// is made here.
        /// </summary>
        private string comEdtTestCode;
        /// <summary>
        /// 试验编号
        /// </summary>
        public string TestCode
        {
            get { return comEdtTestCode; }
            set
            {
                comEdtTestCode = value;
                this.OnPropertyChanged("TestCode");
            }
        }

        private string comEdtOrderCompany;
        /// <summary>
        /// 委托单位
        /// </summary>
        public string OrderCompany
        {
            get { return comEdtOrderCompany; }
            set
            {
                comEdtOrderCompany = value;
                this.OnPropertyChanged("OrderCompany");
            }
        }

        private string comEdtContractCode;
        /// <summary>
        /// 合同编号
        /// </summary>
        public string ContractCode
        {
            get { return comEdtContractCode; }
            set
            {
                comEdtContractCode = value;
                this.OnPropertyChanged("ContractCode");
            }
        }

        /// <summary>
        /// The three order identifiers, company, contract and order code, are independent filters
        /// with no cross-check between them.
        /// </summary>
        private string comEdtOrderCode;
        /// <summary>
        /// 委托编号
        /// </summary>
        public string OrderCode
        {
            get { return comEdtOrderCode; }
            set
            {
                comEdtOrderCode = value;
                this.OnPropertyChanged("OrderCode");
            }
        }
    }
}
