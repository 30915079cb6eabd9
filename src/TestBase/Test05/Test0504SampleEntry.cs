/*
 * Holds the header of a sample test record. It carries the same bookkeeping properties and
 * Upload/Download integers as the other sample entries here, plus SampleCode, SampleDesc and
 * ProjPos. Only those three setters report changes through OnPropertyChanged, and nothing is
 * derived.
 */
using System;

namespace Entry.TestBase.Test05
{
    [Serializable]
    public class Test0504SampleEntry : BaseEntry
    {
        #region 私有字段

        private string _testserialid;
        private string _operator;
        /// <summary>
        /// Set at construction, so a new entry carries its creation time until OperateTime is
        /// assigned.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        /// <summary>
        /// Nullable, so no test date exists until one is assigned.
        /// </summary>
        private DateTime? _testdate;
        private string _maindevice;
        private string _judgementbasis;
        private string _conclusion;
        private string _remark;
        private string _samplecode;
        private string _sampledesc;
        private string _projpos;
		private int _upload = 0;
		private int _download = 0;

        #endregion

        #region 公共属性
        public string TestSerialID
        {
            get { return _testserialid; }
            set
            {
                _testserialid = value;
            }
        }
        public string Operator
        {
            get { return _operator; }
            set
            {
                _operator = value;
            }
        }
        public DateTime OperateTime
        {
            get { return _operatetime; }
            set
            {
                _operatetime = value;
            }
        }
        public DateTime? TestDate
        {
            get { return _testdate; }
            set
            {
                _testdate = value;
            }
        }
        public string MainDevice
        {
            get { return _maindevice; }
            set
            {
                _maindevice = value;
            }
        }
        public string JudgementBasis
        {
            get { return _judgementbasis; }
            set
            {
                _judgementbasis = value;
            }
        }
        public string Conclusion
        {
            get { return _conclusion; }
            set
            {
                _conclusion = value;
            }
        }
        public string Remark
        {
            get { return _remark; }
            set
            {
                _remark = value;
            }
        }
        /// <summary>
        /// SampleCode, SampleDesc and ProjPos notify under their own names; the other setters store
        /// silently.
        /// </summary>
        public string SampleCode
        {
            get { return _samplecode; }
            set
            {
                _samplecode = value;
                OnPropertyChanged("SampleCode");
            }
        }
        public string SampleDesc
        {
            get { return _sampledesc; }
            set
            {
                _sampledesc = value;
                OnPropertyChanged("SampleDesc");
            }
        }
        public string ProjPos
        {
            get { return _projpos; }
            set
            {
                _projpos = value;
                OnPropertyChanged("ProjPos");
            }
        }
		/// <summary>
		/// Upload and Download start at 0 and change without notification.
		/// </summary>
		public int Upload
		{
			get { return _upload; }
			set
			{
				_upload = value;
			}
		}
		public int Download
		{
			get { return _download; }
			set
			{
				_download = value;
			}
		}
        #endregion
    }
}
