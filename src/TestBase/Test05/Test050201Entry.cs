/*
 * A compressive-strength record that turns the chosen specimen size into a cross-section area and
 * a coefficient. From those it works out strengths and a representative average for every detail
 * row. Setting SpecSize or replacing DataList hooks the rows into that calculation. Each row's
 * Calcs delegate points back to MyCalcs, and OnValueChanged recomputes all rows and then calls
 * RefreshData. IsNullObject checks a row by reflection for any value outside a fixed skip list.
 */
using System;
using System.Collections.Generic;

using System.Reflection;
using Utlity;
namespace Entry.TestBase.Test05
{
    /// <summary>
    /// 抗压强度台账
    /// </summary>
    [Serializable]
    public class Test050201Entry:BaseEntry 
    {
        #region 属性

        /// <summary>
        /// 试件尺寸
        /// </summary>
        private string _specsize;
        public string SpecSize
        {
            get { return this._specsize; }
            // This calls OnValueChanged directly instead of a named property notification, so
            // every row is recomputed as soon as the size changes.
            set { this._specsize = value; this.OnValueChanged();}
        }


        private List<Test050201DetailEntry> list;
        public List<Test050201DetailEntry> DataList
        {
            get { return list; }            
            set
            {
                // Each row's Calcs is pointed at this record's MyCalcs, so a row can ask for its
                // own recalculation with the size settings held here.
                list = value;
                foreach (var entry in list)
                    entry.Calcs = new Test050201DetailEntry.MyCalc(this.MyCalcs);
            }
        }  
        
       
        #endregion

        /// <summary>
        /// The refresh callback is excluded from serialization and is null after deserialization
        /// unless it is set again.
        /// </summary>
        [NonSerialized]
        public Test050201EntryRefreshData RefreshData;
        public Test050201Entry() { }
 
        public Test050201Entry(Test050201EntryRefreshData refreshData) : this()
        {
            this.RefreshData = refreshData;
        }

        /// <summary>
        /// These cache the area and coefficient for the current SpecSize. Both are null while the
        /// size is unset or not one of the three listed sizes.
        /// </summary>
        private decimal? dCompArea = null;
        private decimal? dCoef = null;

        public void OnValueChanged()
        {
            switch (this._specsize)
            {
                case "100×100×400":
                    dCompArea = 1000000;
                    dCoef = 0.85M;
                    break;
                case "150×150×600":
                    dCompArea = 3375000;
                    dCoef = 1M;
                    break;
                case "150×150×550":
                    dCompArea = 3375000;
                    dCoef = 1M;
                    break;
                // For any unrecognised size both values are cleared, and MyCalcs then leaves the
                // stored strengths of each row unchanged.
                default:
                    dCompArea = null;
                    dCoef = null;
                    break;
            }
            if (DataList != null)
            {
                foreach (Test050201DetailEntry entry in DataList)
                {
                    MyCalcs(entry);
                }
            }
            if (this.RefreshData != null)
                this.RefreshData();
        }

