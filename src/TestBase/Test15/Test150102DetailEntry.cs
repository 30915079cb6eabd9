/*
 * Holds one penetration test row and derives its results through a chain inside
 * OnValueChangedCals. Hit count and PeneDeltaS give nHit635; nHit635 with L and the penetrometer
 * type gives nHit635Correct; the corrected count with soil type and isLiaoNing gives pBear. Each
 * derived value is assigned through its own setter, which calls OnValueChangedCals again with that
 * property's name, so one input change runs every later step in turn. Coefficients and bearing
 * values come from CorrectCache15 lookups. Three boolean flags choose between computed and entered
 * values, or between formulas.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test15
{
    [Serializable]
    public class Test150102DetailEntry : BaseEntry
    {
        #region 声明变量
        private string _basesoiltype;
        private string _penetrometer;
        private bool _iscalchit = false;
        private bool _isliaoning = false;
        private bool _ispbearfromnhit635 = false;
        private int? _testserial;
        private string _pntrcode;
        private int? _penedeltas;
        private int? _nhit;
        private int? _nhit635;
        private int? _l;
        private int? _nhit635correct;
        private int? _pbear;
        #endregion

        #region 所有属性
        public string BaseSoilType
        {
            get { return _basesoiltype; }
            set
            {
                _basesoiltype = value;
                OnValueChangedCals("BaseSoilType");
            }
        }
        public string Penetrometer
        {
            get { return _penetrometer; }
            set
            {
                _penetrometer = value;
                OnValueChangedCals("Penetrometer");
            }
        }
        public bool isCalcHit
        {
            get
            {
                return _iscalchit;
            }
            set
            {
                _iscalchit = value;
                OnValueChangedCals("isCalcHit");
            }
        }
        public bool isLiaoNing
        {
            get
            {
                return _isliaoning;
            }
            set
            {
                _isliaoning = value;
                OnValueChangedCals("isLiaoNing");
            }
        }
        public bool isPBearFromnHit635
        {
            get
            {
                return _ispbearfromnhit635;
            }
            set
            {
                _ispbearfromnhit635 = value;
                OnValueChangedCals("isPBearFromnHit635");
            }
        }
        /// <summary>
        /// Unlike the other setters, this one does not call OnValueChangedCals, so changing the
        /// serial triggers no recalculation.
        /// </summary>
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
        public string PntrCode
        {
            get
            {
                return _pntrcode;
            }
            set
            {
                _pntrcode = value;
                OnValueChangedCals("PntrCode");
            }
        }
        public int? PeneDeltaS
        {
            get
            {
                return _penedeltas;
            }
            set
            {
                _penedeltas = value;
                OnValueChangedCals("PeneDeltaS");
            }
        }
        public int? nHit
        {
            get
            {
                return _nhit;
            }
            set
            {
                _nhit = value;
                OnValueChangedCals("nHit");
            }
        }
        /// <summary>
        /// 5.3.2条第1款(修正前击数)
        /// </summary>
        public int? nHit635
        {
            get
            {
                return _nhit635;
            }
            set
            {
                _nhit635 = value;
                OnValueChangedCals("nHit635");
            }
        }
        public int? L
        {
            get
            {
                return _l;
            }
            set
            {
                _l = value;
                OnValueChangedCals("L");
            }
        }
        public int? nHit635Correct
        {
            get
            {
                return _nhit635correct;
            }
            set
            {
                _nhit635correct = value;
                OnValueChangedCals("nHit635Correct");
            }
        }
        public int? pBear
        {
            get
            {
                return _pbear;
            }
            set
            {
                _pbear = value;
                OnValueChangedCals("pBear");
            }
        }
        #endregion

        #region 自动计算功能
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);

            // When isCalcHit is false this block changes nothing, so an entered nHit635 is kept.
            // Turning the flag off does not clear a computed value either.
            if (propertyName == "isCalcHit" || propertyName == "PeneDeltaS" || propertyName == "nHit")
            {
                if (this.isCalcHit)
                {
                    if (this.PeneDeltaS != null &&
                        this.nHit != null &&
                        this.PeneDeltaS != 0)
                    {
                        // Example: nHit 7 and PeneDeltaS 15 give 700 / 15 = 46.67, which
                        // Convert.ToInt16 rounds to 47 (halves go to the even neighbour). Results
                        // outside the Int16 range throw OverflowException. A PeneDeltaS of zero is
                        // excluded above, so the division cannot throw.
                        nHit635 = Convert.ToInt16((100 * (decimal)nHit.Value) / (decimal)PeneDeltaS.Value);
                    }
                    else
                    {
                        nHit635 = null;
                    }
                }

            }

            // The coefficient is looked up before the type check, so it is computed even when the
            // type matches neither branch. Any other Penetrometer text, including null, clears
            // nHit635Correct.
            if (propertyName == "Penetrometer" || propertyName == "nHit635" || propertyName == "L")
            {
                decimal? coefCorrect = AutoCoefCorrect();
                if (this.Penetrometer == "重型")
                {
                    if (this.nHit635 != null && coefCorrect != null)
                    {
                        nHit635Correct = Convert.ToInt16(nHit635.Value * coefCorrect);
                    }
                    else
                    {
                        nHit635Correct = null;
                    }
                }
                else if (this.Penetrometer == "超重型")
                {
                    if (this.nHit635 != null && coefCorrect != null)
                    {
                        // Example: with coefficient 0.8 and nHit635 47, the 重型 branch gives 47 *
                        // 0.8 = 37.6, rounded to 38. This branch uses 3 * 0.8 - 0.5 = 1.9 and
                        // gives 89.3, rounded to 89.
                        nHit635Correct = Convert.ToInt16(nHit635.Value * (3 * coefCorrect.Value - 0.5m));
                    }
                    else
                    {
                        nHit635Correct = null;
                    }
                }
                else
                {
                    nHit635Correct = null;
                }
            }

            // nHit635 is not in this list, yet a change to it still reaches here. The block above
            // always reassigns nHit635Correct, and that setter re-enters this method.
            if (propertyName == "nHit635Correct" || propertyName == "BaseSoilType" || propertyName == "isLiaoNing"
                || propertyName == "isPBearFromnHit635")
            {
                if (!this.isPBearFromnHit635)
                {
                    pBear = AutoPBear();
                }
                else
                {
                    // This branch reads the uncorrected nHit635, not nHit635Correct, and ignores
                    // soil type and isLiaoNing.
                    if (this.nHit635 != null)
                    {
                        const double MParam = 35.96;
                        const double NParam = 23.8;
                        // Example: nHit635 47 gives 35.96 * 47 + 23.8 = 1713.92 before
                        // RoundNumeric with 0 digits and the Int32 conversion.
                        pBear = Convert.ToInt32(DataConvert.RoundNumeric(MParam * this.nHit635.Value + NParam, 0));
                    }
                    else
                    {
                        pBear = null;
                    }
                }
            }
        }

        /// <summary>
        /// Returns null unless both L and nHit635 are set. Otherwise each call creates a new
        /// CorrectCache15 and asks it for the coefficient for that L and count. A null result makes
        /// the caller clear nHit635Correct.
        /// </summary>
        private decimal? AutoCoefCorrect()
        {
            if (this.nHit635 != null && this.L != null)
            {
                CorrectCache15 cache = new CorrectCache15();
                return cache.GetCoefCorrect(this.L.Value, this.nHit635.Value);
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Needs both the corrected count and a soil type. An empty soil string still passes the
        /// null check and is passed to the lookup.
        /// </summary>
        private int? AutoPBear()
        {
            if (this.nHit635Correct != null && this.BaseSoilType != null)
            {
                CorrectCache15 cache = new CorrectCache15();
                return cache.GetpBear(this.nHit635Correct.Value, this.BaseSoilType, this.isLiaoNing);
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region 其它
        /// <summary>
        /// Only measured and derived values decide emptiness. BaseSoilType, Penetrometer and the
        /// three flags are ignored along with TestSerial, so a row with only those set still counts
        /// as empty.
        /// </summary>
        public bool CheckIsNull()
        {
            //TestSerial代表动探检测点，所以必须先填，不当作判断依据.

            if (String.IsNullOrEmpty(PntrCode) &&
                       PeneDeltaS == null &&
                      nHit == null &&
                      nHit635 == null &&
                      L == null &&
                      nHit635Correct == null &&
                      pBear == null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
    }

}
