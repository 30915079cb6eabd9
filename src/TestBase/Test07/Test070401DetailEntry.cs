/*
 * Works out two duplicate trials of a molarity measurement and their average. For each trial, two
 * volume readings give a volume difference, and that difference with a mass gives a molarity. Each
 * value has a plain property and a P-prefixed property that share one private field, and only the
 * P setters raise a notification. OnValueChangedCals recomputes the derived values that depend on
 * the named property and writes them through P setters, so each result is announced in turn. When
 * the average itself is processed, the MolarityAvg callback runs, and RefreshData runs at the end
 * of every call.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test07
{
    [Serializable]
    public class Test070401DetailEntry : BaseEntry
    {
        /// <summary>
        /// Marked NonSerialized so a subscribed delegate is not serialized with the entry; it is
        /// invoked only when PAvgMolarity is the property being processed.
        /// </summary>
        [NonSerialized]
        public Action MolarityAvg;
        /// <summary>
        /// Takes the absolute difference, so the order of the two readings does not matter: 25.3
        /// and 5.1 give 20.2 either way.
        /// </summary>
        public Func<decimal, decimal, decimal> GetV = (arg1, arg2) => Math.Abs(arg1 - arg2);
        /// <summary>
        /// Divides the mass by the volume times 0.053; for example, 0.2120 and 20.0 give 0.2120 /
        /// 1.06 = 0.2. A zero second argument would throw DivideByZeroException, so the caller
        /// screens out zero volumes first.
        /// </summary>
        public Func<decimal, decimal, decimal> GetMol = (arg1, arg2) => arg1 / (arg2 * 53.0M * 0.001M);
        public int? TestSerial
        {
            get
            {
                return _testserial;
            }
            set
            {

                _testserial = value;
            }
        }
        /// <summary>
        /// The plain accessors use the same backing fields as their P counterparts, so writing here
        /// changes the value seen through PmNa2CO3Fst but raises no notification and starts no
        /// recalculation.
        /// </summary>
        public decimal? mNa2CO3Fst
        {
            get
            {
                return _mna2co3fst;
            }
            set
            {

                _mna2co3fst = value;
            }
        }
        public decimal? V1Fst
        {
            get
            {
                return _v1fst;
            }
            set
            {
                _v1fst = value;
            }
        }

        public decimal? V2Fst
        {
            get
            {
                return _v2fst;
            }
            set
            {
                _v2fst = value;
            }
        }

        public decimal? VFst
        {
            get
            {
                return _vfst;
            }
            set
            {
                _vfst = value;
            }
        }

        public decimal? MolarityFst
        {
            get
            {
                return _molarityfst;
            }
            set
            {
                _molarityfst = value;
            }
        }
        public decimal? mNa2CO3Snd
        {
            get
            {
                return _mna2co3snd;
            }
            set
            {

                _mna2co3snd = value;
            }
        }
        public decimal? V1Snd
        {
            get
            {
                return _v1snd;
            }
            set
            {
                _v1snd = value;
            }
        }

        public decimal? V2Snd
        {
            get
            {
                return _v2snd;
            }
            set
            {
                _v2snd = value;
            }
        }

        public decimal? VSnd
        {
            get
            {
                return _vsnd;
            }
            set
            {
                _vsnd = value;
            }
        }

        public decimal? MolaritySnd
        {
            get
            {
                return _molaritysnd;
            }
            set
            {
                _molaritysnd = value;
            }
        }

        public decimal? AvgMolarity
        {
            get
            {
                return _avgmolarity;
            }
            set
            {
                _avgmolarity = value;
            }
        }


        /// <summary>
        /// Every P setter raises OnPropertyChanged with its own name, and OnValueChangedCals
        /// compares against exactly these names.
        /// </summary>
        public decimal? PmNa2CO3Fst
        {
            get
            {
                return _mna2co3fst;
            }
            set
            {

                _mna2co3fst = value;
                OnPropertyChanged("PmNa2CO3Fst");
            }
        }
        public decimal? PV1Fst
        {
            get
            {
                return _v1fst;
            }
            set
            {
                _v1fst = value;
                OnPropertyChanged("PV1Fst");
            }
        }

        public decimal? PV2Fst
        {
            get
            {
                return _v2fst;
            }
            set
            {
                _v2fst = value;
                OnPropertyChanged("PV2Fst");
            }
        }

        public decimal? PVFst
        {
            get
            {
                return _vfst;
            }
            set
            {
                _vfst = value;
                OnPropertyChanged("PVFst");
            }
        }

        public decimal? PMolarityFst
        {
            get
            {
                return _molarityfst;
            }
            set
            {
                _molarityfst = value;
                OnPropertyChanged("PMolarityFst");
            }
        }
        public decimal? PmNa2CO3Snd
        {
            get
            {
                return _mna2co3snd;
            }
            set
            {

                _mna2co3snd = value;
                OnPropertyChanged("PmNa2CO3Snd");
            }
        }
        public decimal? PV1Snd
        {
            get
            {
                return _v1snd;
            }
            set
            {
                _v1snd = value;
                OnPropertyChanged("PV1Snd");
            }
        }

        public decimal? PV2Snd
        {
            get
            {
                return _v2snd;
            }
            set
            {
                _v2snd = value;
                OnPropertyChanged("PV2Snd");
            }
        }

        public decimal? PVSnd
        {
            get
            {
                return _vsnd;
            }
            set
            {
                _vsnd = value;
                OnPropertyChanged("PVSnd");
            }
        }

        public decimal? PMolaritySnd
        {
            get
            {
                return _molaritysnd;
            }
            set
            {
                _molaritysnd = value;
                OnPropertyChanged("PMolaritySnd");
            }
        }

        public decimal? PAvgMolarity
        {
            get
            {
                return _avgmolarity;
            }
            set
            {
                _avgmolarity = value;
                OnPropertyChanged("PAvgMolarity");
            }
        }

        /// <summary>
        /// Each backing field is read and written by two properties, a plain one and a P-prefixed
        /// one.
        /// </summary>
        private int? _testserial;
        private decimal? _mna2co3fst;
        private decimal? _v1fst;
        private decimal? _v2fst;
        private decimal? _vfst;
        private decimal? _molarityfst;
        private decimal? _mna2co3snd;
        private decimal? _v1snd;
        private decimal? _v2snd;
        private decimal? _vsnd;
        private decimal? _molaritysnd;
        private decimal? _avgmolarity;
        /// <summary>
        /// Each branch tests only the notified name, so one call updates just the values that
        /// depend directly on it. Values further along the chain change only if the notifications
        /// from the P setters lead back into this method.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                //体积之差体积
                if (propertyName == nameof(PV1Fst) || propertyName == nameof(PV2Fst))
                {
                    // Both readings are required; if either one is cleared, the difference is
                    // cleared too rather than left stale, and that in turn clears the molarity.
                    if (PV1Fst != null && PV2Fst != null)
                        PVFst = DataConvert.RoundNumeric(GetV(PV1Fst.Value, PV2Fst.Value), 1);
                    else
                        PVFst = null;
                }
                //体积之差体积
                if (propertyName == nameof(PV1Snd) || propertyName == nameof(PV2Snd))
                {
                    if (PV1Snd != null && PV2Snd != null)
                        PVSnd = DataConvert.RoundNumeric(GetV(PV1Snd.Value, PV2Snd.Value), 1);
                    else
                        PVSnd = null;
                }
                //Na2CO3摩尔浓度
                if (propertyName == nameof(PmNa2CO3Fst) || propertyName == nameof(PVFst))
                {
                    // The != 0 test keeps GetMol from dividing by zero; a zero volume yields a
                    // null molarity instead of an exception.
                    if (PmNa2CO3Fst != null && PVFst != null && PVFst != 0)
                        PMolarityFst = DataConvert.RoundNumeric(GetMol(PmNa2CO3Fst.Value, PVFst.Value),4);
                    else
                        PMolarityFst = null;
                }
                //Na2CO3摩尔浓度
                if (propertyName == nameof(PmNa2CO3Snd) || propertyName == nameof(PVSnd))
                {
                    if (PmNa2CO3Snd != null && PVSnd != null && PVSnd != 0)
                        PMolaritySnd = DataConvert.RoundNumeric(GetMol(PmNa2CO3Snd.Value, PVSnd.Value),4);
                    else
                        PMolaritySnd = null;
                }
                // Both trial molarities go into the list even when one is null; how nulls are
                // treated is left to GetAve, and a null result clears the average.
                if (propertyName == nameof(PMolarityFst) || propertyName == nameof(PMolaritySnd))
                {
                    var list = new List<Nullable<decimal>>();
                    list.Add(PMolarityFst);
                    list.Add(PMolaritySnd);
                    var a = TestCalculate.GetAve(list);
                    if (a != null)
                    {
                        // Rounded to four places, the same precision as each trial molarity.
                        PAvgMolarity = DataConvert.RoundNumeric(a.Value,4);
                    }
                    else
                    {
                        PAvgMolarity = null;
                    }

                }

                // The callback fires only when the average is the notified name, not on every
                // input change.
                if (propertyName == nameof(PAvgMolarity))
                    if (MolarityAvg != null)
                        MolarityAvg();
                // RefreshData runs at the end of every call, including calls for names that no
                // branch handles.
                if (RefreshData != null)
                    RefreshData();
            }
            catch (Exception ex)
            {
                // The error is logged with its stack trace and then rethrown, so the caller still
                // sees the failure.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
    }
}
