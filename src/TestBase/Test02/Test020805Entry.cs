/*
 * Derives tube volume, densities and void ratios from five lists of detail rows and keeps their
 * averages on this header. Assigning each list binds every row's myCals to the matching
 * calculation method here and its GetAvg to SetAvg. The calculations fill per-row results. SetAvg
 * averages the two results of the first row of the relevant list, and the dAvg2 and dAvg3 averages
 * feed back into the first ExpList row through OnValueChangedCals. Every list must be assigned,
 * each with at least one row, before values start changing.
 */
using System;
using System.Collections.Generic;

namespace Entry.TestBase.Test02
{
    [Serializable]
    public class Test020805Entry : BaseEntry
    {
        private decimal? _vtubeavg;
        /// <summary>
        /// V桶细均值
        /// </summary>
        public decimal? VtubeAvg
        {
            set
            {
                _vtubeavg = value;
                OnPropertyChanged("VtubeAvg");
            }
            get { return _vtubeavg; }
        }

        private decimal? _davg1;
        /// <summary>
        /// A均值1
        /// </summary>
        public decimal? dAvg1
        {
            set
            {
                _davg1 = value;
                OnPropertyChanged("dAvg1");
            }
            get { return _davg1; }
        }

        /// <summary>
        /// dAvg2 is the density compared against each row's dAprt values in MyEntryExpCalc. Setting
        /// it raises dAvg2, which OnValueChangedCals handles.
        /// </summary>
        private decimal? _davg2;
        /// <summary>
        /// 密度均值1
        /// </summary>
        public decimal? dAvg2
        {
            set
            {
                _davg2 = value;
                OnPropertyChanged("dAvg2");
            }
            get { return _davg2; }
        }

        /// <summary>
        /// dAvg3 plays the same part for the tamping void ratios, compared against each row's dBulk
        /// values.
        /// </summary>
        private decimal? _davg3;
        /// <summary>
        /// 加载质量均值
        /// </summary>
        public decimal? dAvg3
        {
            set
            {
                _davg3 = value;
                OnPropertyChanged("dAvg3");
            }
            get { return _davg3; }
        }

        private decimal? _vvvibrateavg;
        /// <summary>
        /// 振动法VV均值
        /// </summary>
        public decimal? VvVibrateAvg
        {
            set
            {
                _vvvibrateavg = value;
                OnPropertyChanged("VvVibrateAvg");
            }
            get { return _vvvibrateavg; }
        }

        private decimal? _vvtampavg;
        /// <summary>
        /// 捣实法VV均值
        /// </summary>
        public decimal? VvTampAvg
        {
            set
            {
                _vvtampavg = value;
                OnPropertyChanged("VvTampAvg");
            }
            get { return _vvtampavg; }
        }

        private List<Test020805DetailEntry_1> tubeList;
        /// <summary>
        /// V桶细信息
        /// </summary>
        public List<Test020805DetailEntry_1> TubeList
        {
            // Stores the list and then binds each row's callbacks to this instance. A null value
            // throws NullReferenceException in the foreach, and rows added to the list afterwards
            // get no callbacks.
            set
            {
                tubeList = value;
                foreach (var item in tubeList)
                {
                    item.myCals = new Test020805DetailEntry_1.Test020805EntryValueChanged(MyEntryTubeCalc);
                    item.GetAvg = new Test020805DetailEntry_1.Test020805GetAvg(SetAvg);
                }
            }
            get { return tubeList; }
        }

