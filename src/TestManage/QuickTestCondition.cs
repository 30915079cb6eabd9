/*
 * Holds the search criteria for a quick test query: text filters for test code, category, test
 * name, operator, order code and rework, plus two date ranges for test date and promise date. Each
 * end of a range has a date text and a separate boolean flag, and the two are stored
 * independently, so setting one never changes the other. Every setter stores its field and then
 * calls OnPropertyChanged with the property's own name. The date strings are not parsed or
 * validated, and nothing here checks that a start comes before its end.
 */
using Entry;
using System;

namespace Entry.TestManage
{
    /// <summary>
    /// 快速检测条件实体
    /// </summary>
    [Serializable]
    public class QuickTestCondition:BaseEntry
    {
        //检测编号
        private string comEdtTestCode;
        //检测类别
        private string comEdtTestCategoryName;
        //检测项目
        private string comEdtTestName;
        //检测人
        private string comEdtTestOperator;
        //委托编号
        private string comEdtOrderCode;
        //检测日期(起始日期)
        private bool chkTestDateStart;
        //检测日期(结束日期)
        private bool chkTestDateEnd;
        //检测日期(起始日期)
        private string dateEdtTestDateStart;
        //检测日期(结束日期)
        private string dateEdtTestDateEnd;
        //承诺日期(起始日期)
        private bool chkPromiseDateStart;
        //承诺日期(结束日期)
        private bool chkPromiseDateEnd;
        //承诺日期(起始日期)
        private string dateEdtPromiseDateStart;
        //承诺日期(结束日期)
        private string dateEdtPromiseDateEnd;
        //是否返工
        private string comEdtIsBack;

        //检测编号
        public string TestCode
        {
            get
            {
                return comEdtTestCode;
            }
            set
            {
                comEdtTestCode = value;
                // Each setter writes the field before notifying, so a handler that reads the
                // property back gets the new value.
                OnPropertyChanged("TestCode");
            }
        }
        //检测类别
        public string TestCategoryName
        {
            get
            {
                return comEdtTestCategoryName;
            }
            set
            {
                comEdtTestCategoryName = value;
                OnPropertyChanged("TestCategoryName");
            }
        }
        //检测项目
        public string TestName
        {
            get
            {
                return comEdtTestName;
            }
            set
            {
                comEdtTestName = value;
                // Text filters accept null and empty alike; this class does not treat either one
                // specially.
                OnPropertyChanged("TestName");
            }
        }
        //检测人
        public string TestOperator
        {
            get
            {
                return comEdtTestOperator;
            }
            set
            {
                comEdtTestOperator = value;
                OnPropertyChanged("TestOperator");
            }
        }
        //委托编号
        public string OrderCode
        {
            get
            {
                return comEdtOrderCode;
            }
            set
            {
                comEdtOrderCode = value;
                OnPropertyChanged("OrderCode");
            }
        }
        //使用检测日期(起始日期)
        public bool ChkTestDateStart
        {
            get
            {
                return chkTestDateStart;
            }
            set
            {
                // Only the flag changes; TestDateStart keeps whatever text it already holds.
                chkTestDateStart = value;
                OnPropertyChanged("ChkTestDateStart");
            }
        }
        //使用检测日期(结束日期)
        public bool ChkTestDateEnd
        {
            get
            {
                return chkTestDateEnd;
            }
            set
            {
                // The end flag is independent of the start flag, so either end of the range can be
                // flagged alone.
                chkTestDateEnd = value;
                OnPropertyChanged("ChkTestDateEnd");
            }
        }
        //检测日期(结束日期)
        public string TestDateEnd
        {
            get
            {
                return dateEdtTestDateEnd;
            }
            set
            {
                // Stored as raw text, with no format or range check against TestDateStart.
                dateEdtTestDateEnd = value;
                OnPropertyChanged("TestDateEnd");
            }
        }
        //检测日期(起始日期)
        public string TestDateStart
        {
            get
            {
                return dateEdtTestDateStart;
            }
            set
            {
                // No date format is enforced, so any string, including empty or null, is kept and
                // announced.
                dateEdtTestDateStart = value;
                OnPropertyChanged("TestDateStart");
            }
        }
        //使用承诺日期(起始日期)
        public bool ChkPromiseDateStart
        {
            get
            {
                return chkPromiseDateStart;
            }
            set
            {
                // Promise dates use the same text-plus-flag scheme as the test dates, with each
                // flag independent of its date.
                chkPromiseDateStart = value;
                OnPropertyChanged("ChkPromiseDateStart");
            }
        }
        //使用承诺日期(结束日期)
        public bool ChkPromiseDateEnd
        {
            get
            {
                return chkPromiseDateEnd;
            }
            set
            {
                chkPromiseDateEnd = value;
                OnPropertyChanged("ChkPromiseDateEnd");
            }
        }
        //承诺日期(结束日期)
        public string PromiseDateEnd
        {
            get
            {
                return dateEdtPromiseDateEnd;
            }
            set
            {
                // There is no check that the promise end date falls after the start date.
                dateEdtPromiseDateEnd = value;
                OnPropertyChanged("PromiseDateEnd");
            }
        }
        //承诺日期(起始日期)
        public string PromiseDateStart
        {
            get
            {
                return dateEdtPromiseDateStart;
            }
            set
            {
                dateEdtPromiseDateStart = value;
                OnPropertyChanged("PromiseDateStart");
            }
        }

        /// <summary>
        /// 是否返工
        /// </summary>
        public string IsBack
        {
            get
            {
                return comEdtIsBack;
            }
            set
            {
                // Held as a string rather than a bool, so null or empty can be stored as well as
                // any set text.
                comEdtIsBack = value;
                OnPropertyChanged("IsBack");
            }
        }
    }
}
