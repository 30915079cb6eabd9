/*
 * Holds the header of a sample test record: test number, operator and dates, instrument, judgement
 * basis and conclusion, and the sample's description fields. Only the properties from SampleCode
 * onward raise OnPropertyChanged; the earlier ones store values silently. OnValueChangedCals adds
 * one behaviour to the base handling: when the name is SpcfModel, it hands the current value to
 * whatever callback has been placed in SetSpcfModel, so outside code can react to a change of
 * specification. Any exception on that path is logged with its stack trace and then thrown again
 * to the caller.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test11
{
    [Serializable]
    public class Test11SampleEntry : BaseEntry
    {

        /// <summary>
        /// 试验单号
        /// </summary>
        private string _testserialid;
        public string TestSerialID
        {
            get { return _testserialid; }
            // No OnPropertyChanged here, so changing the test number raises no notification; the
            // same holds for every field down to Remark.
            set { _testserialid = value; }
        }

        /// <summary>
        /// 操作者
        /// </summary>
        private string _operator;
        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        /// <summary>
        /// 操作时间
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        /// <summary>
        /// The field defaults to the clock reading when the object is built, so a new record
        /// carries its creation time until a caller overwrites it.
        /// </summary>
        public DateTime OperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; }
        }

        /// <summary>
        /// 测试日期
        /// </summary>
        private DateTime? _testdate;
        /// <summary>
        /// Nullable, unlike OperateTime, so a record can exist with no test date.
        /// </summary>
        public DateTime? TestDate
        {
            get { return _testdate; }
            set { _testdate = value; }
        }

        /// <summary>
        /// 主仪器
        /// </summary> 
        private string _maindevice;
        public string MainDevice
        {
            get { return _maindevice; }
            set { _maindevice = value; }
        }


        /// <summary>
        /// 判定依据
        /// </summary> 
        private string _judgementbasis;
        public string JudgementBasis
        {
            get { return _judgementbasis; }
            set { _judgementbasis = value; }
        }


        /// <summary>
        /// 判定结论
        /// </summary> 
        private string _conclusion;
        public string Conclusion
        {
            get { return _conclusion; }
            set { _conclusion = value; }
        }


        /// <summary>
        /// remark
        /// </summary> 
        private string _remark;
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        /// <summary>
        /// 样品名称
        /// </summary>
        private string _samplecode;
        public string SampleCode
        {
            get { return _samplecode; }
            set { _samplecode = value; OnPropertyChanged("SampleCode"); }
        }

        /// <summary>
        /// 样品描述
        /// </summary>
        private string _sampledesc;
        public string SampleDesc
        {
            get { return _sampledesc; }
            set { _sampledesc = value; OnPropertyChanged("SampleDesc"); }
        }

        /// <summary>
        /// 代表数量
        /// </summary>
        private decimal? _reprquantity;
        public decimal? ReprQuantity
        {
            get { return _reprquantity; }
            set { _reprquantity = value; OnPropertyChanged("ReprQuantity"); }
        }

        /// <summary>
        /// 单位
        /// </summary>
        private string _unit;
        public string Unit
        {
            get { return _unit; }
            set { _unit = value; OnPropertyChanged("Unit"); }
        }

        /// <summary>
        /// 规格型号
        /// </summary>
        private string _spcfmodel;
        public string SpcfModel
        {
            get { return _spcfmodel; }
            set { _spcfmodel = value; OnPropertyChanged("SpcfModel"); }
        }

        /// <summary>
        /// 厂家
        /// </summary>
        private string _manufacturer;
        public string Manufacturer
        {
            get { return _manufacturer; }
            set { _manufacturer = value; OnPropertyChanged("Manufacturer"); }
        }
        /// <summary>
        /// 取样部位
        /// </summary>
        private string _smplplace;
        public string SmplPlace
        {
            get { return _smplplace; }
            set { _smplplace = value; OnPropertyChanged("SmplPlace"); }
        }

        /// <summary>
        /// 施工部位
        /// </summary>
        private string _projpos;
        public string ProjPos
        {
            get { return _projpos; }
            set { _projpos = value; OnPropertyChanged("ProjPos"); }
        }

        /// <summary>
        /// 生产批号/日期
        /// </summary>
        private string _proddateorbatch;
        public string ProdDateOrBatch
        {
            get { return _proddateorbatch; }
            set { _proddateorbatch = value; OnPropertyChanged("ProdDateOrBatch"); }
        }

        /// <summary>
        /// 重写计算方法
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                base.OnValueChangedCals(propertyName);

                if (propertyName == "SpcfModel")
                {
                    // SetSpcfModel stays null until a caller assigns it; with no callback set, a
                    // SpcfModel change does nothing beyond the base handling.
                    if (SetSpcfModel != null)
                    {
                        // The SpcfModel setter stores the value before it raises
                        // OnPropertyChanged, so if this runs from that notification, the callback
                        // receives the new value.
                        SetSpcfModel(SpcfModel);
                    }
                }
            }
            catch (Exception ex)
            {
                // The message and the stack trace go into one log entry, separated by a newline,
                // before the exception is passed back up.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        /// <summary>
        /// This is a public delegate field, not an event: assigning it with = replaces any earlier
        /// callback, and the code that sets it decides what runs on every SpcfModel change.
        /// </summary>
        public Action<string> SetSpcfModel;
    }
}