        private void MyEntryTubeCalc(Test020805DetailEntry_1 entry)
        {
            try
            {
                // Tube volume = (tube with water − empty tube) / water density, rounded to 1
                // place. For example, (1500 − 500) / 0.998 ≈ 1002.004 gives 1002.0. Any missing
                // input or a zero density clears it instead.
                if (entry.mTubeWater1 != null && entry.mTube1 != null && entry.dWater1 != null && entry.dWater1 != 0)
                    entry.Vtube1 = Utlity.DataConvert.RoundNumeric((entry.mTubeWater1.Value - entry.mTube1.Value) / entry.dWater1.Value, 1);
                else
                    entry.Vtube1 = null;

                // The second tube is computed independently, so one side can hold a value while
                // the other is null.
                if (entry.mTubeWater2 != null && entry.mTube2 != null && entry.dWater2 != null && entry.dWater2 != 0)
                    entry.Vtube2 = Utlity.DataConvert.RoundNumeric((entry.mTubeWater2.Value - entry.mTube2.Value) / entry.dWater2.Value, 1);
                else
                    entry.Vtube2 = null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Rows for the first density part. Only the first row feeds dAvg1 in SetAvg.
        /// </summary>
        private List<Test020805DetailEntry_2> d1List;
        /// <summary>
        /// A部分1
        /// </summary>
        public List<Test020805DetailEntry_2> D1List
        {
            set
            {
                d1List = value;
                foreach (var item in d1List)
                {
                    item.myCals = new Test020805DetailEntry_2.Test020805EntryValueChanged(MyEntryD1Calc);
                    item.GetAvg = new Test020805DetailEntry_2.Test020805GetAvg(SetAvg);
                }
            }
            get { return d1List; }
        }

        private void MyEntryD1Calc(Test020805DetailEntry_2 entry)
        {
            try
            {
                // Density = (tube with sample − empty tube) / tube volume, rounded to 2 places.
                // For example, (2100 − 500) / 1002.0 ≈ 1.5968 gives 1.60. A missing input or a
                // zero volume clears it.
                if (entry.mTube1 != null && entry.mTubeSmpl1 != null && entry.Vtube1 != null && entry.Vtube1 != 0)
                    entry.d1 = Utlity.DataConvert.RoundNumeric((entry.mTubeSmpl1.Value - entry.mTube1.Value) / entry.Vtube1.Value, 2);
                else
                    entry.d1 = null;

                if (entry.mTube2 != null && entry.mTubeSmpl2 != null && entry.Vtube2 != null && entry.Vtube2 != 0)
                    entry.d2 = Utlity.DataConvert.RoundNumeric((entry.mTubeSmpl2.Value - entry.mTube2.Value) / entry.Vtube2.Value, 2);
                else
                    entry.d2 = null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Rows for the second density part. The first row feeds dAvg2, which in turn drives the
        /// vibration void ratios.
        /// </summary>
        private List<Test020805DetailEntry_3> d2List;
        /// <summary>
        /// A部分2
        /// </summary>
        public List<Test020805DetailEntry_3> D2List
        {
            set
            {
                d2List = value;
                foreach (var item in d2List)
                {
                    item.myCals = new Test020805DetailEntry_3.Test020805EntryValueChanged(MyEntryD2Calc);
                    item.GetAvg = new Test020805DetailEntry_3.Test020805GetAvg(SetAvg);
                }
            }
            get { return d2List; }
        }

        /// <summary>
        /// Applies the same formula as MyEntryD1Calc to the row type of D2List.
        /// </summary>
        private void MyEntryD2Calc(Test020805DetailEntry_3 entry)
        {
            try
            {
                if (entry.mTube1 != null && entry.mTubeSmpl1 != null && entry.Vtube1 != null && entry.Vtube1 != 0)
                    entry.d1 = Utlity.DataConvert.RoundNumeric((entry.mTubeSmpl1.Value - entry.mTube1.Value) / entry.Vtube1.Value, 2);
                else
                    entry.d1 = null;

                if (entry.mTube2 != null && entry.mTubeSmpl2 != null && entry.Vtube2 != null && entry.Vtube2 != 0)
                    entry.d2 = Utlity.DataConvert.RoundNumeric((entry.mTubeSmpl2.Value - entry.mTube2.Value) / entry.Vtube2.Value, 2);
                else
                    entry.d2 = null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Rows for the third density part. The first row feeds dAvg3, which drives the tamping
        /// void ratios.
        /// </summary>
        private List<Test020805DetailEntry_4> d3List;
        /// <summary>
        /// A部分3
        /// </summary>
        public List<Test020805DetailEntry_4> D3List
        {
            set
            {
                d3List = value;
                foreach (var item in d3List)
                {
                    item.myCals = new Test020805DetailEntry_4.Test020805EntryValueChanged(MyEntryD3Calc);
                    item.GetAvg = new Test020805DetailEntry_4.Test020805GetAvg(SetAvg);
                }
            }
            get { return d3List; }
        }

        /// <summary>
        /// Applies the same formula again to D3List rows.
        /// </summary>
        private void MyEntryD3Calc(Test020805DetailEntry_4 entry)
        {
            try
            {
                if (entry.mTube1 != null && entry.mTubeSmpl1 != null && entry.Vtube1 != null && entry.Vtube1 != 0)
                    entry.d1 = Utlity.DataConvert.RoundNumeric((entry.mTubeSmpl1.Value - entry.mTube1.Value) / entry.Vtube1.Value, 2);
                else
                    entry.d1 = null;

                if (entry.mTube2 != null && entry.mTubeSmpl2 != null && entry.Vtube2 != null && entry.Vtube2 != 0)
                    entry.d2 = Utlity.DataConvert.RoundNumeric((entry.mTubeSmpl2.Value - entry.mTube2.Value) / entry.Vtube2.Value, 2);
                else
                    entry.d2 = null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private List<Test020805DetailEntry_5> expList;
        /// <summary>
        /// 试验
        /// </summary>
        public List<Test020805DetailEntry_5> ExpList
        {
            set
            {
                expList = value;
                foreach (var item in expList)
                {
                    item.myCals = new Test020805DetailEntry_5.Test020805EntryValueChanged(MyEntryExpCalc);
                    item.GetAvg = new Test020805DetailEntry_5.Test020805GetAvg(SetAvg);
                }
            }
            get { return expList; }
        }

        /// <summary>
        /// Uses the header averages rather than row data as the numerator, so it must rerun
        /// whenever dAvg2 or dAvg3 changes.
        /// </summary>
        private void MyEntryExpCalc(Test020805DetailEntry_5 entry)
        {
            try
            {
                // Void ratio in percent = (1 − dAvg2 / dAprt) × 100, rounded to 1 place. With
                // dAvg2 1.60 and dAprt 2.65 this gives (1 − 0.6038) × 100 ≈ 39.6. Null inputs or a
                // zero divisor clear it.
                if (entry.dAprt1 != null && dAvg2 != null && entry.dAprt1 != 0)
                    entry.VvVibrate1 = Utlity.DataConvert.RoundNumeric((1 - dAvg2.Value / entry.dAprt1.Value) * 100, 1);
                else
                    entry.VvVibrate1 = null;

                if (entry.dAprt2 != null && dAvg2 != null && entry.dAprt2 != 0)
                    entry.VvVibrate2 = Utlity.DataConvert.RoundNumeric((1 - dAvg2.Value / entry.dAprt2.Value) * 100, 1);
                else
                    entry.VvVibrate2 = null;

                // The tamping ratios follow the same formula with dAvg3 and dBulk.
                if (entry.dBulk1 != null && dAvg3 != null && entry.dBulk1 != 0)
                    entry.VvTamp1 = Utlity.DataConvert.RoundNumeric((1 - dAvg3.Value / entry.dBulk1.Value) * 100, 1);
                else
                    entry.VvTamp1 = null;
                if (entry.dBulk2 != null && dAvg3 != null && entry.dBulk2 != 0)
                    entry.VvTamp2 = Utlity.DataConvert.RoundNumeric((1 - dAvg3.Value / entry.dBulk2.Value) * 100, 1);
                else
                    entry.VvTamp2 = null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Averages two optional values, rounded to len places. Both present gives their mean, one
        /// present gives that one alone, and neither gives null. For 1002.0 and 1001.4 at 1 place,
        /// the mean 1001.70 becomes 1001.7.
        /// </summary>
        private decimal? GetAvg(decimal? exp1, decimal? exp2, int len)
        {
            decimal? avg = null;
            if (exp1 != null && exp2 != null)
            {
                avg = Utlity.DataConvert.RoundNumeric((exp1.Value + exp2.Value) / 2, len);
            }
            else if (exp1 == null && exp2 != null)
            {
                avg = Utlity.DataConvert.RoundNumeric(exp2.Value, len);
            }
            else if (exp1 != null && exp2 == null)
            {
                avg = Utlity.DataConvert.RoundNumeric(exp1.Value, len);
            }
            return avg;
        }

        /// <summary>
        /// Bound as every row's GetAvg callback. It recomputes only the header averages whose
        /// trigger names match PropertyName.
        /// </summary>
        public void SetAvg(string PropertyName)
        {
            decimal? exp1;
            decimal? exp2;
            // Each branch reads only element 0 of its list. An empty list throws
            // ArgumentOutOfRangeException, and later rows never enter the averages.
            if (PropertyName == "Vtube1" || PropertyName == "Vtube2")
            {
                exp1 = tubeList[0].Vtube1;
                exp2 = tubeList[0].Vtube2;
                VtubeAvg = GetAvg(exp1, exp2, 1);
            }
            // A change to d1 or d2 recomputes all three density averages, so D1List, D2List and
            // D3List each need a first row even when only one of them was edited.
            if (PropertyName == "d1" || PropertyName == "d2")
            {
                //A均值1 密度均值1 密度均值2
                exp1 = D1List[0].d1;
                exp2 = D1List[0].d2;
                dAvg1 = GetAvg(exp1, exp2, 2);

                exp1 = D2List[0].d1;
                exp2 = D2List[0].d2;
                dAvg2 = GetAvg(exp1, exp2, 2);

                exp1 = D3List[0].d1;
                exp2 = D3List[0].d2;
                dAvg3 = GetAvg(exp1, exp2, 2);
            }
            // The vibration and tamping averages keep 1 decimal place, matching the per-row
            // ratios.
            if (PropertyName == "VvVibrate1" || PropertyName == "VvVibrate2")
            {
                exp1 = ExpList[0].VvVibrate1;
                exp2 = ExpList[0].VvVibrate2;
                VvVibrateAvg = GetAvg(exp1, exp2, 1);
            }
            if (PropertyName == "VvTamp1" || PropertyName == "VvTamp2")
            {
                exp1 = ExpList[0].VvTamp1;
                exp2 = ExpList[0].VvTamp2;
                VvTampAvg = GetAvg(exp1, exp2, 1);
            }
        }

        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            // A new dAvg2 or dAvg3 reruns the void-ratio calculation on the first ExpList row
            // only. Other rows keep their earlier ratios.
            if (propertyName == "dAvg2" || propertyName == "dAvg3")
            {
                MyEntryExpCalc(ExpList[0]);
            }
        }
    }
}
