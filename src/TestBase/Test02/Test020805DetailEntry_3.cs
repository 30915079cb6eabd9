/*
 * One detail row holding two repeated measurements, each made of a tube mass, a tube-with-sample
 * mass, a volume and a d value. Every setter calls OnPropertyChanged with its own property name.
 * OnValueChangedCals routes by that name: a change to any mass or volume hands the whole row to
 * myCals, and a change to d1 or d2 passes the name to GetAvg. The row computes nothing itself; the
 * results depend on whatever the owner assigns to the two delegates.
 */
using System;
using Test.Model;
using Utlity;

namespace Entry.TestBase.Test02
{
    [Serializable]
    public class Test020805DetailEntry_3 : BaseEntry
    {
        #region

        private Decimal? _mtube1;
        private Decimal? _mtubesmpl1;
        private Decimal? _vtube1;
        private Decimal? _d1;


        private Decimal? _mtube2;
        private Decimal? _mtubesmpl2;
        private Decimal? _vtube2;
        private Decimal? _d2;

        #endregion

        /// <summary>
        /// Both delegates are invoked without a null check, so they must be assigned before
        /// OnValueChangedCals receives any of the routed names.
        /// </summary>
        public Test020805EntryValueChanged myCals;
        public Test020805GetAvg GetAvg;

        #region 属性Property
        public Decimal? mTube1
        {
            get
            {
                return _mtube1;
            }
            set
            {
                _mtube1 = value;
                OnPropertyChanged("mTube1");
            }
        }

        public Decimal? mTubeSmpl1
        {
            get
            {
                return _mtubesmpl1;
            }
            set
            {
                _mtubesmpl1 = value;
                OnPropertyChanged("mTubeSmpl1");
            }
        }

        public Decimal? Vtube1
        {
            get
            {
                return _vtube1;
            }
            set
            {
                _vtube1 = value;
                OnPropertyChanged("Vtube1");
            }
        }

        public Decimal? d1
        {
            get
            {
                return _d1;
            }
            set
            {
                _d1 = value;
                OnPropertyChanged("d1");
            }
        }

        public Decimal? mTube2
        {
            get
            {
                return _mtube2;
            }
            set
            {
                _mtube2 = value;
                OnPropertyChanged("mTube2");
            }
        }

        public Decimal? mTubeSmpl2
        {
            get
            {
                return _mtubesmpl2;
            }
            set
            {
                _mtubesmpl2 = value;
                OnPropertyChanged("mTubeSmpl2");
            }
        }

        public Decimal? Vtube2
        {
            get
            {
                return _vtube2;
            }
            set
            {
                _vtube2 = value;
                OnPropertyChanged("Vtube2");
            }
        }

        public Decimal? d2
        {
            get
            {
                return _d2;
            }
            set
            {
                _d2 = value;

                OnPropertyChanged("d2");

            }
        } 
        #endregion




        #region 方法Function


        /// <summary>
        /// The names tested here must match the strings passed to OnPropertyChanged in the setters.
        /// Renaming one side without the other stops that property from triggering its handler.
        /// </summary>
        public override void OnValueChangedCals(string PropertyName)
        {
            base.OnValueChangedCals(PropertyName);

            if (PropertyName == "mTube1" || PropertyName == "mTubeSmpl1" ||
                PropertyName == "Vtube1" || PropertyName == "mTube2" ||
                PropertyName == "mTubeSmpl2" || PropertyName == "Vtube2")
            {
                myCals(this);
            }

            // d1 and d2 go to GetAvg and not to myCals, so changing them does not rerun the row
            // calculation.
            if (PropertyName == "d1" || PropertyName == "d2")
            {
                GetAvg(PropertyName);
            }

        } 

        #endregion

        /// <summary>
        /// myCals receives the row itself, so its handler can read all eight values directly.
        /// </summary>
        public delegate void Test020805EntryValueChanged(Test020805DetailEntry_3 entry);
        public delegate void Test020805GetAvg(string PropertyName);

    }
}
