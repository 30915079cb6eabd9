/*
 * Records three specimens, each with an mSpec mass and an after-abrasion mass, and derives a
 * unit-area value for each plus a filtered mean. A warning text is reported through the SetMsg
 * event. Plain properties and P-prefixed twins share the backing fields, and only the P setters
 * call OnPropertyChanged. OnValueChangedCals recomputes a specimen's value when one of its masses
 * is reported, and recomputes the mean when a unit-area name is reported. The mean uses only
 * values within 15% of the plain three-way average and needs at least two of them; otherwise it is
 * cleared and the warning sent.
 */
using System;

using Utlity;
using System.Collections.Generic;

namespace Entry.TestBase.Test04
{
    [Serializable]
    public class Test040701DetailEntry : BaseEntry
    {
        #region PM组
        /// <summary>
        /// Field-level NonSerialized keeps handlers out of serialization. It is null-checked before
        /// each call and receives either an empty string, which clears the warning, or WAVGMSG.
        /// </summary>
        [field: NonSerialized]
        public event Test040701EntrySetStr SetMsg;
        private Nullable<decimal> _mspec1;
        /// <summary>
        /// Plain accessors write the same fields as the P properties but call no OnPropertyChanged.
        /// Values set through them are not recalculated until a P property or unit-area change is
        /// reported.
        /// </summary>
        public Nullable<decimal> mSpec1
        {
            get { return _mspec1; }
            set { _mspec1 = value; }
        }

        private Nullable<decimal> _mafterabrasion1;
        public Nullable<decimal> mAfterAbrasion1
        {
            get { return _mafterabrasion1; }
            set { _mafterabrasion1 = value; }
        }

        private Nullable<decimal> _mabrasionunitarea1;

        public Nullable<decimal> mAbrasionUnitArea1
        {
            get { return _mabrasionunitarea1; }
            set { _mabrasionunitarea1 = value; }
        }

        private Nullable<decimal> _mspec2;
        public Nullable<decimal> mSpec2
        {
            get { return _mspec2; }
            set { _mspec2 = value; }
        }

        private Nullable<decimal> _mafterabrasion2;
        public Nullable<decimal> mAfterAbrasion2
        {
            get { return _mafterabrasion2; }
            set { _mafterabrasion2 = value; }
        }

        private Nullable<decimal> _mabrasionunitarea2;

        public Nullable<decimal> mAbrasionUnitArea2
        {
            get { return _mabrasionunitarea2; }
            set { _mabrasionunitarea2 = value; }
        }

        private Nullable<decimal> _mspec3;
        public Nullable<decimal> mSpec3
        {
            get { return _mspec3; }
            set { _mspec3 = value; }
        }

        private Nullable<decimal> _mafterabrasion3;
        public Nullable<decimal> mAfterAbrasion3
        {
            get { return _mafterabrasion3; }
            set { _mafterabrasion3 = value; }
        }

        private Nullable<decimal> _mabrasionunitarea3;

        public Nullable<decimal> mAbrasionUnitArea3
        {
            get { return _mabrasionunitarea3; }
            set { _mabrasionunitarea3 = value; }
        }

        private Nullable<decimal> _mavgabrasionunitarea;
        public Nullable<decimal> mAvgAbrasionUnitArea
        {
            get { return _mavgabrasionunitarea; }
            set { _mavgabrasionunitarea = value; }
        }

        /// <summary>
        /// Public static fields, so replacing either delegate changes the calculation for every
        /// instance.
        /// </summary>
        public static Func<decimal, decimal, decimal, decimal> GetAvg =
            (arg1, arg2, arg3) => (arg1 + arg2 + arg3) / 3;

        /// <summary>
        /// Example: mSpec 2500.0 and after-abrasion mass 2498.5 give 1.5 / 0.0125 = 120, stored as
        /// 120.000. The result is negative if the after-abrasion mass is the larger.
        /// </summary>
        public static Func<decimal, decimal, decimal> GetmAbrasionUnitArea =
            (arg1, arg2) => (arg1 - arg2) / 0.0125M;

        public Nullable<decimal> PmSpec1
        {
            get { return _mspec1; }
            set
            {
                _mspec1 = value;
                OnPropertyChanged("PmSpec1");
            }
        }

        public Nullable<decimal> PmAfterAbrasion1
        {
            get { return _mafterabrasion1; }
            set
            {
                _mafterabrasion1 = value;
                OnPropertyChanged("PmAfterAbrasion1");
            }
        }

        public Nullable<decimal> PmAbrasionUnitArea1
        {
            get { return _mabrasionunitarea1; }
            set
            {
                _mabrasionunitarea1 = value;
                OnPropertyChanged("PmAbrasionUnitArea1");
            }
        }

        public Nullable<decimal> PmSpec2
        {
            get { return _mspec2; }
            set
            {
                _mspec2 = value;
                OnPropertyChanged("PmSpec2");
            }
        }

        public Nullable<decimal> PmAfterAbrasion2
        {
            get { return _mafterabrasion2; }
            set
            {
                _mafterabrasion2 = value;
                OnPropertyChanged("PmAfterAbrasion2");
            }
        }