        /// <summary>
        /// Strength is the load times 1000 times the coefficient times the span, divided by the
        /// area. For 100×100×400 that factor is 1000×0.85×300/1000000 = 0.255, so a load of 40
        /// gives 10.20. For a 150 size it is 1000×1×450/3375000 ≈ 0.1333, so a load of 60 gives
        /// 8.00.
        /// </summary>
        public void MyCalcs(Test050201DetailEntry entry)
        {
            //抗压强度计算系数
            decimal dCmprStrthCoe;

            if (dCoef != null && dCompArea != null)
            {
                //1000*系数*跨度/压力面面积: the 100 mm prism lies on a 300 mm span, the 150 mm ones on 450 mm.
                dCmprStrthCoe = 1000 * (decimal)dCoef * (this._specsize == "100×100×400" ? 300 : 450) / (decimal)dCompArea;

                if (entry.LimitLoad1 != null)
                    entry.CmprStrth1 = DataConvert.RoundNumeric((decimal)entry.LimitLoad1 * dCmprStrthCoe, 2);
                else
                    entry.CmprStrth1 = null;

                if (entry.LimitLoad2 != null)
                    entry.CmprStrth2 = DataConvert.RoundNumeric((decimal)entry.LimitLoad2 * dCmprStrthCoe, 2);
                else
                    entry.CmprStrth2 = null;
                if (entry.LimitLoad3 != null)
                    entry.CmprStrth3 = DataConvert.RoundNumeric((decimal)entry.LimitLoad3 * dCmprStrthCoe, 2);
                else
                    entry.CmprStrth3 = null;
            }

            //平均抗压强度
            if (entry.CmprStrth1 != null && entry.CmprStrth2 != null && entry.CmprStrth3 != null)
            {
                // The array is sorted ascending so that index 0 is the lowest value, index 1 the
                // middle and index 2 the highest.
                decimal[] arrCmprStrth = new decimal[] { (decimal)entry.CmprStrth1, (decimal)entry.CmprStrth2, (decimal)entry.CmprStrth3 };
                Array.Sort<decimal>(arrCmprStrth);

                // Despite the trailing labels, these are the gaps above and below the middle
                // value. dTempVal3 is 15% of the middle value.
                decimal dTempVal1 = arrCmprStrth[2] - arrCmprStrth[1];//最大值
                decimal dTempVal2 = arrCmprStrth[1] - arrCmprStrth[0];//最小值
                decimal dTempVal3 = arrCmprStrth[1] * (decimal)0.15;

                //如果最大值比中间值大15%
                if (dTempVal1 > dTempVal3)
                {
                    //如果第二大值比中间值大15%
                    if (dTempVal2 > dTempVal3)
                    {
                        entry.AvgCmprStrth = null;
                        entry.AvgCmprStrthProp = null;
                    }
                    else
                    {
                        entry.AvgCmprStrth = arrCmprStrth[1];
                        entry.AvgCmprStrthProp = "中值";
                    }
                }
                //如果最大值比中间值小于15%
                else
                {
                    //如果第二大值比中间值大15%
                    if (dTempVal2 > dTempVal3)
                    {
                        entry.AvgCmprStrth = arrCmprStrth[1];
                        entry.AvgCmprStrthProp = "中值";
                    }
                    else
                    {
                        // When both gaps are within 15%, the mean of the three values is rounded
                        // to one decimal place.
                        entry.AvgCmprStrth = DataConvert.RoundNumeric((arrCmprStrth[0] + arrCmprStrth[1] + arrCmprStrth[2]) / 3, 1);
                        entry.AvgCmprStrthProp = "平均值";
                    }
                }
            }
            else
            {
                // If any of the three strengths is missing, no average is given.
                entry.AvgCmprStrth = null;
                entry.AvgCmprStrthProp = null;
            }
        }

        /// <summary>
        /// 除去Age、TestDate属性，其它属性是否都为空
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool IsNullObject(Test050201DetailEntry obj)
        {
            // This returns true as soon as any property outside the skip list holds a non-null
            // value. It returns false only if every such property is null.
            Type objType = obj.GetType();
            PropertyInfo[] pInfo = objType.GetProperties();
            foreach (PropertyInfo p in pInfo)
            {
                if (p.Name == "Age" || p.Name == "SpecTestDate" || p.Name == "FormDate" || p.Name == "IsInRead" || p.Name == "SpecGroupID"
                    || p.Name == "Len1" || p.Name == "Width1" || p.Name == "Len2" || p.Name == "Width2"
                    || p.Name == "Len3" || p.Name == "Width3" || p.Name == "Area1" || p.Name == "Area2" || p.Name == "Area3")
                    continue;

                var value = p.GetValue(obj, null);
                if (value != null)
                    return true;
            }
            return false;
        }
    }
}
