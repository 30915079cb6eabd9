/*
 * Holds one consistency test row with two readings and their average, and keeps the average
 * current as readings change. Every value has two accessors over the same backing field: the plain
 * ones assign silently, the P-prefixed ones also call OnPropertyChanged with their own name.
 * OnValueChangedCals reacts only to PConsistency1 and PConsistency2 by running GetPSVr, which
 * writes PAvgConsistency and reports a pair that is too far apart through the SetMsg and
 * RefreshMsg callbacks.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test05
{
    #region 实体类
    [Serializable]
    public class Test051401DetailEntry : BaseEntry
    {
        /// <summary>
        /// Passed to SetMsg when the two readings differ by more than 10.
        /// </summary>
        private const string MSG1 = "两次稠度的试验结果差值＞10，请重新试验！";
        private int _testdata1id;
        private string _testserialid;
        private string _operator;
        /// <summary>
        /// Defaults to the local time when the entry is constructed.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        private int? _testserial;
        private string _mixmode;
        private decimal? _design;
        private decimal? _consistency1;
        private decimal? _consistency2;
        private decimal? _avgconsistency;
        private int _upload = 0;
        private int _download = 0;
        /// <summary>
        /// The callbacks are NonSerialized, so they are null after deserialization until
        /// reassigned; every call site checks for null first.
        /// </summary>
        [NonSerialized]
        public Action RefreshMsg;
        [NonSerialized]
        public Action<string> SetMsg;
        /// <summary>
        /// 
        /// </summary>
        public int TestData1ID
        {
            set { _testdata1id = value; }
            get { return _testdata1id; }
        }
        /// <summary>
        /// 
        /// </summary>
        public string TestSerialID
        {
            set { _testserialid = value; }
            get { return _testserialid; }
        }
        /// <summary>
        /// 
        /// </summary>
        public string Operator
        {
            set { _operator = value; }
            get { return _operator; }
        }
        /// <summary>
        /// 
        /// </summary>
        public DateTime OperateTime
        {
            set { _operatetime = value; }
            get { return _operatetime; }
        }
        /// <summary>
        /// 试验序
        /// </summary>
        public int? TestSerial
        {
            set { _testserial = value; }
            get { return _testserial; }
        }
        /// <summary>
        /// 拌合方式
        /// </summary>
        public string MixMode
        {
            set { _mixmode = value; }
            get { return _mixmode; }
        }
        /// <summary>
        /// 设计值
        /// </summary>
        public decimal? Design
        {
            set { _design = value; }
            get { return _design; }
        }
        /// <summary>
        /// 稠度1
        /// </summary>
        public decimal? Consistency1
        {
            set { _consistency1 = value; }
            get { return _consistency1; }
        }
        /// <summary>
        /// 稠度2
        /// </summary>
        public decimal? Consistency2
        {
            set { _consistency2 = value; }
            get { return _consistency2; }
        }
        /// <summary>
        /// 稠度平均值
        /// </summary>
        public decimal? AvgConsistency
        {
            set { _avgconsistency = value; }
            get { return _avgconsistency; }
        }
        /// <summary>
        /// 0未上传，1已上传
        /// </summary>
        public int Upload
        {
            set { _upload = value; }
            get { return _upload; }
        }
        /// <summary>
        /// 0未提取，1已提取
        /// </summary>
        public int Download
        {
            set { _download = value; }
            get { return _download; }
        }


        /// <summary>
        /// P-prefixed properties share backing fields with the plain ones above, so a write through
        /// either is seen by both, but only these call OnPropertyChanged.
        /// </summary>
        public int PTestData1ID
        {
            set { _testdata1id = value; OnPropertyChanged("PTestData1ID"); }
            get { return _testdata1id; }
        } /// <summary>
        /// 
        /// </summary>
        public string PTestSerialID
        {
            set { _testserialid = value; OnPropertyChanged("PTestSerialID"); }
            get { return _testserialid; }
        }/// <summary>
        /// 
        /// </summary>
        public string POperator
        {
            set { _operator = value; OnPropertyChanged("POperator"); }
            get { return _operator; }
        }
        /// <summary>
        /// 
        /// </summary>
        public DateTime POperateTime
        {
            set { _operatetime = value; OnPropertyChanged("POperateTime"); }
            get { return _operatetime; }
        }
        /// <summary>
        /// 试验序
        /// </summary>
        public int? PTestSerial
        {
            set { _testserial = value; OnPropertyChanged("PTestSerial"); }
            get { return _testserial; }
        }
        /// <summary>
        /// 拌合方式
        /// </summary>
        public string PMixMode
        {
            set { _mixmode = value; OnPropertyChanged("PMixMode"); }
            get { return _mixmode; }
        }
        /// <summary>
        /// 设计值
        /// </summary>
        public decimal? PDesign
        {
            set { _design = value; OnPropertyChanged("PDesign"); }
            get { return _design; }
        }
        /// <summary>
        /// 稠度1
        /// </summary>
        public decimal? PConsistency1
        {
            set { _consistency1 = value; OnPropertyChanged("PConsistency1"); }
            get { return _consistency1; }
        }
        /// <summary>
        /// 稠度2
        /// </summary>
        public decimal? PConsistency2
        {
            set { _consistency2 = value; OnPropertyChanged("PConsistency2"); }
            get { return _consistency2; }
        }
        /// <summary>
        /// 稠度平均值
        /// </summary>
        public decimal? PAvgConsistency
        {
            set { _avgconsistency = value; OnPropertyChanged("PAvgConsistency"); }
            get { return _avgconsistency; }
        }
        /// <summary>
        /// 0未上传，1已上传
        /// </summary>
        public int PUpload
        {
            set { _upload = value; OnPropertyChanged("PUpload"); }
            get { return _upload; }
        }
        /// <summary>
        /// 0未提取，1已提取
        /// </summary>
        public int PDownload
        {
            set { _download = value; OnPropertyChanged("PDownload"); }
            get { return _download; }
        }
        /// <summary>
        /// 计算平均稠度
        /// </summary>
        /// <param name="propertyName"></param>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // Only the two readings trigger a recalculation; the PAvgConsistency change that
                // GetPSVr raises carries a name this method ignores.
                if (propertyName == "PConsistency1" || propertyName == "PConsistency2")
                {
                    GetPSVr();
                }

            }
            catch (Exception ex)
            {
                // The error is logged with message and stack trace, then thrown on to the caller.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        public void GetPSVr()
        {
            // The message is cleared on every run, so an earlier warning disappears once the
            // readings agree or one is removed.
            if (SetMsg != null)
            {
                SetMsg(string.Empty);
            }
            decimal exp;
            if (PConsistency1 != null && PConsistency2 != null)
            {
                decimal? iTemp = PConsistency1 - PConsistency2;
                // A difference of exactly 10 still passes: 60 and 71 differ by 11 and give the
                // message with a null average, while 60 and 70 average to 65.
                if (Math.Abs((decimal)iTemp) > 10)
                {
                    if (SetMsg != null)
                    {
                        SetMsg(MSG1 );
                        // RefreshMsg runs only when SetMsg is also assigned, since this call sits
                        // inside that check.
                        if (RefreshMsg != null)
                        {
                            RefreshMsg();
                        }
                    }
                    PAvgConsistency = null;
                    
                }
                else
                {
                    // Example: 60 and 68 give 128 / 2 = 64, rounded to zero decimal places.
                    iTemp = PConsistency1 + PConsistency2;
                    iTemp = iTemp / 2;
                    exp = (decimal)iTemp;
                    PAvgConsistency = DataConvert.RoundNumeric(exp,0);

                }

            }
            else
            {
                // With one reading present the average is that reading rounded to zero places;
                // with none it stays null. Both checks cannot succeed here, because reaching this
                // branch means at least one reading is null.
                PAvgConsistency = null;
                if (PConsistency1 != null)
                {
                    PAvgConsistency = DataConvert.RoundNumeric(PConsistency1.Value,0);
                }
                if (PConsistency2 != null)
                {
                    PAvgConsistency = DataConvert.RoundNumeric(PConsistency2.Value,0);
                }
            }

            
        }
    }
    #endregion

}
