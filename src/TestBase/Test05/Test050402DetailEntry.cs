/*
 * Holds the materials record for a cement test: cement type, strength grade, production date and
 * origin, fine aggregate values, up to three admixtures, water, and upload and download counts.
 * Each property setter stores its value and raises a change notification under the property's own
 * name, with no equality check. OnValueChangedCals forwards changes of CementStrthGrade and
 * CementCmprStrth to the SetCementStrthGrade and SetCementCmprStrth events, so a listener outside
 * the entry can recalculate from the new value. The entry is serializable, but the two events are
 * excluded from serialization.
 */
using System;

namespace Entry.TestBase.Test05
{
    /// <summary>
    /// 水泥品质检验设置水泥强度等级更改的时候回调，主要用于计算试样总量
    /// </summary>
    /// <param name="value">水泥强度等级更改后的新值</param>
    public delegate void Test050402DetailSetCementStrthGrade(string value);


    /// <summary>
    /// 水泥品质检验设置水泥无侧限抗压强度更改的时候回调，主要用于计算试样总量
    /// </summary>
    /// <param name="value">水泥无侧限抗压强度更改后的新值</param>
    public delegate void Test050402DetailSetCementCmprStrth(decimal? value);

    /// <summary>
    /// All private fields, including the upload and download counts, are serialized with the entry,
    /// but the two event delegates below are not.
    /// </summary>
    [Serializable]
    public class Test050402DetailEntry_1 : BaseEntry
    {
        /// <summary>
        /// The field: target applies NonSerialized to the compiler-generated delegate field behind
        /// the event, so subscribers are not written out with the entry and the event has no
        /// handlers after deserialization until they are attached again.
        /// </summary>
        [field: NonSerialized]
        public event Test050402DetailSetCementStrthGrade SetCementStrthGrade;

        /// <summary>
        /// Excluded from serialization in the same way; it carries the nullable compressive
        /// strength, so a null argument means the value was cleared.
        /// </summary>
        [field: NonSerialized]
        public event Test050402DetailSetCementCmprStrth SetCementCmprStrth;

        private string _cementtype;
        /// <summary>
        /// Every setter in this class follows this pattern: assign the field, then call
        /// OnPropertyChanged with a literal equal to the property name. Assigning the same value
        /// again still raises the notification, and a misspelt literal would notify under the wrong
        /// name.
        /// </summary>
        public string CementType
        {
            get { return _cementtype; }
            set
            {
                _cementtype = value;
                OnPropertyChanged("CementType");
            }
        }

        private string _cementstrthgrade;
        public string CementStrthGrade
        {
            get { return _cementstrthgrade; }
            set
            {
                _cementstrthgrade = value;
                OnPropertyChanged("CementStrthGrade");
            }
        }

        private string _cementproddate;
        public string CementProdDate
        {
            get { return _cementproddate; }
            set
            {
                _cementproddate = value;
                OnPropertyChanged("CementProdDate");
            }
        }

        private decimal? _dcement;
        public decimal? dCement
        {
            get { return _dcement; }
            set
            {
                _dcement = value;
                OnPropertyChanged("dCement");
            }
        }

        private decimal? _cementcmprstrth;
        public decimal? CementCmprStrth
        {
            get { return _cementcmprstrth; }
            set
            {
                _cementcmprstrth = value;
                OnPropertyChanged("CementCmprStrth");
            }
        }

        private string _cementorigin;
        public string CementOrigin
        {
            get { return _cementorigin; }
            set
            {
                _cementorigin = value;
                OnPropertyChanged("CementOrigin");
            }
        }

        private string _fineaggrtype;
        public string FineAggrType
        {
            get { return _fineaggrtype; }
            set
            {
                _fineaggrtype = value;
                OnPropertyChanged("FineAggrType");
            }
        }

        private decimal? _wfineaggr;
        public decimal? wFineAggr
        {
            get { return _wfineaggr; }
            set
            {
                _wfineaggr = value;
                OnPropertyChanged("wFineAggr");
            }
        }

        private decimal? _daprtfineaggr;
        public decimal? dAprtFineAggr
        {
            get { return _daprtfineaggr; }
            set
            {
                _daprtfineaggr = value;
                OnPropertyChanged("dAprtFineAggr");
            }
        }

        private decimal? _finemodulus;
        public decimal? FineModulus
        {
            get { return _finemodulus; }
            set
            {
                _finemodulus = value;
                OnPropertyChanged("FineModulus");
            }
        }

        private decimal? _dstackfineaggr;
        public decimal? dStackFineAggr
        {
            get { return _dstackfineaggr; }
            set
            {
                _dstackfineaggr = value;
                OnPropertyChanged("dStackFineAggr");
            }
        }

