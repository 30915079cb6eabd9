/*
 * Stores two parallel portions of an organic-matter test and derives results in a chain. Each
 * P-prefixed setter stores its field and then calls OnValueChangedCals with its own name. That
 * method recomputes the volume differences, whose setters recompute each portion's percentage,
 * whose setters in turn recompute the average. The un-prefixed properties share the same fields
 * but write them without any recalculation. PConc is the only input both portions use.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test01
{
    [Serializable]
    public class Test011201DetailEntry:BaseEntry
    {
        /// <summary>
        /// Plain accessor: writing Conc, or any other un-prefixed property, changes the stored
        /// value without refreshing the derived fields that depend on it.
        /// </summary>
        private decimal? _conc;
        /// <summary>
        /// 量矿离子浓度（μg/mL）
        /// </summary>
        public decimal? Conc { get => _conc; set => _conc = value; }

        private decimal? _msoilfst;
        /// <summary>
        ///第一份干土质量m土干（g）
        /// </summary>
        public decimal? mSoilFst { get => _msoilfst; set => _msoilfst = value; }

        private decimal? _v1beforefst;
        /// <summary>
        /// 第一份滴定锥形瓶内土壤悬浮液体积V1前（mL）
        /// </summary>
        public decimal? V1BeforeFst { get => _v1beforefst; set => _v1beforefst = value; }

        private decimal? _v1afterfst;
        /// <summary>
        /// 第一份滴定锥形瓶内土壤悬浮液体积V1后（mL）
        /// </summary>
        public decimal? V1AfterFst { get => _v1afterfst; set => _v1afterfst = value; }

        /// <summary>
        /// Derived value: OnValueChangedCals overwrites it from the two V1 readings whenever either
        /// changes through its P setter, so a value set directly can later be replaced.
        /// </summary>
        private decimal? _v1fst;
        /// <summary>
        /// 第一份土壤悬浮液体积V1
        /// </summary>
        public decimal? V1Fst { get => _v1fst; set => _v1fst = value; }

        
        private decimal? _v2beforefst;
        /// <summary>
        /// 第一份滴定锥形瓶内土壤悬浮液体积V2前（mL）
        /// </summary>
        public decimal? V2BeforeFst { get => _v2beforefst; set => _v2beforefst = value; }

        private decimal? _v2afterfst;
        /// <summary>
        /// 第一份滴定锥形瓶内土壤悬浮液体积V2后（mL）
        /// </summary>
        public decimal? V2AfterFst { get => _v2afterfst; set => _v2afterfst = value; }

        private decimal? _v2fst;
        /// <summary>
        /// 第一份土壤悬浮液体积V2
        /// </summary>
        public decimal? V2Fst { get => _v2fst; set => _v2fst = value; }

        /// <summary>
        /// Computed result for the first portion; the chain writes it through PPctOrganicMatterFst,
        /// and writing it that way also refreshes the average.
        /// </summary>
        private decimal? _pctorganicmatterfst;
        /// <summary>
        /// 有机质含量；第一份
        /// </summary>
        public decimal? PctOrganicMatterFst { get => _pctorganicmatterfst; set => _pctorganicmatterfst = value; }


        private decimal? _msoilsnd;
        /// <summary>
        ///第二份干土质量m土干（g）
        /// </summary>
        public decimal? mSoilSnd { get => _msoilsnd; set => _msoilsnd = value; }

        private decimal? _v1beforesnd;
        /// <summary>
        /// 第二份滴定锥形瓶内土壤悬浮液体积V1前（mL）
        /// </summary>
        public decimal? V1BeforeSnd { get => _v1beforesnd; set => _v1beforesnd = value; }

        private decimal? _v1aftersnd;
        /// <summary>
        /// 第二份滴定锥形瓶内土壤悬浮液体积V1后（mL）
        /// </summary>
        public decimal? V1AfterSnd { get => _v1aftersnd; set => _v1aftersnd = value; }

        private decimal? _v1snd;
        /// <summary>
        /// 第二份土壤悬浮液体积V1
        /// </summary>
        public decimal? V1Snd { get => _v1snd; set => _v1snd = value; }


        private decimal? _v2beforesnd;
        /// <summary>
        /// 第二份滴定锥形瓶内土壤悬浮液体积V2前（mL）
        /// </summary>
        public decimal? V2BeforeSnd { get => _v2beforesnd; set => _v2beforesnd = value; }

        private decimal? _v2aftersnd;
        /// <summary>
        /// 第二份滴定锥形瓶内土壤悬浮液体积V2后（mL）
        /// </summary>
        public decimal? V2AfterSnd { get => _v2aftersnd; set => _v2aftersnd = value; }

        private decimal? _v2snd;
        /// <summary>
        /// 第二份土壤悬浮液体积V2
        /// </summary>
        public decimal? V2Snd { get => _v2snd; set => _v2snd = value; }

        private decimal? _pctorganicmattersnd;
        /// <summary>
        /// 有机质含量；第二份
        /// </summary>
        public decimal? PctOrganicMatterSnd { get => _pctorganicmattersnd; set => _pctorganicmattersnd = value; }

        /// <summary>
        /// Filled only by the chain from the two portion percentages; it is not an input to any
        /// calculation here.
        /// </summary>
        private decimal? _avgpctorganicmatter;
        /// <summary>
        /// 有机质
        /// </summary>
        public decimal? AvgPctOrganicMatter { get => _avgpctorganicmatter; set => _avgpctorganicmatter = value; }

        public decimal? PConc
        {
            get { return _conc; }
            set {
                // The field is written before OnValueChangedCals runs, so the recalculation reads
                // the new value; every P setter below keeps this order.
                _conc = value;
                OnValueChangedCals("PConc");
            }
        }
        public decimal? PmSoilFst
        {
            get { return _msoilfst; }
            set {
                _msoilfst = value;
                OnValueChangedCals("PmSoilFst");
            }
        }
        public decimal? PV1BeforeFst
        {
            get { return _v1beforefst; }
            set {
                _v1beforefst = value;
                OnValueChangedCals("PV1BeforeFst");
            }
        }
        public decimal? PV1AfterFst
        {
            get { return _v1afterfst; }
            set {
                _v1afterfst = value;
                OnValueChangedCals("PV1AfterFst");
            }
        }
        public decimal? PV1Fst
        {
            get { return _v1fst; }
            set {
                _v1fst = value;
                OnValueChangedCals("PV1Fst");
            }
        }
        public decimal? PV2BeforeFst
        {
            get { return _v2beforefst; }
            set {
                _v2beforefst = value;
                OnValueChangedCals("PV2BeforeFst");
            }
        }
        public decimal? PV2AfterFst
        {
            get { return _v2afterfst; }
            set {
                _v2afterfst = value;
                OnValueChangedCals("PV2AfterFst");
            }
        }
        public decimal? PV2Fst
        {
            get { return _v2fst; }
            set {
                _v2fst = value;
                OnValueChangedCals("PV2Fst");
            }
        }
        public decimal? PPctOrganicMatterFst
        {
            get { return _pctorganicmatterfst; }
            set {
                _pctorganicmatterfst = value;
                OnValueChangedCals("PPctOrganicMatterFst");
            }
        }

        public decimal? PmSoilSnd
        {
            get { return _msoilsnd; }
            set {
                _msoilsnd = value;
                OnValueChangedCals("PmSoilSnd");
            }
        }
        public decimal? PV1BeforeSnd
        {
            get { return _v1beforesnd; }
            set {
                _v1beforesnd = value;
                OnValueChangedCals("PV1BeforeSnd");
            }
        }
        public decimal? PV1AfterSnd
        {
            get { return _v1aftersnd; }
            set {
                _v1aftersnd = value;
                OnValueChangedCals("PV1AfterSnd");
            }
        }
        public decimal? PV1Snd
        {
            get { return _v1snd; }
            set {
                _v1snd = value;
                OnValueChangedCals("PV1Snd");
            }
        }
        public decimal? PV2BeforeSnd
        {
            get { return _v2beforesnd; }
            set {
                _v2beforesnd = value;
                OnValueChangedCals("PV2BeforeSnd");
            }
        }
        public decimal? PV2AfterSnd
        {
            get { return _v2aftersnd; }
            set {
                _v2aftersnd = value;
                OnValueChangedCals("PV2AfterSnd");
            }
        }
        public decimal? PV2Snd
        {
            get { return _v2snd; }
            set {
                _v2snd = value;
                OnValueChangedCals("PV2Snd");
            }
        }
        public decimal? PPctOrganicMatterSnd
        {
            get { return _pctorganicmattersnd; }
            set {
                _pctorganicmattersnd = value;
                OnValueChangedCals("PPctOrganicMatterSnd");
            }
        }
        /// <summary>
        /// Last link of the chain: its name matches no branch in OnValueChangedCals, so the cascade
        /// stops once the average is set.
        /// </summary>
        public decimal? PAvgPctOrganicMatter
        {
            get { return _avgpctorganicmatter; }
            set {
                _avgpctorganicmatter = value;
                OnValueChangedCals("PAvgPctOrganicMatter");
            }
        }

        /// <summary>
        /// Absolute difference, so either reading order gives the same positive volume: after 12.50
        /// with before 3.20, or the reverse, both give 9.30.
        /// </summary>
        public static Func<decimal, decimal, decimal> GetV2 = (arg1, arg2) =>
          {
              return Math.Abs(arg1 - arg2);
          };

        /// <summary>
        /// Arguments are concentration, V1, V2 and dry soil mass, and the result's sign follows V1
        /// − V2. Example: 0.2 × (20 − 10) × 0.003 × 1.724 × 1.1 × 100 / 0.5 = 2.27568, which the
        /// caller passes to RoundNumeric with 2 digits.
        /// </summary>
        public static Func<decimal, decimal, decimal, decimal, decimal> GetPctOrganicMatter = (arg1, arg2, arg3, arg4) =>
          {
              return arg1 * (arg2 - arg3) * (decimal)0.003 * (decimal)1.724 * (decimal)1.1 * 100 / arg4;
          };

        /// <summary>
        /// Only branches whose trigger names match run. Each derived assignment goes through a P
        /// setter and so re-enters this method with that derived name, which is how one input
        /// change reaches the average.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            #region 差值：第一份 & 第二份
            // A missing reading sets the difference to null rather than keeping an old value, and
            // that null then clears the portion's percentage too.
            if (propertyName == "PV1AfterFst" || propertyName == "PV1BeforeFst")//PV1Fst
            {
                PV1Fst = PV1AfterFst != null && PV1BeforeFst != null ? DataConvert.RoundNumeric(GetV2(PV1AfterFst.Value, PV1BeforeFst.Value), 2) : (decimal?)null;
            }

            if (propertyName == "PV2AfterFst" || propertyName == "PV2BeforeFst")//PV2Fst
            {
                PV2Fst = PV2AfterFst != null && PV2BeforeFst != null ? DataConvert.RoundNumeric(GetV2(PV2AfterFst.Value, PV2BeforeFst.Value), 2) : (decimal?)null;
            }

            if (propertyName == "PV1AfterSnd" || propertyName == "PV1BeforeSnd")//PV1Snd
            {
                PV1Snd = PV1AfterSnd != null && PV1BeforeSnd != null ? DataConvert.RoundNumeric(GetV2(PV1AfterSnd.Value, PV1BeforeSnd.Value), 2) : (decimal?)null;
            }

            if (propertyName == "PV2AfterSnd" || propertyName == "PV2BeforeSnd")//PV2Snd
            {
                PV2Snd = PV2AfterSnd != null && PV2BeforeSnd != null ? DataConvert.RoundNumeric(GetV2(PV2AfterSnd.Value, PV2BeforeSnd.Value), 2) : (decimal?)null;
            }
            #endregion
            #region 有机质计算：第一份 & 第二份
            // PConc appears in this test and the next one, so a concentration change recomputes
            // both portions, and each of those re-enters to refresh the average.
            if (propertyName == "PV1Fst" || propertyName == "PV2Fst" || propertyName == "PmSoilFst" || propertyName == "PConc")
            {
                // The zero-mass check keeps GetPctOrganicMatter from dividing by zero, which for
                // decimal throws DivideByZeroException; a zero or missing mass yields null
                // instead.
                PPctOrganicMatterFst = PConc != null && PV1Fst != null && PV2Fst != null && PmSoilFst != null && PmSoilFst!=0 ? DataConvert.RoundNumeric
                    (GetPctOrganicMatter(PConc.Value, PV1Fst.Value, PV2Fst.Value, PmSoilFst.Value), 2) : (decimal?)null;
            }

            if (propertyName == "PV1Snd" || propertyName == "PV2Snd" || propertyName == "PmSoilSnd" || propertyName == "PConc")
            {
                // Same formula and null rules as the first portion, fed by the second portion's
                // volumes and mass but the shared concentration.
                PPctOrganicMatterSnd = PConc != null && PV1Snd != null && PV2Snd != null && PmSoilSnd != null && PmSoilSnd != 0 ? DataConvert.RoundNumeric
                    (GetPctOrganicMatter(PConc.Value, PV1Snd.Value, PV2Snd.Value, PmSoilSnd.Value), 2) : (decimal?)null;
            }
            #endregion
            #region 平均有机质含量(%)
            // When PConc changes, this runs twice, once after each portion is recomputed, and only
            // the second pass sees both new values.
            if (propertyName == "PPctOrganicMatterFst" || propertyName == "PPctOrganicMatterSnd")
            {
                // Both portions are handed over, nulls included; a null result clears the average
                // instead of being rounded.
                decimal? temp = Utlity.TestCalculate.GetAve(new List<decimal?>() { PPctOrganicMatterFst, PPctOrganicMatterSnd });
                PAvgPctOrganicMatter = temp == null ? (decimal?)null : DataConvert.RoundNumeric(temp.Value, 2);
            }
            #endregion


        }

    }
}
