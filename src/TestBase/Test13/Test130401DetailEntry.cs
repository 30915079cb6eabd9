/*
 * Defines two serializable record types for an infiltration test. One holds a row of p2, p20 and
 * p200 readings and the other holds a depth value, and each is keyed by its own ID, a TestSerialID
 * and a TestSerial. Every column is exposed twice over one backing field: a plain property that
 * only stores the value, and a P-prefixed property that also calls OnPropertyChanged with its own
 * name. Neither type calculates anything; they only store values and report changes. Operator,
 * operate time and upload and download counters travel with each record.
 */
using System;
namespace Entry.TestBase.Test13
{
    /// <summary>
    /// 13.04.01入渗系数
    /// </summary>
    [Serializable]
    public class Test130401DetailEntry:BaseEntry
    {

        /// <summary>
        /// Non-nullable, so a record that has not been given an ID reads as 0.
        /// </summary>
        private int _testdata1id;

        private string _testserialid;

        private string _operator;

        /// <summary>
        /// Initialized when the instance is constructed, so a new record carries its creation time
        /// until a caller overwrites it.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;

        /// <summary>
        /// Nullable, unlike the ID, so an unnumbered row reads as null rather than 0.
        /// </summary>
        private int? _testserial;

        /// <summary>
        /// The three readings are nullable, so a blank cell stays distinct from a reading of zero.
        /// </summary>
        private decimal? _p2;

        private decimal? _p20;

        private decimal? _p200;

        /// <summary>
        /// Both counters start at 0, and nothing in this class changes them except their own
        /// setters.
        /// </summary>
        private int _upload = 0;

        private int _download = 0;





        /// <summary>
        /// 表字段 TestData1ID
        /// </summary>
        public int TestData1ID
        {
            // The plain properties store the value only; listeners of OnPropertyChanged hear
            // nothing of changes made through them.
            get { return _testdata1id; }
            set { _testdata1id = value; }
        }

