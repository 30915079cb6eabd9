/*
 * Computes wet and dry densities for two ring-sample trials and their average dry density. Setting
 * a ring volume, ring mass, ring-plus-soil mass or water content calls OnValueChanged with 0 or 1,
 * which recalculates that trial's densities straight into their fields. Each call then checks both
 * trials with JudgeOut, passes the result to OverProof, and sets or clears the average. The
 * computed values dWet, dDry and dAvgDry have plain setters and raise no notification of their
 * own.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test01
{
    [Serializable]
    public class Test011401DetailEntry:BaseEntry
    {
        /// <summary>
        /// 当前偏差是否超出误差限制
        /// </summary>
        /// <param name="over"></param>
        public delegate void SetOverProofInfo(bool over);

        /// <summary>
        /// A public, non-serialized callback, so it is null after deserialization and each call
        /// site checks it first. It receives JudgeOut's result, which is true when the two dry
        /// densities are within 0.03 or either one is missing.
        /// </summary>
        [NonSerialized]
        public SetOverProofInfo OverProof;

        #region Model

        private int? _testserial;
        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }
  
        private string _ringcode1;
        public string RingCode1
        {
            get { return _ringcode1; }
            set { _ringcode1 = value; }
        }


        /// <summary>
        /// These four setters feed trial 1; their values are stored before recalculation so
        /// OnValueChanged sees the new input.
        /// </summary>
        private decimal? _ringvol1;
        public decimal? RingVol1
        {
            get { return _ringvol1; }
            set 
            { 
                _ringvol1 = value;
                OnValueChanged(0);
            }
        }

        private decimal? _mring1;
        public decimal? mRing1
        {
            get { return _mring1; }
            set
            {
                _mring1 = value;
                OnValueChanged(0);
            }
        }

        private decimal? _msoilring1;
        public decimal? mSoilRing1
        {
            get { return _msoilring1; }
            set
            {
                _msoilring1 = value;
                OnValueChanged(0);
            }

        }
        private decimal? _wavg1;
        public decimal? wAvg1
        {
            get { return _wavg1; }
            set
            {
                _wavg1 = value;
                OnValueChanged(0);
            }
        }

        /// <summary>
        /// Written by OnValueChanged through the field, not this setter; a value set here is
        /// overwritten the next time any trial 1 input changes.
        /// </summary>
        private decimal? _dwet1;
        public decimal? dWet1
        {
            get { return _dwet1; }
            set { _dwet1 = value; }
        }

        private decimal? _ddry1;
        public decimal? dDry1
        {
            get { return _ddry1; }
            set { _ddry1 = value; }
        }


        private string _ringcode2;
        public string RingCode2
        {
            get { return _ringcode2; }
            set { _ringcode2 = value; }
        }


        private decimal? _ringvol2;
        public decimal? RingVol2
        {
            get { return _ringvol2; }
            set
            {
                _ringvol2 = value;
                OnValueChanged(1);
            }

        }

        private decimal? _mring2;
        public decimal? mRing2
        {
            get { return _mring2; }
            set
            {
                _mring2 = value;
                OnValueChanged(1);
            }
        }

        private decimal? _msoilring2;
        public decimal? mSoilRing2
        {
            get { return _msoilring2; }
            set
            {
                _msoilring2 = value;
                OnValueChanged(1);
            }
        }

        private decimal? _wavg2;
        public decimal? wAvg2
        {
            get { return _wavg2; }
            set
            {
                _wavg2 = value;
                OnValueChanged(1);
            }

        }
        private decimal? _dwet2;
        public decimal? dWet2
        {
            get { return _dwet2; }
            set { _dwet2 = value; }
        }

        private decimal? _ddry2;
        public decimal? dDry2
        {
            get { return _ddry2; }
            set { _ddry2 = value; }
        }

        private decimal? _davgdry;
        public decimal? dAvgDry
        {
            get { return _davgdry; }
            set { _davgdry = value; }
        }

        /// <summary>
        /// Recomputes only the trial named by the argument, but the tolerance check and average
        /// always use both trials' current dry densities.
        /// </summary>
        private void OnValueChanged(int ser)
        {
          
            switch (ser)
            {
                case 0:
                    //湿密度=(环刀加试样质量-环刀质量)/环刀容积
                    if (_mring1 != null && _msoilring1 != null && _ringvol1 != null && _ringvol1!=0 )
                    {
                        // For example ring-plus-soil 160, ring 40 and volume 60 give 120 / 60 =
                        // 2.00; a missing input or zero volume clears the wet density.
                        _dwet1 = DataConvert.RoundNumeric((_msoilring1.Value - _mring1.Value) / (_ringvol1.Value), 2);
                    }
                    else
                    {
                        _dwet1 = null;
                    }

                    //干密度=（湿密度）/(1+0.01含水率)
                    if (_dwet1 != null && _wavg1 != null && (1 + 0.01M * _wavg1.Value)!= 0)
                    {
                        // Continuing the example, a water content of 25 gives 2.00 / 1.25 = 1.60;
                        // a water content of -100 would make the divisor zero and clears the value
                        // instead.
                        _ddry1 = DataConvert.RoundNumeric(_dwet1.Value / (1 + 0.01M * _wavg1.Value), 2);
                    }
                    else
                    {
                        _ddry1 = null;
                    }

                    break;
                case 1:
                    
                    // Trial 2 follows the same rules as trial 1, using its own four inputs.
                    if (_mring2 != null && _msoilring2 != null && _ringvol2 != null && _ringvol2!=0)
                    {
                        _dwet2 = DataConvert.RoundNumeric((_msoilring2.Value - _mring2.Value) / (_ringvol2.Value), 2);
                    }
                    else
                    {
                        _dwet2 = null;
                    }

                    //干密度=（湿密度）/(1+0.01含水率)
                    if (_dwet2 != null && _wavg2!=null && (1 + 0.01M * _wavg2.Value)!= 0)
                    {
                        _ddry2 = DataConvert.RoundNumeric(_dwet2.Value / (1 + 0.01M * _wavg2.Value), 2);
                    }
                    else
                    {
                        _ddry2 = null;
                    }
                    
                    break;
                default:
                    break;
            }


            // JudgeOut returns true when the pair is within tolerance or incomplete, so the
            // average step below can still run with only one trial.
            bool sj = JudgeOut(_ddry1, _ddry2);
            if (OverProof != null)
            {
                // Called after every input change, even when the result matches the previous call.
                OverProof(sj);
            }
            if (sj == true)
            {
                //干密度平均值
                var dAvgDry = TestCalculate.GetAve(new List<decimal?> { _ddry1, _ddry2 });
                // The averaging helper may return no value, for example when neither dry density
                // is available, and the average is then cleared.
                if (!dAvgDry.HasValue)
                {
                    _davgdry =  null;
                }
                else
                {
                    _davgdry = DataConvert.RoundNumeric(dAvgDry.Value,2);
                }
            }
            else
            {
                // Dry densities such as 1.60 and 1.64 differ by 0.04, so no average is kept.
                _davgdry = null;
            }
        }

        /// <summary>
        /// 判断干密度平均值是否超出误差
        /// </summary>
        /// <param name="w1"></param>
        /// <param name="w2"></param>
        /// <returns></returns>
        private bool JudgeOut(decimal? w1,decimal? w2)
        {
            // With either value missing there is nothing to compare, and the method falls through
            // to true.
            if (w1 != null && w2 != null)
            {
                // The limit is strict, so a difference of exactly 0.03 is still accepted.
                if (Math.Abs(w1.Value-w2.Value) > 0.03M)
                {
                    return false;
                }
            }
            return true;


        }


        #endregion
    }
}
