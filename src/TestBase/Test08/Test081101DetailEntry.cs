/*
 * Holds one row of sample data for this test: a record id, a serial id, operator and time, a
 * serial number, mSpec, T, a break point and two integer flags. Each value has a plain property
 * and a P-prefixed twin over the same backing field, and the twins also report their own names
 * through OnPropertyChanged. OnValueChangedCals watches for the name PBritPoint and then runs the
 * ColAvg callback, if one is attached. This lets a break-point edit made through PBritPoint start
 * a recalculation elsewhere.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test08
{
    /// <summary>
    /// 取样部分
    /// 标识代码8；子代码11
    /// </summary>
    [Serializable]
    public class Test081101DetailEntry : BaseEntry
    {
        #region 字段
        /// <summary>
        /// 试验数据1ID
        /// </summary>
        private int _testdata1id;
        /// <summary>
        /// 试验编号ID
        /// </summary>
        private string _testserialid;
        /// <summary>
        /// 操作者
        /// </summary>
        private string _operator;
        /// <summary>
        /// 操作日期
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        /// <summary>
        /// 试验序号
        /// </summary>
        private int? _testserial;
        /// <summary>
        /// 质量(规格)
        /// </summary>
        private decimal? _mspec;

        /// <summary>
        /// 温度T
        /// </summary>
        private decimal? _t;

        /// <summary>
        /// 破裂点
        /// </summary>
        private decimal? _britpoint;

        /// <summary>
        /// 上载
        /// </summary>
        private int _upload = 0;
        /// <summary>
        /// 下载
        /// </summary>
        private int _download = 0;
        #endregion

        #region 属性说明
        /// <summary>
        /// Plain accessor with no change notification. It shares _testdata1id with PTestData1ID, so
        /// writing here changes what PTestData1ID returns without raising any notification.
        /// </summary>
        public int TestData1ID
        {
            get { return _testdata1id; }
            set { _testdata1id = value; }
        }

        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        /// <summary>
        /// 操作者
        /// </summary>
        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        /// <summary>
        /// 操作日期
        /// </summary>
        public DateTime OperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; }
        }

        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }
        /// <summary>
        /// 质量(规格)
        /// </summary>
        public decimal? mSpec
        {
            get { return _mspec; }
            set { _mspec = value; }
        }

        /// <summary>
        /// 温度T
        /// </summary>
        public decimal? T
        {
            get { return _t; }
            set { _t = value; }
        }

        /// <summary>
        /// 破裂点
        /// </summary>
        public decimal? BritPoint
        {
            get { return _britpoint; }
            set { _britpoint = value; }
        }

        /// <summary>
        /// 上载
        /// </summary>
        public int Upload
        {
            get { return _upload; }
            set { _upload = value; }
        }
        /// <summary>
        /// 下载
        /// </summary>
        public int Download
        {
            get { return _download; }
            set { _download = value; }
        }

        /// <summary>
        /// The new modifier hides an inherited BaseEntry member of the same name. Code that holds
        /// this object as a BaseEntry reaches the base member, not this one.
        /// </summary>
        public new int PTestData1ID
        {
            get
            {
                return _testdata1id;
            }
            set
            {
                _testdata1id = value;
                // Notifies only after the field is stored, so a listener that reads the property
                // sees the new value.
                OnPropertyChanged("PTestData1ID");
            }
        }

        public new string PTestSerialID
        {
            get
            {
                return _testserialid;
            }
            set
            {
                _testserialid = value;
                OnPropertyChanged("PTestSerialID");
            }
        }

        /// <summary>
        /// 操作者
        /// </summary>
        public string POperator
        {
            get { return _operator; }
            set
            {
                _operator = value;
                OnPropertyChanged("POperator");
            }
        }

        /// <summary>
        /// 操作日期
        /// </summary>
        public new DateTime POperateTime
        {
            get { return _operatetime; }
            set
            {
                _operatetime = value;
                OnPropertyChanged("POperateTime");
            }
        }

        public new int? PTestSerial
        {
            get { return _testserial; }
            set
            {
                _testserial = value;
                OnPropertyChanged("PTestSerial");
            }
        }
        /// <summary>
        /// 质量(规格)
        /// </summary>
        public new decimal? PmSpec
        {
            get { return _mspec; }
            set
            {
                _mspec = value;
                OnPropertyChanged("PmSpec");
            }
        }

        /// <summary>
        /// 温度T
        /// </summary>
        public new decimal? PT
        {
            get { return _t; }
            set
            {
                _t = value;
                OnPropertyChanged("PT");
            }
        }

        /// <summary>
        /// 破裂点
        /// </summary>
        public new decimal? PBritPoint
        {
            get { return _britpoint; }
            set
            {
                _britpoint = value;
                // This literal must stay equal to the name checked in OnValueChangedCals. If
                // either side changes alone, ColAvg no longer runs after a break-point edit.
                OnPropertyChanged("PBritPoint");
            }
        }

        /// <summary>
        /// 上载
        /// </summary>
        public new int PUpload
        {
            get { return _upload; }
            set
            {
                _upload = value;
                OnPropertyChanged("PUpload");
            }
        }
        /// <summary>
        /// 下载
        /// </summary>
        public new int PDownload
        {
            get { return _download; }
            set
            {
                _download = value;
                OnPropertyChanged("PDownload");
            }
        }

        #endregion

        /// <summary>
        /// NonSerialized keeps the callback out of serialized copies of this Serializable entry. A
        /// deserialized copy therefore has ColAvg null until the owner attaches it again.
        /// </summary>
        [NonSerialized]
        public Action ColAvg;
        /// <summary>
        /// Only the name PBritPoint has an effect, and every other name passes through without
        /// work. This override does not call the base implementation, so only this logic runs here.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                if (propertyName == "PBritPoint")
                {
                    // The null check makes the callback optional: with no owner attached, a
                    // break-point change is simply stored.
                    if (ColAvg != null)
                    {
                        ColAvg();
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from ColAvg is logged with its message and stack trace, then
                // rethrown so the caller still sees the failure.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

    }
}