        /// <summary>
        /// 表字段 TestSerialID
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        /// <summary>
        /// 表字段 Operator
        /// </summary>
        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        /// <summary>
        /// 表字段 OperateTime
        /// </summary>
        public DateTime OperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; }
        }

        /// <summary>
        /// 表字段 TestSerial
        /// </summary>
        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        /// <summary>
        /// 表字段 p2
        /// </summary>
        public decimal? p2
        {
            get { return _p2; }
            set { _p2 = value; }
        }

        /// <summary>
        /// 表字段 p20
        /// </summary>
        public decimal? p20
        {
            get { return _p20; }
            set { _p20 = value; }
        }

        /// <summary>
        /// 表字段 p200
        /// </summary>
        public decimal? p200
        {
            get { return _p200; }
            set { _p200 = value; }
        }


        /// <summary>
        /// 表字段 Upload
        /// </summary>
        public int Upload
        {
            get { return _upload; }
            set { _upload = value; }
        }

        /// <summary>
        /// 表字段 Download
        /// </summary>
        public int Download
        {
            get { return _download; }
            set { _download = value; }
        }
        #region ExtendProperties
        ///-----------------------------------------扩展属性×_Start-----------------------------
        /// <summary>属性字段 PTestData1ID</summary>
        public int PTestData1ID
        {
            // Shares _testdata1id with TestData1ID; only this setter reports the change, so
            // updates that listeners must see go through the P form.
            get { return _testdata1id; }
            set { _testdata1id = value; this.OnPropertyChanged("PTestData1ID"); }
        }

        /// <summary>属性字段 PTestSerialID</summary>
        public string PTestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; this.OnPropertyChanged("PTestSerialID"); }
        }

        /// <summary>属性字段 POperator</summary>
        public string POperator
        {
            get { return _operator; }
            set { _operator = value; this.OnPropertyChanged("POperator"); }
        }

        /// <summary>属性字段 POperateTime</summary>
        public DateTime POperateTime
        {
            // DateTime is non-nullable, so the time can only be replaced, never cleared.
            get { return _operatetime; }
            set { _operatetime = value; this.OnPropertyChanged("POperateTime"); }
        }

        /// <summary>属性字段 PTestSerial</summary>
        public int? PTestSerial
        {
            get { return _testserial; }
            set { _testserial = value; this.OnPropertyChanged("PTestSerial"); }
        }

        /// <summary>属性字段 Pp2</summary>
        public decimal? Pp2
        {
            // Reports the name "Pp2", the P form, not "p2", so listeners must match on that name.
            get { return _p2; }
            set { _p2 = value; this.OnPropertyChanged("Pp2"); }
        }

        /// <summary>属性字段 Pp20</summary>
        public decimal? Pp20
        {
            get { return _p20; }
            set { _p20 = value; this.OnPropertyChanged("Pp20"); }
        }

        /// <summary>属性字段 Pp200</summary>
        public decimal? Pp200
        {
            get { return _p200; }
            set { _p200 = value; this.OnPropertyChanged("Pp200"); }
        }


        /// <summary>属性字段 PUpload</summary>
        public int PUpload
        {
            get { return _upload; }
            set { _upload = value; this.OnPropertyChanged("PUpload"); }
        }

        /// <summary>属性字段 PDownload</summary>
        public int PDownload
        {
            get { return _download; }
            set { _download = value; this.OnPropertyChanged("PDownload"); }
        }

        ///-----------------------------------------扩展属性×_End-------------------------------
        #endregion ExtendProperties




    }

    /// <summary>
    /// 13.04.01入渗系数 1.0 y轴数据对象
    /// </summary>
    [Serializable]
    public class Test130401Detail2Entry : BaseEntry
    {

        /// <summary>
        /// Same rule as the first record type: an unset ID reads as 0.
        /// </summary>
        private int _testdata2id;

        private string _testserialid;

        private string _operator;

        /// <summary>
        /// Also stamped with the construction time of the instance.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;

        private int? _testserial;

        /// <summary>
        /// The only measured value in this record; nullable, so an unentered depth stays distinct
        /// from zero.
        /// </summary>
        private decimal? _depth;

        /// <summary>
        /// The counters default to 0, as in the first record type.
        /// </summary>
        private int _upload = 0;

        private int _download = 0;





        /// <summary>
        /// 表字段 TestData2ID
        /// </summary>
        public int TestData2ID
        {
            get { return _testdata2id; }
            set { _testdata2id = value; }
        }

        /// <summary>
        /// 表字段 TestSerialID
        /// </summary>
        public string TestSerialID
        {
            // As above, the plain properties here change the field without any notification.
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        /// <summary>
        /// 表字段 Operator
        /// </summary>
        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        /// <summary>
        /// 表字段 OperateTime
        /// </summary>
        public DateTime OperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; }
        }

        /// <summary>
        /// 表字段 TestSerial
        /// </summary>
        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        /// <summary>
        /// 表字段 Depth
        /// </summary>
        public decimal? Depth
        {
            get { return _depth; }
            set { _depth = value; }
        }


        /// <summary>
        /// 表字段 Upload
        /// </summary>
        public int Upload
        {
            get { return _upload; }
            set { _upload = value; }
        }

        /// <summary>
        /// 表字段 Download
        /// </summary>
        public int Download
        {
            get { return _download; }
            set { _download = value; }
        }
        #region ExtendProperties
        ///-----------------------------------------扩展属性×_Start-----------------------------
        /// <summary>属性字段 PTestData2ID</summary>
        public int PTestData2ID
        {
            // Notification passes the P-prefixed name, so listeners must match on "PTestData2ID".
            get { return _testdata2id; }
            set { _testdata2id = value; this.OnPropertyChanged("PTestData2ID"); }
        }

        /// <summary>属性字段 PTestSerialID</summary>
        public string PTestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; this.OnPropertyChanged("PTestSerialID"); }
        }

        /// <summary>属性字段 POperator</summary>
        public string POperator
        {
            get { return _operator; }
            set { _operator = value; this.OnPropertyChanged("POperator"); }
        }

        /// <summary>属性字段 POperateTime</summary>
        public DateTime POperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; this.OnPropertyChanged("POperateTime"); }
        }

        /// <summary>属性字段 PTestSerial</summary>
        public int? PTestSerial
        {
            get { return _testserial; }
            set { _testserial = value; this.OnPropertyChanged("PTestSerial"); }
        }

        /// <summary>属性字段 PDepth</summary>
        public decimal? PDepth
        {
            // Writing the depth here notifies listeners; writing Depth does not.
            get { return _depth; }
            set { _depth = value; this.OnPropertyChanged("PDepth"); }
        }


        /// <summary>属性字段 PUpload</summary>
        public int PUpload
        {
            // The counters can be changed with notification here or silently through Upload and
            // Download.
            get { return _upload; }
            set { _upload = value; this.OnPropertyChanged("PUpload"); }
        }

        /// <summary>属性字段 PDownload</summary>
        public int PDownload
        {
            get { return _download; }
            set { _download = value; this.OnPropertyChanged("PDownload"); }
        }

        ///-----------------------------------------扩展属性×_End-------------------------------
        #endregion ExtendProperties




    }
}
