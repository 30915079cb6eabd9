/*
 * Groups one test's header fields with three attached entries: a conclusion, a sample and the test
 * information. The header setters call OnPropertyChanged with their own name, while TestAlias and
 * the attached entries are stored without notification. The conclusion is created in the
 * constructor. Sample and TestInfo are typed only as BaseEntry and stay null until set, so any
 * kind of sample or data entry can be attached.
 */
using System;
using Entry;

namespace Entry.TestBase
{
    /// <summary>
    /// 试验试验实体
    /// </summary>
    [Serializable]
    public class TestTestEntry : BaseEntry
    {
        //分项工程
        private string comEdtSubProject;
        //试验编码
        private string comEdtTestCode;
        //试验时间
        private string dateEdtTestDate;
        //采集方法
        private string comEdtCollectionType;
        //试验条件
        private string comEdtTestCondiction;
        //试验依据
        private string comEdtTestRules;
        //试验的备用名称
        private string _testalias;

        /// <summary>
        /// Only the conclusion is created by the constructor; Sample and TestInfo stay null until
        /// assigned.
        /// </summary>
        private TestConclusionEntry _conclusionEntry;
        private BaseEntry _sampleEntry;
        private BaseEntry _testEntry;

        public TestTestEntry()
        {
            // TestConclusion is non-null on a fresh entry and stays so unless someone assigns null
            // to it.
            _conclusionEntry = new TestConclusionEntry();
            
        }
        #region 公有属性
        /// <summary>
        /// 分项工程
        /// </summary>
        public string SubProject
        {
            get
            {
                return comEdtSubProject;
            }
            set
            {
                comEdtSubProject = value;
                OnPropertyChanged("SubProject");
            }
        }
        /// <summary>
        /// 试验编码
        /// </summary>
        public string TestCode
        {
            get
            {
                return comEdtTestCode;
            }
            set
            {
                comEdtTestCode = value;
                OnPropertyChanged("TestCode");
            }
        }
        /// <summary>
        /// 试验时间
        /// </summary>
        public string TestDate
        {
            get
            {
                // A null or empty date is replaced with today's date as yyyy-MM-dd and stored, so
                // later reads return the same day; this write does not call OnPropertyChanged.
                if (string.IsNullOrEmpty(dateEdtTestDate))
                {
                    dateEdtTestDate = DateTime.Now.ToString("yyyy-MM-dd");
                }
                return dateEdtTestDate;
            }
            set
            {
                // Any text is accepted, and setting an empty string means the next read fills in
                // today's date again.
                dateEdtTestDate = value;
                OnPropertyChanged("TestDate");
            }
        }

        /// <summary>
        /// 采集方法
        /// </summary>
        public string CollectionType
        {
            get
            {
                return comEdtCollectionType;
            }
            set
            {
                comEdtCollectionType = value;
                OnPropertyChanged("CollectionType");
            }
        }
        /// <summary>
        /// 试验条件
        /// </summary>
        public string TestCondiction
        {
            get
            {
                return comEdtTestCondiction;
            }
            set
            {
                comEdtTestCondiction = value;
                OnPropertyChanged("TestCondiction");
            }
        }
        /// <summary>
        /// 试验依据
        /// </summary>
        public string TestRules
        {
            get
            {
                return comEdtTestRules;
            }
            set
            {
                comEdtTestRules = value;
                OnPropertyChanged("TestRules");
            }
        }

        /// <summary>
        /// Unlike the header properties above, the alias is stored without calling
        /// OnPropertyChanged.
        /// </summary>
        public string TestAlias
        {
            get { return _testalias; }
            set { _testalias = value; }
        }

        #endregion

        #region entry扩展属性

        /// <summary>
        /// The attached entries are held by reference, so changes made through a returned entry
        /// show up here with no setter call.
        /// </summary>
        public TestConclusionEntry TestConclusion
        {
            get { return _conclusionEntry; }
            set { _conclusionEntry = value; }
        }

        public BaseEntry Sample
        {
            get { return _sampleEntry; }
            set { _sampleEntry = value; }
        }

        public BaseEntry TestInfo
        {
            get { return _testEntry; }
            set { _testEntry = value; }
        }

        #endregion
    }
}
