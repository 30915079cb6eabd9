/*
 * Carries the report header and asphalt sample fields of one test record as a serializable
 * BaseEntry. Report fields such as serial ID, operator, device, basis, conclusion and remark are
 * stored without notification. Every sample field, from the sample code through asphalt type,
 * grade, origin and stake number, calls OnPropertyChanged with its own name after storing. A new
 * record's OperateTime is the moment of construction and its TestDate is null until set.
 */
using System;
using Utlity;
namespace Entry.TestBase.Test14
{
    /// <summary>
    ///
    /// ReportFrom Model - Test1408SampleEntry
    ///</summary>
    [Serializable]
    public class Test1408SampleEntry : BaseEntry
    {
        /// <summary>
        /// Default Construct
        ///</summary>
        public Test1408SampleEntry()
        {
        }

        #region RerportForm Private Property
        /// <summary>
        /// 检验ID
        /// </summary>
        private string _testserialid;
        /// <summary>
        /// Stored without a change notice, as are all properties in the report-form region, so
        /// views bound to these fields need some other trigger to refresh.
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        /// <summary>
        /// 操作员
        /// </summary>
        private string _operator;
        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        /// <summary>
        /// 检验时间
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        /// <summary>
        /// Defaults to DateTime.Now at construction, so a fresh object does not hold
        /// DateTime.MinValue here.
        /// </summary>
        public DateTime OperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; }
        }

        /// <summary>
        /// 检验日期
        /// </summary>
        private DateTime? _testdate;
        /// <summary>
        /// Nullable, and it remains null until a caller assigns a date.
        /// </summary>
        public DateTime? TestDate
        {
            get { return _testdate; }
            set { _testdate = value; }
        }

        /// <summary>
        /// 主要仪器
        /// </summary>
        private string _maindevice;
        public string MainDevice
        {
            get { return _maindevice; }
            set { _maindevice = value; }
        }

        /// <summary>
        /// 评定依据
        /// </summary>
        private string _judgementbasis;
        public string JudgementBasis
        {
            get { return _judgementbasis; }
            set { _judgementbasis = value; }
        }

        /// <summary>
        /// 结论
        /// </summary>
        private string _conclusion;
        public string Conclusion
        {
            get { return _conclusion; }
            set { _conclusion = value; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        private string _remark;
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        #endregion

        #region Sample Model's Property
        ///<summary>
        ///试样编号
        ///</summary>
        private string _samplecode;
        /// <summary>
        /// The value is stored before OnPropertyChanged fires, so handlers read the new code. The
        /// name string passed must match the property name for bindings to react.
        /// </summary>
        public string SampleCode
        {
            get { return _samplecode; }
            set { _samplecode = value; OnPropertyChanged("SampleCode"); }
        }

        ///<summary>
        ///试样描述
        ///</summary>
        private string _sampledesc;
        public string SampleDesc
        {
            get { return _sampledesc; }
            set { _sampledesc = value; OnPropertyChanged("SampleDesc"); }
        }

        ///<summary>
        ///工程部位
        ///</summary>
        private string _projpos;
        public string ProjPos
        {
            get { return _projpos; }
            set { _projpos = value; OnPropertyChanged("ProjPos"); }
        }

        ///<summary>
        ///沥青类型
        ///</summary>
        private string _asphtype;
        /// <summary>
        /// Like every sample field in this file, it keeps any string as given, including null or
        /// empty, with no check before the notice is raised.
        /// </summary>
        public string AsphType
        {
            get { return _asphtype; }
            set { _asphtype = value; OnPropertyChanged("AsphType"); }
        }

        ///<summary>
        ///沥青标号
        ///</summary>
        private string _asphgrade;
        public string AsphGrade
        {
            get { return _asphgrade; }
            set { _asphgrade = value; OnPropertyChanged("AsphGrade"); }
        }

        ///<summary>
        ///来源
        ///</summary>
        private string _sampleorigin;
        public string SampleOrigin
        {
            get { return _sampleorigin; }
            set { _sampleorigin = value; OnPropertyChanged("SampleOrigin"); }
        }

        ///<summary>
        ///桩号
        ///</summary>
        private string _stakeno;
        /// <summary>
        /// Kept as free text with no parsing, then announced with a change notice under the name
        /// StakeNo.
        /// </summary>
        public string StakeNo
        {
            get { return _stakeno; }
            set { _stakeno = value; OnPropertyChanged("StakeNo"); }
        }
        #endregion
    }
}
