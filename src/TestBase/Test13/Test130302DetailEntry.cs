/*
 * Holds one detail row of a test record as serializable data, with no calculations. Each value
 * sits in one private field reached through two properties: a plain one that only stores it, and a
 * P-prefixed twin that stores it and then calls OnPropertyChanged with the twin's name. Only
 * writes through the P names therefore produce a change notification, and both properties of a
 * pair always read the same value.
 */
using System;

namespace Entry.TestBase.Test13
{
    /// <summary>
    /// 检测93报告304 旋桨流速仪的C、D测定
    /// </summary>
    [Serializable]
    public class Test130302DetailEntry : BaseEntry
    {
        private int _testdata1id;
        public int TestData1ID
        {
            get { return _testdata1id; }
            set { _testdata1id = value; }
        }

        private string _testserialid;
        /// <summary>
        /// 试验序列号
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        private string _operator;
        /// <summary>
        /// 录入人员
        /// </summary>
        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        /// <summary>
        /// Defaults to the moment the entry object is created, and is not updated when other values
        /// change.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        public DateTime OperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; }
        }

        /// <summary>
        /// Nullable, so a row may carry no serial number; it is kept separately from the string
        /// TestSerialID.
        /// </summary>
        private int? _testserial;
        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        private decimal? _fbreak;
        /// <summary>
        /// 破坏力F
        /// </summary>
        public decimal? Fbreak
        {
            get { return _fbreak; }
            set { _fbreak = value; }
        }

        /// <summary>
        /// Both flags start at 0, and nothing in this class reads or changes them apart from the
        /// property setters.
        /// </summary>
        private int _upload = 0;
        /// <summary>
        /// 记录上传标识
        /// </summary>
        public int Upload
        {
            get { return _upload; }
            set { _upload = value; }
        }

        private int _download = 0;
        /// <summary>
        /// 记录下载标识
        /// </summary>
        public int Download
        {
            get { return _download; }
            set { _download = value; }
        }

        /// <summary>
        /// Reads and writes _testdata1id, the same field behind TestData1ID, so the two always
        /// agree; the string passed to OnPropertyChanged matches this property's own name.
        /// </summary>
        public int PTestData1ID
        {
            get { return _testdata1id; }
            set
            {
                _testdata1id = value;
                this.OnPropertyChanged("PTestData1ID");
            }
        }

        /// <summary>
        /// 试验序列号
        /// </summary>
        public string PTestSerialID
        {
            get { return _testserialid; }
            set
            {
                _testserialid = value;
                this.OnPropertyChanged("PTestSerialID");
            }
        }

        /// <summary>
        /// 录入人员
        /// </summary>
        public string POperator
        {
            get { return _operator; }
            set
            {
                _operator = value;
                this.OnPropertyChanged("POperator");
            }
        }

        public DateTime POperateTime
        {
            get { return _operatetime; }
            set
            {
                _operatetime = value;
                this.OnPropertyChanged("POperateTime");
            }
        }

        public int? PTestSerial
        {
            get { return _testserial; }
            set
            {
                _testserial = value;
                this.OnPropertyChanged("PTestSerial");
            }
        }

        /// <summary>
        /// 破坏力F
        /// </summary>
        public decimal? PFbreak
        {
            // Shares _fbreak with Fbreak; no derived value is computed from it in this class.
            get { return _fbreak; }
            set
            {
                _fbreak = value;
                this.OnPropertyChanged("PFbreak");
            }
        }

        /// <summary>
        /// 记录上传标识
        /// </summary>
        public int PUpload
        {
            get { return _upload; }
            set
            {
                _upload = value;
                this.OnPropertyChanged("PUpload");
            }
        }

        /// <summary>
        /// 记录下载标识
        /// </summary>
        public int PDownload
        {
            get { return _download; }
            set
            {
                _download = value;
                this.OnPropertyChanged("PDownload");
            }
        }
    }
}
