/*
 * Holds one row of measured values and derives two results from them: a coefficient PCoefCalc,
 * whose formula depends on the clamp type, and PJoinStrth, which is PMaxLoad times that
 * coefficient. Each P-prefixed property shares its backing field with the plain property of the
 * same name. The plain setters only store the value. The P setters also raise OnPropertyChanged,
 * while PClamType's setter calls OnValueChangedCals, which runs SetC and then the strength step.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test13
{
    [Serializable]
    public class Test130102DetailEntry : BaseEntry
    {
        /// <summary>
        /// PClamType is compared only against STYLE1, so STYLE2, null or any other text takes the
        /// second coefficient formula in SetC.
        /// </summary>
        public const string STYLE1 = "土工织物或类似小孔结构材料";
        public const string STYLE2 = "土工网、土工格栅或类似材料";
        private int? _testserial;
        private decimal? _smpltensunits1m;
        private decimal? _testtensunits;
        private decimal? _width;
        private decimal? _maxload;
        private decimal? _coefcalc;
        private decimal? _joinstrth;
        private string _clamtype;
        public int? TestSerial { get { return _testserial; } set { _testserial = value; } }
        public decimal? SmplTensUnits1m { get { return _smpltensunits1m; } set { _smpltensunits1m = value; } }
        public decimal? TestTensUnits { get { return _testtensunits; } set { _testtensunits = value; } }
        public decimal? Width { get { return _width; } set { _width = value; } }
        public decimal? MaxLoad { get { return _maxload; } set { _maxload = value; } }
        public decimal? CoefCalc { get { return _coefcalc; } set { _coefcalc = value; } }
        public decimal? JoinStrth { get { return _joinstrth; } set { _joinstrth = value; } }

        public int? PTestSerial { get { return _testserial; } set { _testserial = value; this.OnPropertyChanged("PTestSerial"); } }
        public decimal? PSmplTensUnits1m { get { return _smpltensunits1m; } set { _smpltensunits1m = value; this.OnPropertyChanged("PSmplTensUnits1m"); } }
        public decimal? PTestTensUnits { get { return _testtensunits; } set { _testtensunits = value; this.OnPropertyChanged("PTestTensUnits"); } }
        public decimal? PWidth { get { return _width; } set { _width = value; this.OnPropertyChanged("PWidth"); } }
        public decimal? PMaxLoad { get { return _maxload; } set { _maxload = value; this.OnPropertyChanged("PMaxLoad"); } }
        public decimal? PCoefCalc { get { return _coefcalc; } set { _coefcalc = value; this.OnPropertyChanged("PCoefCalc"); } }
        public decimal? PJoinStrth { get { return _joinstrth; } set { _joinstrth = value; this.OnPropertyChanged("PJoinStrth"); } }
        public string ClamType { get { return _clamtype; } set { _clamtype = value; } }
        public string PClamType { get { return _clamtype; } set { _clamtype = value; OnValueChangedCals("PClamType"); } }

        /// <summary>
        /// Public instance fields hold the formulas, so a row can have them replaced. GetC1 is the
        /// reciprocal, e.g. width 50 gives 1/50 = 0.02. A zero argument would throw
        /// DivideByZeroException, which is why SetC tests for zero first.
        /// </summary>
        public Func<decimal, decimal> GetC1 = arg1 =>
        {
            return 1 / arg1;
        };

        /// <summary>
        /// Quotient of the two arguments, e.g. GetC2(1000, 50) = 20.
        /// </summary>
        public Func<decimal, decimal, decimal> GetC2 = (arg1, arg2) =>
        {
            return arg1 / arg2;
        };

        /// <summary>
        /// Plain product, e.g. GetTensStrth(12.5, 20) = 250.
        /// </summary>
        public Func<decimal, decimal, decimal> GetTensStrth = (arg1, arg2) =>
        {
            return arg1 * arg2;
        };
        public Test130102DetailEntry()
        {
        }

        /// <summary>
        /// Recomputes PCoefCalc through its P setter, so the change is announced. When an input is
        /// missing or the divisor is zero, the coefficient becomes null instead of throwing.
        /// </summary>
        public void SetC()
        {
            if (PClamType == STYLE1)
            {//计算方式1
                if (this.PWidth != null && this.PWidth != 0)
                {
                    this.PCoefCalc = DataConvert.RoundNumeric(this.GetC1(this.PWidth.Value), 2);
                }
                else
                {
                    this.PCoefCalc = null;
                }
            }
            else
            {//计算方式2
                // PSmplTensUnits1m may be zero, which gives 0, but PTestTensUnits is the divisor
                // and must be non-null and non-zero.
                if (this.PSmplTensUnits1m != null && this.PTestTensUnits != null && this.PTestTensUnits != 0)
                {
                    this.PCoefCalc = DataConvert.RoundNumeric(this.GetC2(this.PSmplTensUnits1m.Value, this.PTestTensUnits.Value), 2);
                }
                else
                {
                    this.PCoefCalc = null;
                }
            }
        }

        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // SetC runs before the strength block, so for PMaxLoad the product below uses the
                // freshly computed coefficient.
                if (propertyName == "PClamType" || propertyName == "PMaxLoad" || propertyName == "PWidth" || propertyName == "PSmplTensUnits1m" || propertyName == "PTestTensUnits")
                {
                    this.SetC();
                }

                // Only PMaxLoad and PCoefCalc reach this block. A PClamType change refreshes
                // PCoefCalc above but does not recompute PJoinStrth within this same call.
                if (propertyName == "PMaxLoad" || propertyName == "PCoefCalc")
                {
                    if (this.PMaxLoad != null && this.PCoefCalc != null)
                    {
                        this.PJoinStrth = DataConvert.RoundNumricEffective(this.GetTensStrth(this.PMaxLoad.Value, this.PCoefCalc.Value), 3);
                    }
                    else
                    {
                        this.PJoinStrth = null;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace, then rethrows so the caller still sees the
                // failure.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
    }
}
