/*
 * Computes a density for each of two measurements as (filled mass minus tube mass) × 1000 /
 * volume, rounded to a multiple of 10, and then their average. Each stored value has two
 * properties over one shared field: a plain one that notifies under its own name and a P-prefixed
 * one that notifies under the P name. OnValueChangedCals reacts only to the P names. A change to
 * either input set recomputes that density and then the average, and the results are written
 * through the P setters so they are notified too. Setting a plain property changes the same field
 * but starts no recalculation here.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test05
{
    [Serializable]
    public class Test050901DetailEntry1 : BaseEntry
    {
        private decimal? _mtube1;

        public decimal? mTube1
        {
            get { return _mtube1; }
            set
            {
                _mtube1 = value;
                OnPropertyChanged("mTube1");
            }
        }

        private decimal? _mconcreteltube1;
        /// <summary>
        /// 坍落度筒+ 捣实后的混凝土试样总质量1
        /// </summary>
        public decimal? mConcretelTube1
        {
            get { return _mconcreteltube1; }
            set
            {
                _mconcreteltube1 = value;
                OnPropertyChanged("mConcretelTube1");
            }
        }

        private decimal? _vtube1;
        /// <summary>
        /// 坍落度筒容积1
        /// </summary>
        public decimal? Vtube1
        {
            get { return _vtube1; }
            set
            {
                _vtube1 = value;
                OnPropertyChanged("Vtube1");
            }
        }

        private decimal? _daprt1;
        /// <summary>
        /// 混凝土拌合物表观密度1
        /// </summary>
        public decimal? dAprt1
        {
            get { return _daprt1; }
            set
            {
                _daprt1 = value;
                OnPropertyChanged("dAprt1");
            }
        }

        private decimal? _mtube2;

        public decimal? mTube2
        {
            get { return _mtube2; }
            set
            {
                _mtube2 = value;
                OnPropertyChanged("mTube2");
            }
        }

        private decimal? _mconcreteltube2;
        /// <summary>
        /// 坍落度筒+ 捣实后的混凝土试样总质量2
        /// </summary>
        public decimal? mConcretelTube2
        {
            get { return _mconcreteltube2; }
            set
            {
                _mconcreteltube2 = value;
                OnPropertyChanged("mConcretelTube2");
            }
        }

        private decimal? _vtube2;
        /// <summary>
        /// 坍落度筒容积2
        /// </summary>
        public decimal? Vtube2
        {
            get { return _vtube2; }
            set
            {
                _vtube2 = value;
                OnPropertyChanged("Vtube2");
            }
        }

        private decimal? _daprt2;
        /// <summary>
        /// 混凝土拌合物表观密度2
        /// </summary>
        public decimal? dAprt2
        {
            get { return _daprt2; }
            set
            {
                _daprt2 = value;
                OnPropertyChanged("dAprt2");
            }
        }

        private decimal? _daprtavg;
        /// <summary>
        /// 混凝土拌合物表观密度平均值
        /// </summary>
        public decimal? dAprtAvg
        {
            // Unlike PdAprtAvg, this does not raise a notification, so setting it does not by
            // itself reach bound views.
            get { return _daprtavg; }
            set
            {
                _daprtavg = value;
            }
        }

        /// <summary>
        /// Shares _mtube1 with mTube1, so both read the same value; only this P name is matched in
        /// OnValueChangedCals, which makes the P properties the ones that drive the calculation.
        /// </summary>
        public decimal? PmTube1
        {
            get { return _mtube1; }
            set
            {
                _mtube1 = value;
                OnPropertyChanged("PmTube1");
            }
        }

        public decimal? PmConcretelTube1
        {
            get { return _mconcreteltube1; }
            set
            {
                _mconcreteltube1 = value;
                OnPropertyChanged("PmConcretelTube1");
            }
        }

        public decimal? PVtube1
        {
            get { return _vtube1; }
            set
            {
                _vtube1 = value;
                OnPropertyChanged("PVtube1");
            }
        }

        public decimal? PdAprt1
        {
            get { return _daprt1; }
            set
            {
                _daprt1 = value;
                OnPropertyChanged("PdAprt1");
            }
        }


        public decimal? PmTube2
        {
            get { return _mtube2; }
            set
            {
                _mtube2 = value;
                OnPropertyChanged("PmTube2");
            }
        }

        public decimal? PmConcretelTube2
        {
            get { return _mconcreteltube2; }
            set
            {
                _mconcreteltube2 = value;
                OnPropertyChanged("PmConcretelTube2");
            }
        }

        public decimal? PVtube2
        {
            get { return _vtube2; }
            set
            {
                _vtube2 = value;
                OnPropertyChanged("PVtube2");
            }
        }

        public decimal? PdAprt2
        {
            get { return _daprt2; }
            set
            {
                _daprt2 = value;
                OnPropertyChanged("PdAprt2");
            }
        }

        public decimal? PdAprtAvg
        {
            get { return _daprtavg; }
            set
            {
                _daprtavg = value;
                OnPropertyChanged("PdAprtAvg");
            }
        }

        /// <summary>
        /// The caller rules out a zero volume before calling. Example: tube 2.000, filled 13.987,
        /// volume 5.000 gives 11.987 × 1000 / 5 = 2397.4.
        /// </summary>
        Func<decimal, decimal, decimal, decimal> GetdAprt = (mTube, mConcretelTube, vTube) =>
        {
            return (mConcretelTube - mTube) * 1000 / vTube;
        };

        /// <summary>
        /// Plain mean before rounding; AutodAprtAvg calls it only when both densities are present.
        /// </summary>
        Func<decimal, decimal, decimal> GetAvg = (v1, v2) =>
          {
              return (v1 + v2) / 2;
          };

        /// <summary>
        /// Each input change computes its own density first and the average second, because the
        /// average reads PdAprt1 and PdAprt2 and would otherwise use the older value.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                base.OnValueChangedCals(propertyName);
                // PdAprt1, PdAprt2 and PdAprtAvg are not among the names checked, so the
                // assignments made below start no further recalculation from this method.
                if (propertyName == "PmTube1" || propertyName == "PmConcretelTube1" || propertyName == "PVtube1")
                {
                    AutodAprt1();
                    AutodAprtAvg();
                }
                if (propertyName == "PmTube2" || propertyName == "PmConcretelTube2" || propertyName == "PVtube2")
                {
                    AutodAprt2();
                    AutodAprtAvg();
                }
            }
            catch (Exception e)
            {
                // Logs the message and stack trace, then rethrows so the failure still reaches
                // whoever set the property.
                LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;
            }

        }

        private void AutodAprt1()
        {
            // A missing input or a zero volume clears the density instead of dividing, so the
            // average computed next falls back to the other measurement alone.
            if (PmTube1 == null || PmConcretelTube1 == null || PVtube1 == null || PVtube1 == 0)
            {
                PdAprt1 = null;
            }
            else
            {
                // Dividing by 10, rounding to 0 places and multiplying by 10 gives a multiple of
                // 10: 2397.4 becomes 239.74, then 240, then 2400.
                PdAprt1 = DataConvert.RoundNumeric(GetdAprt(PmTube1.Value, PmConcretelTube1.Value, PVtube1.Value)
                    / 10, 0) * 10;
            }
        }

        private void AutodAprt2()
        {
            // Same rules as the first measurement, applied to the second set of fields.
            if (PmTube2 == null || PmConcretelTube2 == null || PVtube2 == null || PVtube2 == 0)
            {
                PdAprt2 = null;
            }
            else
            {
                PdAprt2 = DataConvert.RoundNumeric(GetdAprt(PmTube2.Value, PmConcretelTube2.Value, PVtube2.Value)
                    / 10, 0) * 10;
            }
        }

        private void AutodAprtAvg()
        {
            // If one result is missing, the average is the other result unchanged; if both are
            // missing, it is null.
            if (PdAprt1 == null)
            {
                PdAprtAvg = PdAprt2;
            }
            else
            {
                if (PdAprt2 == null)
                {
                    PdAprtAvg = PdAprt1;
                }
                else
                {
                    // Rounded to a multiple of 10 like the single results: 2400 and 2420 average
                    // 2410, which stays 2410.
                    PdAprtAvg = DataConvert.RoundNumeric(GetAvg(PdAprt1.Value, PdAprt2.Value)
                        / 10, 0) * 10;
                }
            }
        }

    }
}
