/*
 * Holds the cement, admixture and mixing-water details of a concrete mix as text and nullable
 * amounts. Every field has two properties over the same backing field: the plain one only stores
 * the value, and the P-prefixed one also raises OnPropertyChanged with its P name.
 * OnValueChangedCals ignores which name it gets. After the base handling it calls RefreshData
 * whenever one is set, so any change routed there refreshes the view.
 */
using System;

namespace Entry.TestBase.Test05
{
    [Serializable]
    public class Test050405DetailEntry1 : BaseEntry
    {
        #region 全局变量
        //水泥品种
        private string _cementtype;
        //水泥强度等级
        private string _cementstrthgrade;
        //水泥生产日期
        private string _cementproddate;
        //水泥产地
        private string _cementorigin;
        //外加剂1
        private string _admixturetype1;
        //外加剂1用量
        private decimal? _admixtureusage1;
        //外加剂1产地
        private string _admixtureorigin1;
        //外加剂2
        private string _admixturetype2;
        //外加剂2用量
        private decimal? _admixtureusage2;
        //外加剂2产地
        private string _admixtureorigin2;
        //外加剂用量单位
        private int? _admixtureusageunit;
        //外加剂3
        private string _admixturetype3;
        //外加剂3用量
        private decimal? _admixtureusage3;
        //外加剂3产地
        private string _admixtureorigin3;
        //搅拌用水种类
        private string _watertype;
        //搅拌用水产地
        private string _waterorigin;
        #endregion

        #region 属性

        /// <summary>
        /// 水泥品种
        /// </summary>
        public string CementType
        {
            // Plain setters like this one store the value with no notification and no refresh, so
            // assigning many fields through them triggers nothing.
            get { return _cementtype; }
            set { _cementtype = value; }
        }

        /// <summary>
        /// 水泥强度等级
        /// </summary>
        public string CementStrthGrade
        {
            get { return _cementstrthgrade; }
            set { _cementstrthgrade = value; }
        }

        /// <summary>
        /// 水泥生产日期
        /// </summary>
        public string CementProdDate
        {
            // The production date is kept as text, and nothing here parses it or checks its
            // format.
            get { return _cementproddate; }
            set { _cementproddate = value; }
        }

        /// <summary>
        /// 水泥产地
        /// </summary>
        public string CementOrigin
        {
            get { return _cementorigin; }
            set { _cementorigin = value; }
        }

        /// <summary>
        /// 外加剂1
        /// </summary>
        public string AdmixtureType1
        {
            // Admixture slots 1 to 3 are separate fields rather than a list, so a fourth admixture
            // has no place in this entry.
            get { return _admixturetype1; }
            set { _admixturetype1 = value; }
        }

        /// <summary>
        /// 外加剂1用量
        /// </summary>
        public decimal? AdmixtureUsage1
        {
            // The usage amounts are nullable, so null means no amount was entered, which is not
            // the same as zero.
            get { return _admixtureusage1; }
            set { _admixtureusage1 = value; }
        }

        /// <summary>
        /// 外加剂1产地
        /// </summary>
        public string AdmixtureOrigin1
        {
            get { return _admixtureorigin1; }
            set { _admixtureorigin1 = value; }
        }

        /// <summary>
        /// 外加剂2
        /// </summary>
        public string AdmixtureType2
        {
            get { return _admixturetype2; }
            set { _admixturetype2 = value; }
        }

        /// <summary>
        /// 外加剂2用量
        /// </summary>
        public decimal? AdmixtureUsage2
        {
            // AdmixtureUsage2 and its P twin read and write the same field, so a value set one way
            // is seen the other way.
            get { return _admixtureusage2; }
            set { _admixtureusage2 = value; }
        }

        /// <summary>
        /// 外加剂2产地
        /// </summary>
        public string AdmixtureOrigin2
        {
            get { return _admixtureorigin2; }
            set { _admixtureorigin2 = value; }
        }

        /// <summary>
        /// 外加剂用量单位
        /// </summary>
        public int? AdmixtureUsageUnit
        {
            // A single unit code shared by the usage amounts; this class does not interpret its
            // number.
            get { return _admixtureusageunit; }
            set { _admixtureusageunit = value; }
        }

        /// <summary>
        /// 外加剂3
        /// </summary>
        public string AdmixtureType3
        {
            get { return _admixturetype3; }
            set { _admixturetype3 = value; }
        }

        /// <summary>
        /// 外加剂3用量
        /// </summary>
        public decimal? AdmixtureUsage3
        {
            get { return _admixtureusage3; }
            set { _admixtureusage3 = value; }
        }

        /// <summary>
        /// 外加剂3产地
        /// </summary>
        public string AdmixtureOrigin3
        {
            get { return _admixtureorigin3; }
            set { _admixtureorigin3 = value; }
        }

        /// <summary>
        /// 搅拌用水种类
        /// </summary>
        public string WaterType
        {
            get { return _watertype; }
            set { _watertype = value; }
        }

        /// <summary>
        /// 搅拌用水产地
        /// </summary>
        public string WaterOrigin
        {
            get { return _waterorigin; }
            set { _waterorigin = value; }
        }

        /// <summary>
        /// 水泥品种
        /// </summary>
        public string PCementType
        {
            // Writes the same field as CementType, so a value read back through either property is
            // always the same.
            get { return _cementtype; }
            set
            {
                // The field is written before OnPropertyChanged runs, so anything reacting to the
                // notification reads the new value.
                _cementtype = value;
                // The name passed is PCementType, not CementType.
                OnPropertyChanged("PCementType");
            }
        }

