/*
 * Holds descriptive data for one test record: serial ID, operator and times, device, judgement
 * basis, conclusion and remark, sample identity and place, and mix text such as concrete type,
 * strengths, slump and proportions. Every property is a plain get and set over a private field,
 * with no validation. Unlike the entries that call OnPropertyChanged, none of these properties
 * raises a notification, so a bound view does not refresh by itself when a value is set in code.
 * Except for OperateTime and the two counts, every value starts as null.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test05
{
    /// <summary>
    /// BaseEntry is inherited, but this class neither overrides nor calls any of its notification
    /// or calculation members.
    /// </summary>
    [Serializable]
    public class Test0511SampleEntry : BaseEntry
    {
        /// <summary>
        /// Like every string here, null until it is set; no property trims, checks or notifies.
        /// </summary>
        private string _testserialid;

        //试验编号
        public string TestSerialID
        {
            get { return _testserialid; }
            set
            {
                _testserialid = value;
            }
        }

        private string _operator;

        /// <summary>
        /// 试验员
        /// </summary>
        public string Operator
        {
            get { return _operator; }
            set
            {
                _operator = value;
            }
        }

        /// <summary>
        /// Set when the object is constructed, so a new entry carries its local creation time until
        /// OperateTime is assigned.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;

        public DateTime OperateTime
        {
            get { return _operatetime; }
            set
            {
                _operatetime = value;
            }
        }

        /// <summary>
        /// Nullable, unlike OperateTime, so an entry can exist without a test date; callers must
        /// check HasValue before reading Value.
        /// </summary>
        private DateTime? _testdate;

        /// <summary>
        /// 试验日期
        /// </summary>
        public DateTime? TestDate
        {
            get { return _testdate; }
            set
            {
                _testdate = value;
            }
        }

        private string _maindevice;

        /// <summary>
        /// 主要设备
        /// </summary>
        public string MainDevice
        {
            get { return _maindevice; }
            set
            {
                _maindevice = value;
            }
        }

        private string _judgementbasis;

        /// <summary>
        /// 判定依据
        /// </summary>
        public string JudgementBasis
        {
            get { return _judgementbasis; }
            set
            {
                _judgementbasis = value;
            }
        }

        private string _conclusion;

        /// <summary>
        /// 结论
        /// </summary>
        public string Conclusion
        {
            get { return _conclusion; }
            set
            {
                _conclusion = value;
            }
        }

        private string _remark;

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return _remark; }
            set
            {
                _remark = value;
            }
        }

        private string _samplecode;

        public string SampleCode
        {
            get { return _samplecode; }
            set
            {
                _samplecode = value;
            }
        }

        private string _sampledesc;

        public string SampleDesc
        {
            get { return _sampledesc; }
            set
            {
                _sampledesc = value;
            }
        }

        private string _smplplace;

        public string SmplPlace
        {
            get { return _smplplace; }
            set
            {
                _smplplace = value;
            }
        }

        private string _projpos;

        public string ProjPos
        {
            get { return _projpos; }
            set
            {
                _projpos = value;
            }
        }

        private string _concretetype;

        /// <summary>
        /// 混凝土类型
        /// </summary>
        public string ConcreteType
        {
            get { return _concretetype; }
            set
            {
                _concretetype = value;
            }
        }

        private string _designstrth;

        /// <summary>
        /// 设计强度等级
        /// </summary>
        public string DesignStrth
        {
            get { return _designstrth; }
            set
            {
                _designstrth = value;
            }
        }

        /// <summary>
        /// Kept as text, so a grade is stored exactly as entered, with no parsing or range check.
        /// </summary>
        private string _cementgrade;

        /// <summary>
        /// 水泥强度等级
        /// </summary>
        public string CementGrade
        {
            get { return _cementgrade; }
            set
            {
                _cementgrade = value;
            }
        }

        private string _mixmode;

        /// <summary>
        /// 拌制方式
        /// </summary>
        public string MixMode
        {
            get { return _mixmode; }
            set
            {
                _mixmode = value;
            }
        }

        /// <summary>
        /// Text rather than a number, so any unit or range written into it is kept as it is.
        /// </summary>
        private string _designslump;

        /// <summary>
        /// 设计坍落度
        /// </summary>
        public string DesignSlump
        {
            get { return _designslump; }
            set
            {
                _designslump = value;
            }
        }

        private string _mixprop;

        /// <summary>
        /// 施工配合比
        /// </summary>
        public string MixProp
        {
            get { return _mixprop; }
            set
            {
                _mixprop = value;
            }
        }

        private string _admixture;

        public string Admixture
        {
            get { return _admixture; }
            set
            {
                _admixture = value;
            }
        }

        /// <summary>
        /// Independent of Admixture; neither value is cleared by or derived from the other.
        /// </summary>
        private string _otheradmixture;

        public string OtherAdmixture
        {
            get { return _otheradmixture; }
            set
            {
                _otheradmixture = value;
            }
        }



        /// <summary>
        /// 已上传数量
        /// </summary>
        private int _upload = 0;

        /// <summary>
        /// Starts at 0; nothing in this class increments it or stops it from going negative.
        /// </summary>
        public int Upload
        {
            get { return _upload; }
            set
            {
                _upload = value;
            }
        }

        /// <summary>
        /// 已下载数量
        /// </summary>
        private int _download = 0;

        public int Download
        {
            get { return _download; }
            set
            {
                _download = value;
            }
        }

        /// <summary>
        /// Free text with no default, so it stays null until assigned.
        /// </summary>
        private string _testalias;

        public string TestAlias
        {
            get { return _testalias; }
            set
            {
                _testalias = value;
            }
        }


    }
}
