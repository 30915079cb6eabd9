/*
 * Holds two parallel sets of readings and hands all calculation to code outside the class through
 * two delegate fields. Each set has a tube mass, a tube-plus-sample mass, a tube volume and a d
 * value. Every setter stores its value and reports its own name through OnPropertyChanged.
 * OnValueChangedCals sends the six mass and volume names to myCals with the whole entry, and sends
 * the two d names to GetAvg with only the name. The class itself computes nothing, so myCals and
 * GetAvg must be assigned before any of these names reach OnValueChangedCals.
 */
using System;

using Utlity;

namespace Entry.TestBase.Test02
{
    [Serializable]
    public class Test020805DetailEntry_2 : BaseEntry
    {
        #region test 020805 组Entry
        //筒质量
        private Nullable<decimal> _mtube1;
        /// <summary>
        /// The string passed to OnPropertyChanged must equal the name tested in OnValueChangedCals.
        /// Renaming a property without changing both strings silently stops its recalculation.
        /// </summary>
        public Nullable<decimal> mTube1
        {
            get { return _mtube1; }
            set
            {
                _mtube1 = value;
                OnPropertyChanged("mTube1");
            }
        }

        //筒质量加试样质量
        private Nullable<decimal> _mtubesmpl1;
        public Nullable<decimal> mTubeSmpl1
        {
            get { return _mtubesmpl1; }
            set
            {
                _mtubesmpl1 = value;
                OnPropertyChanged("mTubeSmpl1");
            }
        }

        //圆筒容积
        private Nullable<decimal> _vtube1;
        public Nullable<decimal> Vtube1
        {
            get { return _vtube1; }
            set
            {
                _vtube1 = value;
                OnPropertyChanged("Vtube1");
            }
        }

        //焙烧后的空隙率
        private Nullable<decimal> _d1;
        public Nullable<decimal> d1
        {
            get { return _d1; }
            set
            {
                _d1 = value;
                OnPropertyChanged("d1");
            }
        }

        //筒质量
        private Nullable<decimal> _mtube2;
        public Nullable<decimal> mTube2
        {
            get { return _mtube2; }
            set
            {
                _mtube2 = value;
                OnPropertyChanged("mTube2");
            }
        }

        //筒质量加试样质量
        private Nullable<decimal> _mtubesmpl2;
        public Nullable<decimal> mTubeSmpl2
        {
            get { return _mtubesmpl2; }
            set
            {
                _mtubesmpl2 = value;
                OnPropertyChanged("mTubeSmpl2");
            }
        }

        //圆筒容积
        private Nullable<decimal> _vtube2;
        public Nullable<decimal> Vtube2
        {
            get { return _vtube2; }
            set
            {
                _vtube2 = value;
                OnPropertyChanged("Vtube2");
            }
        }

        //焙烧后的空隙率
        private Nullable<decimal> _d2;
        public Nullable<decimal> d2
        {
            get { return _d2; }
            set 
            { 
                _d2 = value;
                OnPropertyChanged("d2");
            }
        }

        /// <summary>
        /// Receives the entry itself, so one handler can read both sets of inputs. It is called
        /// again for each of the six input changes.
        /// </summary>
        public Test020805EntryValueChanged myCals;
        /// <summary>
        /// Entry数值改变后的自动计算
        /// </summary>
        public override void OnValueChangedCals(string PropertyName)
        {
            base.OnValueChangedCals(PropertyName);
            if (PropertyName == "mTube1" || PropertyName == "mTubeSmpl1" || PropertyName == "Vtube1" ||
                PropertyName == "mTube2" || PropertyName == "mTubeSmpl2" || PropertyName == "Vtube2")
            {
                myCals(this);
            }
            if (PropertyName == "d1" || PropertyName == "d2")
            {
                GetAvg(PropertyName);
            }
        }

        /// <summary>
        /// Unlike myCals, this gets only the changed name, "d1" or "d2", so the handler needs its
        /// own reference to the entry to read any values.
        /// </summary>
        public Test020805GetAvg GetAvg;
        #endregion

        #region 委托
        public delegate void Test020805EntryValueChanged(Test020805DetailEntry_2 entry);
        public delegate void Test020805GetAvg(string PropertyName);
        #endregion
    }
}
