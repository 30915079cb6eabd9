/*
 * Keeps three lists of detail rows for tube volumes, densities and void ratios, plus the averaged
 * results that are shown through OnPropertyChanged. Assigning a list wires each row's myCals to
 * the matching calculation method and its GetAvg to SetAvg. The tube volume is the water-filled
 * mass minus the empty mass. A density is the filled mass minus the tube mass, divided by the
 * volume stored on the density row itself. A void ratio uses the entry-level dStackAvg or
 * dCompAvg. SetAvg builds averages from the first row of each list only, and OnValueChangedCals
 * recomputes vvList[0] when either density average changes.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test02
{
    [Serializable]
    public class Test020806Entry : BaseEntry
    {

        /// <summary>
        /// Mean of tubeList[0].Vtube1 and Vtube2 to one decimal place, set by SetAvg.
        /// </summary>
        private decimal? _vtubeavg;
        /// <summary>
        /// 试验筛筛余量的体积（mL）
        /// </summary>
        public decimal? VtubeAvg
        {
            get
            {
                return _vtubeavg;
            }
            set
            {
                _vtubeavg = value;
                OnPropertyChanged("VtubeAvg");
            }
        }

        /// <summary>
        /// Set by SetAvg from dList[0]. MyEntryVvCalc uses it for both stacking void ratios, so it
        /// has to be current before those ratios mean anything.
        /// </summary>
        private decimal? _dstackavg;
        /// <summary>
        /// 堆积密度（g/cm3）
        /// </summary>
        public decimal? dStackAvg
        {
            get
            {
                return _dstackavg;
            }
            set
            {
                _dstackavg = value;
                OnPropertyChanged("dStackAvg");
            }
        }

        /// <summary>
        /// Set by SetAvg from dList[0] to three decimal places, and used by MyEntryVvCalc for both
        /// compact void ratios.
        /// </summary>
        private decimal? _dcompavg;
        /// <summary>
        /// 紧密密度（g/cm^3）
        /// </summary>
        public decimal? dCompAvg
        {
            get
            {
                return _dcompavg;
            }
            set
            {
                _dcompavg = value;
                OnPropertyChanged("dCompAvg");
            }
        }

        /// <summary>
        /// Mean of vvList[0].VvStack1 and VvStack2 to one decimal place, set by SetAvg.
        /// </summary>
        private decimal? _vvstackavg;
        /// <summary>
        /// 堆积空隙率（%）
        /// </summary>
        public decimal? VvStackAvg
        {
            get
            {
                return _vvstackavg;
            }

            set
            {
                _vvstackavg = value;
                OnPropertyChanged("VvStackAvg");
            }
        }

        private decimal? _vvcompavg;
        /// <summary>
        /// 紧密空隙率（%）
        /// </summary>
        public decimal? VvCompAvg
        {
            get
            {
                return _vvcompavg;
            }

            set
            {
                _vvcompavg = value;
                OnPropertyChanged("VvCompAvg");
            }
        }


        #region 堆积密度试验数据/空隙率计算数据
        private List<Test020806DetailEntry_1> tubeList;
        /// <summary>
        /// Wiring happens only when a list is assigned: rows added to the list afterwards get no
        /// callbacks. The value must not be null, because the loop enumerates it.
        /// </summary>
        public List<Test020806DetailEntry_1> TubeList
        {
            set
            {
                tubeList = value;
                foreach (var item in tubeList)
                {
                    item.myCals = MyEntryTubeCalc;
                    item.GetAvg = SetAvg;
                }
            }
            get
            {
                return tubeList;
            }
        }

        /// <summary>
        /// Each volume is the water-filled mass minus the empty mass, rounded to one place. For
        /// example, 1300.47 minus 300.00 gives 1000.47, which rounds to 1000.5. If either mass is
        /// missing, the volume is set to null so no stale value remains.
        /// </summary>
        void MyEntryTubeCalc(Test020806DetailEntry_1 entry)
        {
            try
            {


                if (entry.mTubeGlass1 != null && entry.mTubeGlassWater1 != null)
                {
                    entry.Vtube1 = DataConvert.RoundNumeric(entry.mTubeGlassWater1.Value - entry.mTubeGlass1.Value, 1);
                }
                else
                {
                    entry.Vtube1 = null;
                }
                if (entry.mTubeGlass2 != null && entry.mTubeGlassWater2 != null)
                {
                    entry.Vtube2 = DataConvert.RoundNumeric(entry.mTubeGlassWater2.Value - entry.mTubeGlass2.Value, 1);
                }
                else
                {
                    entry.Vtube2 = null;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion



        #region 堆积密度/紧密密度
        /// <summary>
        /// 堆积密度试验数据
        /// </summary>
        private List<Test020806DetailEntry_2> dList;
        /// <summary>
        /// Uses the same wiring as TubeList. Each density row gets MyEntryDCalc and SetAvg.
        /// </summary>
        public List<Test020806DetailEntry_2> DList
        {
            set
            {
                dList = value;
                foreach (var item in dList)
                {
                    item.myCals = MyEntryDCalc;
                    item.GetAvg = SetAvg;
                }
            }
            get
            {
                return dList;
            }
        }

        /// <summary>
        /// Volumes come from the density row's own Vtube1 and Vtube2, not from tubeList. A null or
        /// zero volume gives null instead of dividing by zero. For example, a filled mass of 2500
        /// and a tube mass of 1000 over a volume of 1000 gives 1.500.
        /// </summary>
        void MyEntryDCalc(Test020806DetailEntry_2 entry)
        {
            try
            {

                if (entry.mTubeStackSand1 != null && entry.mTube1 != null &&
                    entry.Vtube1 != null && entry.Vtube1 != 0)
                {
                    entry.dStack1 = DataConvert.RoundNumeric((entry.mTubeStackSand1.Value - entry.mTube1.Value) / entry.Vtube1.Value, 3);
                }
                else
                {
                    entry.dStack1 = null;

                }

                if (entry.mTubeStackSand2 != null && entry.mTube2 != null &&
                    entry.Vtube2 != null && entry.Vtube2 != 0)
                {
                    entry.dStack2 = DataConvert.RoundNumeric((entry.mTubeStackSand2.Value - entry.mTube2.Value) / entry.Vtube2.Value, 3);
                }
                else
                {
                    entry.dStack2 = null;

                }

                // The stacking and compact densities of slot 1 share mTube1 and Vtube1, and slot 2
                // uses mTube2 and Vtube2, so a change to one tube mass affects two results.
                if (entry.mTubeCompSand1 != null && entry.mTube1 != null &&
                    entry.Vtube1 != null && entry.Vtube1 != 0)
                {
                    entry.dComp1 = DataConvert.RoundNumeric((entry.mTubeCompSand1.Value - entry.mTube1.Value) / entry.Vtube1.Value, 3);
                }
                else
                {
                    entry.dComp1 = null;

                }

                if (entry.mTubeCompSand2 != null && entry.mTube2 != null &&
                    entry.Vtube2 != null && entry.Vtube2 != 0)
                {
                    entry.dComp2 = DataConvert.RoundNumeric((entry.mTubeCompSand2.Value - entry.mTube2.Value) / entry.Vtube2.Value, 3);
                }
                else
                {
                    entry.dComp2 = null;

                }
            }
            catch (Exception e)
            {
                throw e;
            }

        }
        #endregion


        #region 堆积空隙率/紧密空隙率
        /// <summary>
        /// 堆积空隙率/紧密空隙率
        /// </summary>
        private List<Test020806DetailEntry_3> vvList;
        /// <summary>
        /// Uses the same wiring as TubeList, with MyEntryVvCalc as each row's calculation.
        /// </summary>
        public List<Test020806DetailEntry_3> VvList
        {
            set
            {
                vvList = value;
                foreach (var item in vvList)
                {
                    item.myCals = MyEntryVvCalc;
                    item.GetAvg = SetAvg;
                }
            }
            get
            {
                return vvList;
            }
        }

        /// <summary>
        /// 堆积空隙率/紧密空隙率
        /// </summary>
        void MyEntryVvCalc(Test020806DetailEntry_3 entry)
        {
            try
            {
                // A null average, a null apparent density or a zero apparent density sets the
                // ratio to null, which avoids division by zero.
                if (entry.dAprtSand1 != null && dStackAvg != null && entry.dAprtSand1 != 0)
                {
                    entry.VvStack1 = DataConvert.RoundNumeric((1 - dStackAvg.Value / entry.dAprtSand1.Value) * 100, 1);
                }
                else
                {
                    entry.VvStack1 = null;

                }
                if (entry.dAprtSand2 != null && dStackAvg != null && entry.dAprtSand2 != 0)
                {
                    entry.VvStack2 = DataConvert.RoundNumeric((1 - dStackAvg.Value / entry.dAprtSand2.Value) * 100, 1);
                }
                else
                {
                    entry.VvStack2 = null;

                }
                if (entry.dAprtSand1 != null && dCompAvg != null && entry.dAprtSand1 != 0)
                {
                    entry.VvComp1 = DataConvert.RoundNumeric((1 - dCompAvg.Value / entry.dAprtSand1.Value) * 100, 1);
                }
                else
                {
                    entry.VvComp1 = null;

                }
                if (entry.dAprtSand2 != null && dCompAvg != null && entry.dAprtSand2 != 0)
                {
                    entry.VvComp2 = DataConvert.RoundNumeric((1 - dCompAvg.Value / entry.dAprtSand2.Value) * 100, 1);
                }
                else
                {
                    entry.VvComp2 = null;

                }

            }
            catch (Exception e)
            {
                throw e;
            }

        }

        #endregion


        /// <summary>
        /// With both values it returns their mean, with one value it returns that value alone, and
        /// with none it returns null, rounding to len places each time. For example, 1.512 and
        /// 1.518 at len 3 give 1.515.
        /// </summary>
        decimal? GetAvg(decimal? exp1, decimal? exp2, int len)
        {
            decimal? res = null;
            if (exp1 != null && exp2 != null)
            {
                res = DataConvert.RoundNumeric((exp1.Value + exp2.Value) / 2, len);
            }
            else if (exp1 == null && exp2 != null)
            {
                res = DataConvert.RoundNumeric(exp2.Value, len);
            }
            else if (exp1 != null && exp2 == null)
            {
                res = DataConvert.RoundNumeric(exp1.Value, len);
            }
            return res;
        }

        /// <summary>
        /// Dispatches on the property name, and any unlisted name changes nothing. It reads index 0
        /// only, so rows after the first never affect an average. The list behind a matching name
        /// must be non-null and non-empty.
        /// </summary>
        public void SetAvg(string PropertyName)
        {
            decimal? tmp1;
            decimal? tmp2;
            if (PropertyName == "Vtube1" || PropertyName == "Vtube2")
            {
                tmp1 = tubeList[0].Vtube1;
                tmp2 = tubeList[0].Vtube2;
                VtubeAvg = GetAvg(tmp1, tmp2, 1);
            }
            if (PropertyName == "dComp1" || PropertyName == "dComp2")
            {
                tmp1 = dList[0].dComp1;
                tmp2 = dList[0].dComp2;
                dCompAvg = GetAvg(tmp1, tmp2, 3);
            }
            if (PropertyName == "dStack1" || PropertyName == "dStack2")
            {
                tmp1 = dList[0].dStack1;
                tmp2 = dList[0].dStack2;
                dStackAvg = GetAvg(tmp1, tmp2, 3);
            }
            if (PropertyName == "VvStack1" || PropertyName == "VvStack2")
            {
                tmp1 = vvList[0].VvStack1;
                tmp2 = vvList[0].VvStack2;
                VvStackAvg = GetAvg(tmp1, tmp2, 1);
            }
            if (PropertyName == "VvComp1" || PropertyName == "VvComp2")
            {
                tmp1 = vvList[0].VvComp1;
                tmp2 = vvList[0].VvComp2;
                VvCompAvg = GetAvg(tmp1, tmp2, 1);
            }
        }

        /// <summary>
        /// Runs the base handling first. Because void ratios depend on the density averages, a
        /// change to either average recomputes the first void row. This needs a non-empty vvList.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            if (propertyName == "dStackAvg" || propertyName == "dCompAvg")
            {
                MyEntryVvCalc(vvList[0]);
            }
        }
    }
}