        /// <summary>
        /// 水泥强度等级
        /// </summary>
        public string PCementStrthGrade
        {
            get { return _cementstrthgrade; }
            set
            {
                _cementstrthgrade = value;
                // Like every P setter here, it notifies even when the new value equals the old
                // one, because no comparison is made.
                OnPropertyChanged("PCementStrthGrade");
            }
        }

        /// <summary>
        /// 水泥生产日期
        /// </summary>
        public string PCementProdDate
        {
            get { return _cementproddate; }
            set
            {
                _cementproddate = value;
                // No date check happens on this path either; any string, including an empty one,
                // is stored and announced.
                OnPropertyChanged("PCementProdDate");
            }
        }

        /// <summary>
        /// 水泥产地
        /// </summary>
        public string PCementOrigin
        {
            get { return _cementorigin; }
            set
            {
                _cementorigin = value;
                OnPropertyChanged("PCementOrigin");
            }
        }

        /// <summary>
        /// 外加剂1
        /// </summary>
        public string PAdmixtureType1
        {
            get { return _admixturetype1; }
            set
            {
                _admixturetype1 = value;
                // Setting PAdmixtureType1 does not clear or change the matching usage or origin,
                // because the admixture fields are independent of each other.
                OnPropertyChanged("PAdmixtureType1");
            }
        }

        /// <summary>
        /// 外加剂1用量
        /// </summary>
        public decimal? PAdmixtureUsage1
        {
            get { return _admixtureusage1; }
            set
            {
                _admixtureusage1 = value;
                // A null assigned here is stored and announced like any other value.
                OnPropertyChanged("PAdmixtureUsage1");
            }
        }

        /// <summary>
        /// 外加剂1产地
        /// </summary>
        public string PAdmixtureOrigin1
        {
            get { return _admixtureorigin1; }
            set
            {
                _admixtureorigin1 = value;
                OnPropertyChanged("PAdmixtureOrigin1");
            }
        }

        /// <summary>
        /// 外加剂2
        /// </summary>
        public string PAdmixtureType2
        {
            get { return _admixturetype2; }
            set
            {
                _admixturetype2 = value;
                // The second admixture group repeats the first: type, usage and origin each notify
                // under their own P name.
                OnPropertyChanged("PAdmixtureType2");
            }
        }

        /// <summary>
        /// 外加剂2用量
        /// </summary>
        public decimal? PAdmixtureUsage2
        {
            get { return _admixtureusage2; }
            set
            {
                _admixtureusage2 = value;
                OnPropertyChanged("PAdmixtureUsage2");
            }
        }

        /// <summary>
        /// 外加剂2产地
        /// </summary>
        public string PAdmixtureOrigin2
        {
            get { return _admixtureorigin2; }
            set
            {
                // A null or empty origin is stored as it is, and nothing here requires an origin
                // when a type is set.
                _admixtureorigin2 = value;
                OnPropertyChanged("PAdmixtureOrigin2");
            }
        }

        /// <summary>
        /// 外加剂用量单位
        /// </summary>
        public int? PAdmixtureUsageUnit
        {
            get { return _admixtureusageunit; }
            set
            {
                _admixtureusageunit = value;
                // Changing the unit code does not rescale any stored usage amount; only the code
                // is replaced.
                OnPropertyChanged("PAdmixtureUsageUnit");
            }
        }

        /// <summary>
        /// 外加剂3
        /// </summary>
        public string PAdmixtureType3
        {
            get { return _admixturetype3; }
            set
            {
                _admixturetype3 = value;
                // The third admixture group follows the same pattern, with each field handled on
                // its own.
                OnPropertyChanged("PAdmixtureType3");
            }
        }

        /// <summary>
        /// 外加剂3用量
        /// </summary>
        public decimal? PAdmixtureUsage3
        {
            get { return _admixtureusage3; }
            set
            {
                _admixtureusage3 = value;
                OnPropertyChanged("PAdmixtureUsage3");
            }
        }

        /// <summary>
        /// 外加剂3产地
        /// </summary>
        public string PAdmixtureOrigin3
        {
            get { return _admixtureorigin3; }
            set
            {
                _admixtureorigin3 = value;
                OnPropertyChanged("PAdmixtureOrigin3");
            }
        }

        /// <summary>
        /// 搅拌用水种类
        /// </summary>
        public string PWaterType
        {
            get { return _watertype; }
            set
            {
                _watertype = value;
                OnPropertyChanged("PWaterType");
            }
        }

        /// <summary>
        /// 搅拌用水产地
        /// </summary>
        public string PWaterOrigin
        {
            get { return _waterorigin; }
            set
            {
                _waterorigin = value;
                // This is the last P setter. Like the rest, it raises its own P name, which
                // OnValueChangedCals treats the same as any other name.
                OnPropertyChanged("PWaterOrigin");
            }
        }

        #endregion

        public override void OnValueChangedCals(string propertyName)
        {
            // The base handling runs before the refresh, so the view is redrawn after whatever the
            // base class does with the name.
            base.OnValueChangedCals(propertyName);

            // The refresh runs for every property name, including names this class does not
            // define, whenever RefreshData is set.
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
    }
}
