/*
 * Holds one penetration resistance reading row and derives pBear from a, b and nHit. The setters
 * of a, b, PntrCode, nHit, Depth and pBear pass their own name to OnValueChangedCals, while
 * TestSerial's setter does not. CheckIsNull decides whether the row counts as empty.
 */
using System;

namespace Entry.TestBase.Test15
{
    /// <summary>
    /// 贯入阻力--细粒土土工试验检测详细
    /// </summary>
    [Serializable]
    public class Test150103DetailEntry : BaseEntry
    {
        private decimal? _a;
        /// <summary>
        /// 关系系数A
        /// </summary>
        public decimal? a
        {
            set { this._a = value; OnValueChangedCals("a"); }
            get { return this._a; }
        }

        private decimal? _b;
        /// <summary>
        /// 关系系数B
        /// </summary>
        public decimal? b
        {
            set { this._b = value; OnValueChangedCals("b"); }
            get { return this._b; }
        }

        private int? _testserial;
        /// <summary>
        /// 试验编号
        /// </summary>
        public int? TestSerial
        {
            set { this._testserial = value; }
            get { return this._testserial; }
        }

        private string _pntrcode;
        /// <summary>
        /// 贯入仪编号
        /// </summary>
        public string PntrCode
        {
            set { this._pntrcode = value; OnValueChangedCals("PntrCode"); }
            get { return this._pntrcode; }
        }

        private int? _nhit;
        /// <summary>
        /// 锤击数
        /// </summary>
        public int? nHit
        {
            set { this._nhit = value; OnValueChangedCals("nHit"); }
            get { return this._nhit; }
        }

        private decimal? _depth;
        /// <summary>
        /// 读数深度
        /// </summary>
        public decimal? Depth
        {
            set { this._depth = value; OnValueChangedCals("Depth"); }
            get { return this._depth; }
        }

        private int? _pbear;
        /// <summary>
        /// 承载比
        /// </summary>
        public int? pBear
        {
            set { this._pbear = value; OnValueChangedCals("pBear"); }
            get { return this._pbear; }
        }

        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);

            // Only a, b and nHit trigger the calculation; the pBear assignments below call back
            // with pBear, which matches none of these names, so there is no recursion.
            if (propertyName == "a" || propertyName == "b" || propertyName == "nHit")
            {
                // With a null or zero, pBear is b converted to an int, or null when b is null.
                if (this.a == null || this.a == 0)
                {
                    if (this.b != null)
                    {
                        pBear = Convert.ToInt32(this.b.Value);
                    }
                    else
                    {
                        pBear = null;
                    }
                }
                else
                {
                    // With a and a non-zero nHit, pBear = a·nHit − b, dropping b when it is null.
                    // Convert.ToInt32 rounds to the nearest integer with ties to even, so a = 2.5,
                    // nHit = 3, b = 1 gives 6.5 and then 6; a result beyond int range throws
                    // OverflowException.
                    if (this.nHit != null && this.nHit != 0)
                    {
                        if (this.b != null)
                        {
                            pBear =Convert.ToInt32( this.a * this.nHit - this.b.Value);
                        }
                        else
                        {
                            pBear =Convert.ToInt32( this.a * this.nHit);
                        }
                    }
                    else
                    {
                        // nHit of zero gives −b, or null without b; a null nHit gives null.
                        if (this.nHit == 0)
                        {
                            if (this.b != null)
                            {
                                pBear =Convert.ToInt32( -this.b.Value);
                            }
                            else
                            {
                                pBear = null;
                            }
                        }
                        else
                        {
                            pBear = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True when PntrCode is null or empty and nHit, Depth and pBear are null. a and b are not
        /// checked, but b alone makes pBear non-null whenever a is null or zero, so such a row is
        /// not counted empty.
        /// </summary>
        public bool CheckIsNull()
        {
            if (string.IsNullOrEmpty(this.PntrCode) && this.nHit == null && this.Depth == null && this.pBear == null)
            {
                return true;
            }
            return false;
        }
    }
}