        private string _fineaggrorigin;
        /// <summary>
        /// 细集料产地
        /// </summary>
        public string FineAggrOrigin
        {
            get { return _fineaggrorigin; }
            set
            {
                _fineaggrorigin = value;
                OnPropertyChanged("FineAggrOrigin");
            }
        }

        private string _admixturetype1;
        public string AdmixtureType1
        {
            get { return _admixturetype1; }
            set
            {
                _admixturetype1 = value;
                OnPropertyChanged("AdmixtureType1");
            }
        }

        private decimal? _admixtureusage1;
        public decimal? AdmixtureUsage1
        {
            get { return _admixtureusage1; }
            set
            {
                _admixtureusage1 = value;
                OnPropertyChanged("AdmixtureUsage1");
            }
        }

        private string _admixtureorigin1;
        public string AdmixtureOrigin1
        {
            get { return _admixtureorigin1; }
            set
            {
                _admixtureorigin1 = value;
                OnPropertyChanged("AdmixtureOrigin1");
            }
        }

        private string _watertype;
        public string WaterType
        {
            get { return _watertype; }
            set
            {
                _watertype = value;
                OnPropertyChanged("WaterType");
            }
        }

        private string _waterorigin;
        public string WaterOrigin
        {
            get { return _waterorigin; }
            set
            {
                _waterorigin = value;
                OnPropertyChanged("WaterOrigin");
            }
        }

        /// <summary>
        /// 已上传数量
        /// </summary>
        private int _upload = 0;

        /// <summary>
        /// Notified like the other values; it starts at 0 for a new entry, and no code in this
        /// class changes it except this setter.
        /// </summary>
        public int Upload
        {
            get { return _upload; }
            set
            {
                _upload = value;
                OnPropertyChanged("Upload");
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
                OnPropertyChanged("Download");
            }
        }

        private string _admixturetype2;

        /// <summary>
        /// The second and third admixture groups repeat the type, usage and origin pattern of the
        /// first. The three properties in each group are independent, so clearing a type does not
        /// clear its usage or origin.
        /// </summary>
        public string AdmixtureType2
        {
            get { return _admixturetype2; }
            set
            {
                _admixturetype2 = value;
                OnPropertyChanged("AdmixtureType2");
            }
        }

        private decimal? _admixtureusage2;

        public decimal? AdmixtureUsage2
        {
            get { return _admixtureusage2; }
            set
            {
                _admixtureusage2 = value;
                OnPropertyChanged("AdmixtureUsage2");
            }
        }

        private string _admixtureorigin2;

        public string AdmixtureOrigin2
        {
            get { return _admixtureorigin2; }
            set
            {
                _admixtureorigin2 = value;
                OnPropertyChanged("AdmixtureOrigin2");
            }
        }

        private string _admixturetype3;

        public string AdmixtureType3
        {
            get { return _admixturetype3; }
            set
            {
                _admixturetype3 = value;
                OnPropertyChanged("AdmixtureType3");
            }
        }

        private decimal? _admixtureusage3;

        public decimal? AdmixtureUsage3
        {
            get { return _admixtureusage3; }
            set
            {
                _admixtureusage3 = value;
                OnPropertyChanged("AdmixtureUsage3");
            }
        }

        private string _admixtureorigin3;

        public string AdmixtureOrigin3
        {
            get { return _admixtureorigin3; }
            set
            {
                _admixtureorigin3 = value;
                OnPropertyChanged("AdmixtureOrigin3");
            }
        }

        /// <summary>
        /// The base handling runs first, then only the two property names that have external
        /// listeners are checked; any other name does nothing further here.
        /// </summary>
        public override void OnValueChangedCals(string PropertyName)
        {
            base.OnValueChangedCals(PropertyName);
            // This literal matches the one the CementStrthGrade setter passes to
            // OnPropertyChanged, so the two strings must stay identical.
            if (PropertyName == "CementStrthGrade")
            {
                // Both branches forward the current grade, so the listener receives the new text
                // when it is set and null when it is cleared; an empty string is not null and is
                // forwarded as it is.
                if (CementStrthGrade != null)
                {
                    this.SetCementStrthGrade(CementStrthGrade);
                }
                else
                {
                    this.SetCementStrthGrade(null);
                }
            }
            else if (PropertyName == "CementCmprStrth")
            {
                // A value such as 42.5 is forwarded as it is, and a cleared value forwards null,
                // so one callback lets a listener both recalculate and reset.
                if (CementCmprStrth.HasValue)
                {
                    this.SetCementCmprStrth(CementCmprStrth);
                }
                else
                {
                    this.SetCementCmprStrth(null);
                }
            }
        }

    }
}
