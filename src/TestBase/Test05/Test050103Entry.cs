/*
 * Computes compressive strengths for the detail rows of a base and subbase material test. Each
 * row's limit loads are multiplied by a factor chosen by SpecNumInGroup, then reduced to a
 * representative value and a percentage of the design strength. The DataList setter wires each
 * row's Calcs delegate back to MyCalcs. The DesignStrth setter reparses the design text into
 * dDesignStrth and then recomputes every row, so DataList must be assigned first. After each row's
 * calculation the optional RefreshData callback is invoked, and IsNullObject reports whether a row
 * holds any data outside a skip list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Utlity;

namespace Entry.TestBase.Test05
{
    /// <summary>
    /// 02路面 - 05基层、底基层、垫层 - 19基层、底基层、垫层材料抗压强度试验
    /// </summary>
    [Serializable]
    public class Test050103Entry : BaseEntry
    {
        /// <summary>
        /// Excluded from serialization, so a deserialized instance starts with no callback, and the
        /// null check in MyCalcs skips the refresh until one is attached again.
        /// </summary>
        [NonSerialized]
        public Test050103EntryRefreshData RefreshData;

        /// <summary>
        /// Selects both the load factor and the averaging rule in MyCalcs. The setter only raises a
        /// change notification and recomputes nothing, so existing rows keep their old results
        /// until MyCalcs runs again.
        /// </summary>
        private bool _specnumingroup=false;
        /// <summary>
        /// 说明：该属性用来区分在表1界面【试件编号】总个数为3个还是6个,为true表示为6个，false表示为3个
        /// </summary>
        public bool SpecNumInGroup
        {
            get { return _specnumingroup; }
            set { 
                _specnumingroup = value;
                OnPropertyChanged("SpecNumInGroup");
            }
        }

        private string _designstrth;
        /// <summary>
        /// 设计强度
        /// </summary>
        public string DesignStrth
        {
            get { return _designstrth; }
            set
            {
                // The text is stored before GetDesignStrth runs because that method reads the
                // field. The parsed value has to be ready before the loop below uses it for each
                // row's percentage.
                _designstrth = value;
                GetDesignStrth();
                // Recomputes every row, so RefreshData fires once per row.
                foreach (Test050103DetailEntry entry in this.DataList)
                {
                    MyCalcs(entry);
                }
            }
        }

        /// <summary>
        /// Parsed design strength, used as the divisor for PctOfDesignStrth; null when the text is
        /// missing or cannot be parsed.
        /// </summary>
        private decimal? dDesignStrth = null;


        public Test050103Entry() { }
        /// <summary>
        /// Stores the callback that MyCalcs invokes after each row calculation.
        /// </summary>
        public Test050103Entry(Test050103EntryRefreshData refreshData)
            : this()
        {
            this.RefreshData = refreshData;
        }

        /// <summary>
        /// Fills one row's CmprStrth1-6, AvgCmprStrth, AvgCmprStrthProp and PctOfDesignStrth from
        /// its LimitLoad1-6. It is called for each row by the DesignStrth setter, and by a row
        /// itself through the Calcs delegate wired in DataList.
        /// </summary>
        public void MyCalcs(Test050103DetailEntry entry)
        {
            decimal tmp = 0;
            // The factor depends only on SpecNumInGroup, so the same load yields a different
            // strength in the six-specimen and three-specimen layouts.
            if (_specnumingroup)
            {
                tmp = Convert.ToDecimal(0.20006041824631035);

            }
            else
            {
                tmp = Convert.ToDecimal(0.270081564632519);
            }

            // Each load is converted independently, and a missing load clears its strength, so no
            // stale value survives a cleared input.
            if (entry.LimitLoad1 != null)
            {
                entry.CmprStrth1 = (entry.LimitLoad1.Value * tmp).RoundNumeric(1);
            }
            else
            {
                entry.CmprStrth1 = null;
            }

            if (entry.LimitLoad2 != null)
            {
                entry.CmprStrth2 = (entry.LimitLoad2.Value * tmp).RoundNumeric(1);
            }
            else
            {
                entry.CmprStrth2 = null;
            }

            if (entry.LimitLoad3 != null)
            {
                entry.CmprStrth3 = (entry.LimitLoad3.Value * tmp).RoundNumeric(1);
            }
            else
            {
                entry.CmprStrth3 = null;
            }

            if (entry.LimitLoad4 != null)
            {
                entry.CmprStrth4 = (entry.LimitLoad4.Value * tmp).RoundNumeric(1);
            }
            else
            {
                entry.CmprStrth4 = null;
            }


            if (entry.LimitLoad5 != null)
            {
                entry.CmprStrth5 = (entry.LimitLoad5.Value * tmp).RoundNumeric(1);
            }
            else
            {
                entry.CmprStrth5 = null;
            }

            if (entry.LimitLoad6 != null)
            {
                entry.CmprStrth6 = (entry.LimitLoad6.Value * tmp).RoundNumeric(1);
            }
            else
            {
                entry.CmprStrth6 = null;
            }

            // Six-specimen layout: a plain mean of whichever strengths are present, with no
            // outlier rejection and no label. For example, 4.0, 4.2 and 4.4 with the rest empty
            // give count 3 and 12.6 / 3 = 4.2 before rounding.
            if (_specnumingroup)
            {
                decimal?[] arrCmprStrth = new decimal?[] { entry.CmprStrth1, entry.CmprStrth2, entry.CmprStrth3, entry.CmprStrth4, entry.CmprStrth5, entry.CmprStrth6 };

                int count = arrCmprStrth.Count(p => p != null);
                if (count > 0)
                {
                    decimal sum = 0;
                    foreach (decimal? item in arrCmprStrth)
                    {
                        if (item != null)
                        {
                            sum += (decimal)item;
                        }
                    }

                    entry.AvgCmprStrth = (sum / count).RoundNumeric(1);
                }
                else
                {
                    entry.AvgCmprStrth = null;
                }

                //是否平均值改化
                entry.AvgCmprStrthProp = null;
            }
            else
            if (entry.CmprStrth1 != null && entry.CmprStrth2 != null && entry.CmprStrth3 != null)
            {
                // Three-specimen layout, reached only when strengths 1-3 are all present.
                // Strengths 4-6 are still computed above but play no part here.
                decimal[] StrthArray = new decimal[] { (decimal)entry.CmprStrth1, (decimal)entry.CmprStrth2, (decimal)entry.CmprStrth3 };

                // Sorting puts the median in StrthArray[1], and each neighbour's gap is compared
                // with 15% of that median.
                Array.Sort(StrthArray);

                decimal difference1 = StrthArray[2] - StrthArray[1];
                decimal difference2 = StrthArray[1] - StrthArray[0];
                decimal Tenper = StrthArray[1] * (decimal)0.15;
                // If both gaps exceed the limit there is no result; if exactly one does, the
                // median is reported as 中值; otherwise the rounded mean is reported as 平均值.
                // Example: 3.9, 4.0, 5.0 give limit 0.6 and gaps 1.0 and 0.1, so 4.0 as 中值. 3.9,
                // 4.0, 4.2 give gaps 0.2 and 0.1, so 12.1 / 3 rounded, as 平均值. 3.0, 4.0, 5.0 give
                // gaps 1.0 and 1.0, so null.
                if (difference1 > Tenper)
                {
                    if (difference2 > Tenper)
                    {
                        entry.AvgCmprStrth = null;

                        //是否平均值改化
                        entry.AvgCmprStrthProp = null;
                    }
                    else
                    {
                        entry.AvgCmprStrth = StrthArray[1];

                        //是否平均值改化
                        entry.AvgCmprStrthProp = "中值";
                    }
                }
                else
                {
                    if (difference2 > Tenper)
                    {
                        entry.AvgCmprStrth = StrthArray[1];

                        //是否平均值改化
                        entry.AvgCmprStrthProp = "中值";
                    }
                    else
                    {
                        entry.AvgCmprStrth = ((StrthArray[0] + StrthArray[1] + StrthArray[2]) / 3).RoundNumeric(1);

                        //是否平均值改化
                        entry.AvgCmprStrthProp = "平均值";
                    }
                }
            }
            else
            {
                // If any of the first three strengths is missing in the three-specimen layout,
                // both the result and its label are cleared.
                entry.AvgCmprStrth = null;

                //是否平均值改化
                entry.AvgCmprStrthProp = null;
            }
            // The zero check keeps the division from failing. Example: an average of 4.0 against a
            // design strength of 5.0 gives 4.0 * 100 / 5.0 = 80 before rounding.
            if (this.dDesignStrth != null && entry.AvgCmprStrth != null && this.dDesignStrth != 0)
            {
                entry.PctOfDesignStrth = ((decimal)entry.AvgCmprStrth * 100 / (decimal)this.dDesignStrth).RoundNumeric(1);
            }
            else
            {
                entry.PctOfDesignStrth = null;
            }
            if (this.RefreshData != null)
            {
                this.RefreshData();
            }
        }

        private void GetDesignStrth()
        {
            // Null, empty and single-character text all leave the parsed strength null.
            if (_designstrth != null && _designstrth != string.Empty)
            {
                // The first character of the design strength text is dropped before parsing. Text
                // that is not numeric after that character leaves the strength null.
                decimal parsed;
                if (_designstrth.Length > 1 && decimal.TryParse(_designstrth.Remove(0, 1), out parsed))
                {
                    this.dDesignStrth = parsed;
                }
                else
                {
                    this.dDesignStrth = null;
                }
            }
            else
            {
                this.dDesignStrth = null;
            }

        }

        #region 成员属性
        private List<Test050103DetailEntry> list;
        /// <summary>
        /// 修改：由于本个类派生于其他的试验，而其他试验存在多个从表，故修改为list，需修改父类的代码
        /// </summary>
        public List<Test050103DetailEntry> DataList
        {
            get { return list; }
            set
            {
                list = value;
                // Points each row's Calcs delegate at this instance's MyCalcs, so edits inside a
                // row recompute it here. Only rows present at assignment are wired; rows added to
                // the list later get no callback from this setter.
                foreach (var item in list)
                {
                    item.Calcs = new Test050103DetailEntry.MyCalc(MyCalcs);
                }
            }
        }
        #endregion

        #region 公共方法  

        /// <summary>
        /// Despite its name, returns true when the row holds data. The first public property
        /// outside the skip list with a non-null value ends the scan with true, and false means
        /// every such property is null. A property of a non-nullable value type boxes to a non-null
        /// object, so it always counts as data.
        /// </summary>
        public bool IsNullObject(Test050103DetailEntry obj)
        {
            Type type = obj.GetType();
            foreach (PropertyInfo oneinfo in type.GetProperties())
            {
                // The listed properties are ignored by name, so a row with only these filled still
                // reports false.
                if (oneinfo.Name == "Age" || oneinfo.Name == "SpecTestDate" || oneinfo.Name == "FormDate"
                    || oneinfo.Name == "IsInRead" || oneinfo.Name == "SpecGroupCode" || oneinfo.Name == "Len1"
                    || oneinfo.Name == "Width1" || oneinfo.Name == "Len2" || oneinfo.Name == "Width2"
                    || oneinfo.Name == "Len3" || oneinfo.Name == "Width3" || oneinfo.Name == "Area1"
                    || oneinfo.Name == "Area2" || oneinfo.Name == "Area3")
                {
                    continue;
                }
                object value = oneinfo.GetValue(obj, null);
                if (value != null)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
