using System;
using Utlity;
///<summary>
/// (<Test130501 - 马歇尔试验检测结果>)
///试验序号	TestData1ID	int no
///试验编号	TestSerialID varchar(20) yes
///操作员	Operator	varchar(10) no
///操作时间	OperateTime	datetime no
///测定序号	TestSerial	int yes
///测定面积	Area decimal yes
///重量	m decimal yes
///单位面积重	mUnitArea decimal yes
///Server operation upload flag  上传位  默认为0，若执行了操作，则为1， State byte no
///Client operation download flag  下载位 默认为0，若执行了操作，则为1 State byte no
///</summary>
namespace Entry.TestBase.Test13 {
    /// <summary>
    /// Holds the per-area weight for one measurement. mUnitArea is derived from m and Area and is
    /// cleared when either is missing or Area is zero.
    /// </summary>
    [Serializable]
    public class Test130501DetailEntry:BaseEntry {
        /// <summary>
        /// 试验序号
        /// </summary>
        private int _testdata1id;
        /// <summary>
        /// 试验编号
        /// </summary>
        private string _testserialid;
        /// <summary>
        /// 操作员
        /// </summary>
        private string _operator;
        /// <summary>
        /// 操作时间
        /// </summary>
        private DateTime _operatetime = System.DateTime.Now;
        /// <summary>
        /// 测定序号
        /// </summary>
        private int? _testserial;
        /// <summary>
        /// 测定面积
        /// </summary>
        private decimal? _area;
        /// <summary>
        /// 重量
        /// </summary>
        private decimal? _m;
        /// <summary>
        /// 单位面积
        /// </summary>
        private decimal? _munitarea;
        /// <summary>
        /// Server Operator  Upload
        /// </summary>
        /// 
        private int _upload = 0;
        /// <summary>
        /// Client Operator DownLoad
        /// </summary>
        /// 
        private int _download = 0;
        /// <summary>
        /// 获取或设置属性 试验序号  是
        /// 试验序号 
        /// </summary>
        public int TestData1ID {
            get { return _testdata1id; }
            set { _testdata1id = value; }
        }
        /// <summary>
        /// 获取或设置属性 试验编号  是
        /// 试验编号 
        /// </summary>
        public string TestSerialID {
            get { return _testserialid; }
            set { _testserialid = value; }
        }
        /// <summary>
        /// 获取或设置属性 操作员 操作员 否
        /// 操作员
        /// </summary>
        public string Operator {
            get { return _operator; }
            set { _operator = value; }
        }
        /// <summary>
        /// 获取或设置属性 操作时间  否
        /// 操作时间 
        /// </summary>
        public DateTime OperateTime {
            get { return _operatetime; }
            set { _operatetime = value; }
        }
        /// <summary>
        /// 获取或设置属性 测定序号  否
        /// 测定序号 
        /// </summary>
        public int? TestSerial {
            get { return _testserial; }
            set { _testserial = value; }
        }
        /// <summary>
        /// 测定面积
        /// </summary>
        public decimal? Area {
            get { return _area; }
            set { _area = value; }
        }
        /// <summary>
        /// 重量
        /// </summary>
        public decimal? m {
            get { return _m; }
            set { _m = value; }
        }
        /// <summary>
        /// 单位面积
        /// </summary>
        public decimal? mUnitArea {
            get { return _munitarea; }
            set { _munitarea = value; }
        }
        /// <summary>
        /// 上传位
        /// </summary>
        public int Upload {
            get { return _upload; }
            set { _upload = value; }
        }
        /// <summary>
        /// 下载位
        /// </summary>
        public int Download {
            get { return _download; }
            set { _download = value; }
        }
        /// <summary>
        /// Unlike the plain properties, these setters raise OnPropertyChanged, and "Pm"/"PArea" are
        /// the names that the recalculation below reacts to.
        /// </summary>
        public int PTestData1ID {
            get { return _testdata1id; }
            set { _testdata1id = value; OnPropertyChanged("PTestData1ID"); }
        }
        public string PTestSerialID {
            get { return _testserialid; }
            set { _testserialid = value; OnPropertyChanged("PTestSerialID"); }
        }
        public string POperator {
            get { return _operator; }
            set { _operator = value; OnPropertyChanged("POperator"); }
        }
        public DateTime POperateTime {
            get { return _operatetime; }
            set { _operatetime = value; OnPropertyChanged("POperateTime"); }
        }
        public int? PTestSerial {
            get { return _testserial; }
            set { _testserial = value; OnPropertyChanged("PTestSerial"); }
        }
        public decimal? PArea {
            get { return _area; }
            set { _area = value; OnPropertyChanged("PArea"); }
        }
        public decimal? Pm {
            get { return _m; }
            set { _m = value; OnPropertyChanged("Pm"); }
        }
        public decimal? PmUnitArea {
            get { return _munitarea; }
            set { _munitarea = value; OnPropertyChanged("PmUnitArea"); }
        }
        public int PUpload {
            get { return _upload; }
            set { _upload = value; OnPropertyChanged("PUpload"); }
        }
        public int PDownload {
            get { return _download; }
            set { _download = value; OnPropertyChanged("PDownload"); }
        }
        public Test130501DetailEntry()
        {

        }

        /// <summary>
        /// Only changes to Pm or PArea trigger a recalculation. Setting m or Area directly leaves
        /// mUnitArea stale until one of the P setters is used.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                if(propertyName == "Pm" || propertyName == "PArea")
                {
                    // The zero check guards the division in GetUnitArea. Without it a zero area
                    // would throw DivideByZeroException.
                    if(Pm != null && PArea != null && PArea != 0)
                    {
                        PmUnitArea = DataConvert.RoundNumeric(GetUnitArea((decimal)Pm, (decimal)PArea), 1);
                    }
                    else
                    {
                        PmUnitArea = null;
                    }
                }
            }
            catch(Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                // Rethrowing with "throw ex" resets the stack trace, so only the logged trace
                // shows where the error started.
                throw ex;
            }
        }
        /// <summary>
        /// Returns 1,000,000 × m / area, e.g. m = 2.5 and area = 10000 gives 250; the result is
        /// rounded to 1 decimal place by the caller. A zero area throws.
        /// </summary>
        public static Func<decimal, decimal, decimal> GetUnitArea = (arg1, arg2) => (new decimal(1000000)) * arg1 / arg2;
    }
}