        public Nullable<decimal> PmAbrasionUnitArea2
        {
            get { return _mabrasionunitarea2; }
            set
            {
                _mabrasionunitarea2 = value;
                OnPropertyChanged("PmAbrasionUnitArea2");
            }
        }

        public Nullable<decimal> PmSpec3
        {
            get { return _mspec3; }
            set
            {
                _mspec3 = value;
                OnPropertyChanged("PmSpec3");
            }
        }

        public Nullable<decimal> PmAfterAbrasion3
        {
            get { return _mafterabrasion3; }
            set
            {
                _mafterabrasion3 = value;
                OnPropertyChanged("PmAfterAbrasion3");
            }
        }

        public Nullable<decimal> PmAbrasionUnitArea3
        {
            get { return _mabrasionunitarea3; }
            set
            {
                _mabrasionunitarea3 = value;
                OnPropertyChanged("PmAbrasionUnitArea3");
            }
        }

        public Nullable<decimal> PmAvgAbrasionUnitArea
        {
            get { return _mavgabrasionunitarea; }
            set
            {
                _mavgabrasionunitarea = value;
                OnPropertyChanged("PmAvgAbrasionUnitArea");
            }
        }
        #endregion
        /// <summary>
        /// Sent through SetMsg when fewer than two of the three values lie within 15% of their
        /// mean.
        /// </summary>
        private const string WAVGMSG = "试验结果中至少有两个值超过平均值的15%，请重新试验！";

        /// <summary>
        /// Entry数值改变后的自动计算
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            // Each specimen's unit value is recomputed only from its own pair and is cleared when
            // either mass is missing. The mean is not touched here but in the branch below, which
            // reacts to the unit-area names.
            if (propertyName == "PmSpec1" || propertyName == "PmAfterAbrasion1")
                PmAbrasionUnitArea1
                        = PmSpec1 != null && PmAfterAbrasion1 != null
                                ? DataConvert.RoundNumeric(GetmAbrasionUnitArea((decimal)PmSpec1, (decimal)PmAfterAbrasion1), 3)
                                : (Nullable<decimal>)null;
            if (propertyName == "PmSpec2" || propertyName == "PmAfterAbrasion2")
                PmAbrasionUnitArea2
                        = PmSpec2 != null && PmAfterAbrasion2 != null
                                ? DataConvert.RoundNumeric(GetmAbrasionUnitArea((decimal)PmSpec2, (decimal)PmAfterAbrasion2), 3)
                                : (Nullable<decimal>)null;
            if (propertyName == "PmSpec3" || propertyName == "PmAfterAbrasion3")
                PmAbrasionUnitArea3
                        = PmSpec3 != null && PmAfterAbrasion3 != null
                                ? DataConvert.RoundNumeric(GetmAbrasionUnitArea((decimal)PmSpec3, (decimal)PmAfterAbrasion3), 3)
                                : (Nullable<decimal>)null;
            if (propertyName == "PmAbrasionUnitArea1" || propertyName == "PmAbrasionUnitArea2" || propertyName == "PmAbrasionUnitArea3")
            {
                // The warning is cleared first on every unit-area change, so it stays shown only
                // while the latest check fails.
                if (SetMsg != null)
                {
                    SetMsg(string.Empty);
                }
                if (PmAbrasionUnitArea1 != null && PmAbrasionUnitArea2 != null && PmAbrasionUnitArea3 != null)
                {
                    var avg = GetAvg((decimal)PmAbrasionUnitArea1, (decimal)PmAbrasionUnitArea2, (decimal)PmAbrasionUnitArea3);
                    var dics = new List<decimal>();
                    // The test is inclusive and compares against the unfiltered average of all
                    // three. Example: 120, 100 and 80 give average 100 and limit 15, so only 100
                    // stays and the warning is raised. By contrast, 100, 110 and 140 give average
                    // 116.67 and limit 17.5, so 100 and 110 stay.
                    if (Math.Abs((decimal)PmAbrasionUnitArea1 - avg) <= 0.15M * avg)
                    {
                        dics.Add((decimal)PmAbrasionUnitArea1);
                    }
                    if (Math.Abs((decimal)PmAbrasionUnitArea2 - avg) <= 0.15M * avg)
                    {
                        dics.Add((decimal)PmAbrasionUnitArea2);
                    }
                    if (Math.Abs((decimal)PmAbrasionUnitArea3 - avg) <= 0.15M * avg)
                    {
                        dics.Add((decimal)PmAbrasionUnitArea3);
                    }
                    // At least two retained values are required. The retained list, not the
                    // original three, goes to TestCalculate.AutoAvg, and its result is rounded to
                    // three decimals.
                    if (dics.Count > 1)
                    {
                        decimal? davg = TestCalculate.AutoAvg(dics);
                        PmAvgAbrasionUnitArea = DataConvert.RoundNumeric((decimal)davg, 3);
                    }
                    else
                    {
                        if (SetMsg != null)
                        {
                            SetMsg(WAVGMSG);
                        }
                        PmAvgAbrasionUnitArea = null;
                    }
                }
               else
               {
                   // If any of the three unit values is missing, the mean is cleared and no
                   // warning is sent.
                   PmAvgAbrasionUnitArea = null;
               }
            }
        }

    }
}
