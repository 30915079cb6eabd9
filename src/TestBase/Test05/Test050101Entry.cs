/*
 * Turns three limit loads on each detail row into strengths, then reduces them to one
 * representative value, its label and a percentage of the design strength. Setting SpecSize picks
 * an area and a coefficient, and setting DesignStrth parses a numeric strength; each set reruns
 * MyCalcs over every row in DataList. Assigning DataList gives each row a delegate bound back to
 * MyCalcs. IsNeedAdd uses reflection to decide whether a row holds any value outside a fixed list
 * of excluded properties.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Utlity;

namespace Entry.TestBase.Test05
{
    /// <summary>
    /// JT050101:劈裂抗拉试验
    /// </summary>
    [Serializable]
    public class Test050101Entry : BaseEntry
    {
        /// <summary>
        /// User定义方法
        /// </summary>
        [NonSerialized]
        public Test050101EntryRefreshData RefreshData;
        private string _designstrth;
        private string _specsize;
        /// <summary>
        /// Every assignment goes through OnValueChanged, even when the value is unchanged, so the
        /// parsed strength and all row results are recomputed on each set.
        /// </summary>
        public string DesignStrth
        {
            get { return _designstrth; }
            set { _designstrth = value; OnValueChanged("DesignStrth"); }
        }
        public string SpecSize
        {
            get { return _specsize; }
            set { _specsize = value; OnValueChanged("SpecSize"); }
        }
        public Test050101Entry()
        { }


        /// <summary>
        /// RefreshData is marked NonSerialized, so an instance restored from serialization has no
        /// callback until one is assigned again.
        /// </summary>
        public Test050101Entry(Test050101EntryRefreshData refreshData)
            : this()
        {
            RefreshData = refreshData;
        }

        /// <summary>
        /// Cached inputs for MyCalcs, filled by OnValueChanged: area and coefficient from SpecSize,
        /// strength from DesignStrth. A null value blocks the part of the calculation that needs
        /// it.
        /// </summary>
        private System.Nullable<decimal> dCompArea = null;
        private System.Nullable<decimal> dCoef = null;
        private System.Nullable<decimal> dStrength = null;
        private List<Test050101DetailEntry> list;
        /// <summary> 明细列表 </summary>
        public List<Test050101DetailEntry> DataList
        {
            get { return list; }
            set
            {
                // Only rows already in the list at assignment receive the delegate; rows added to
                // the list later get none.
                list = value;
                foreach (Test050101DetailEntry entry in list)
                {
                    entry.Calcs = new Test050101DetailEntry.MyCalc(MyCalcs);
                }
            }
        }
        /// <summary> 值更改联动 </summary>
        public void OnValueChanged(string propertyName)
        {
            switch (propertyName)
            {
                case "SpecSize":
                    if (_specsize != null)
                    {
                        switch (_specsize)
                        {
                            // Only these three exact texts are recognised, for example
                            // "100×100×100" gives area 10000 and coefficient 0.95; any other text
                            // clears both values.
                            case "100×100×100":
                                dCompArea = 100 * 100;
                                dCoef = new decimal(0.95);
                                break;
                            case "150×150×150":
                                dCompArea = 150 * 150;
                                dCoef = 1;
                                break;
                            case "200×200×200":
                                dCompArea = 200 * 200;
                                dCoef = new decimal(1.05);
                                break;
                            default:
                                dCompArea = null;
                                dCoef = null;
                                break;
                        }
                    }
                    else
                    {
                        dCompArea = null;
                        dCoef = null;
                    }
                    // All rows are recomputed with the new size, and then RefreshData is called
                    // once; only this branch calls it.
                    if (DataList != null)
                    {
                        foreach (Test050101DetailEntry item in DataList)
                        {
                            MyCalcs(item);
                        }
                    }
                    if (RefreshData != null)
                    {
                        RefreshData();
                    }
                    break;
                case "DesignStrth":
                    if (_designstrth != null && _designstrth != string.Empty)
                    {
                        // Strips one leading character and parses the remainder. A one-character
                        // value or a non-numeric remainder leaves the strength null.
                        decimal parsed;
                        if (_designstrth.Length > 1 && decimal.TryParse(_designstrth.Remove(0, 1), out parsed))
                        {
                            dStrength = parsed;
                        }
                        else
                        {
                            dStrength = null;
                        }
                    }
                    else
                    {
                        dStrength = null;
                    }
                    // A design strength change recomputes every row but does not call RefreshData.
                    if (DataList != null)
                    {
                        foreach (Test050101DetailEntry item in DataList)
                        {
                            MyCalcs(item);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 计算试样劈裂抗拉强度（MPa）计算
        /// </summary>
        /// <param name="entry"></param>
        public void MyCalcs(Test050101DetailEntry entry)
        {
            // If either size-derived value is null, the three strengths are left as they were, yet
            // the averaging below still runs on them.
            if (dCoef != null && dCompArea != null)
            {
                if (entry.LimitLoad1 != null && dCompArea.Value != 0)
                {
                    // Example: size 150 (area 22500, coefficient 1) with a load of 225 gives 225 ×
                    // 1000 × 1 / 22500 = 10.0, passed to DataConvert.RoundNumeric with 1 digit.
                    entry.CmprStrth1 = DataConvert.RoundNumeric(entry.LimitLoad1.Value * 1000m * dCoef.Value / dCompArea.Value, 1);

                }
                else
                {
                    entry.CmprStrth1 = null;
                }
                if (entry.LimitLoad2 != null && dCompArea.Value != 0)
                {
                    entry.CmprStrth2 = DataConvert.RoundNumeric(entry.LimitLoad2.Value * 1000m * dCoef.Value / dCompArea.Value, 1);

                }
                else
                {
                    entry.CmprStrth2 = null;
                }
                if (entry.LimitLoad3 != null && dCompArea.Value != 0)
                {
                    entry.CmprStrth3 = DataConvert.RoundNumeric(entry.LimitLoad3.Value * 1000m * dCoef.Value / dCompArea.Value, 1);

                }
                else
                {
                    entry.CmprStrth3 = null;
                }
            }
            // All three strengths are required; if any is null, the representative value, its
            // label and the percentage are cleared.
            if (entry.CmprStrth1 != null && entry.CmprStrth2 != null && entry.CmprStrth3 != null)
            {
                decimal[] dTemps = new decimal[] { entry.CmprStrth1.Value, entry.CmprStrth2.Value, entry.CmprStrth3.Value };
                Array.Sort(dTemps);
                decimal big = dTemps[2];
                decimal small = dTemps[0];
                decimal mid = dTemps[1];
                decimal fs_fms = big - mid;
                decimal fms_fxs = mid - small;
                // Each gap between neighbours in sorted order is tested against 15% of the middle
                // value, and a gap equal to the limit counts as within it. If both gaps are too
                // large there is no result. If exactly one is too large, the middle value is used
                // with the label "中值". If neither is, the mean is used with "平均值". Example: 10.0,
                // 11.0 and 13.0 give a limit of 1.65 and gaps of 2.0 and 1.0, so the result is
                // 11.0.
                decimal temp = mid * new decimal(0.15);
                if (fs_fms > temp)
                {
                    if (fms_fxs > temp)
                    {
                        entry.AvgCmprStrth = null;
                        entry.AvgCmprStrthProp = null;
                    }
                    else
                    {
                        entry.AvgCmprStrth = mid;
                        entry.AvgCmprStrthProp = "中值";
                    }
                }
                else
                {
                    if (fms_fxs > temp)
                    {
                        entry.AvgCmprStrth = mid;
                        entry.AvgCmprStrthProp = "中值";
                    }
                    else
                    {
                        // Example: 10.0, 10.5 and 11.0 give a limit of 1.575 and gaps of 0.5 each,
                        // so the mean 10.5 is used.
                        entry.AvgCmprStrth = DataConvert.RoundNumeric((big + mid + small) / 3, 1);
                        entry.AvgCmprStrthProp = "平均值";
                    }
                }
                if (dStrength != null && entry.AvgCmprStrth != null && dStrength.Value != 0)
                {
                    // Example: a representative value of 10.5 against a design strength of 30
                    // gives 10.5 × 100 / 30 = 35, rounded to 2 digits.
                    entry.PctOfDesignStrth = DataConvert.RoundNumeric(entry.AvgCmprStrth.Value * 100 / dStrength.Value, 2);
                }
                else
                {
                    entry.PctOfDesignStrth = null;
                }
            }
            else
            {
                entry.AvgCmprStrth = null;
                entry.AvgCmprStrthProp = null;
                entry.PctOfDesignStrth = null;
            }
        }

        /// <summary>
        /// 判断集合中的元素是否可以添加至数据库
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool IsNeedAdd(Test050101DetailEntry obj)
        {
            // The runtime type is used, so every public property of the row is examined. The named
            // properties are skipped. The first remaining property whose value is non-null and has
            // non-empty ToString text makes the method return true; otherwise it returns false.
            Type type = obj.GetType();
            foreach (PropertyInfo pro in type.GetProperties())
            {
                if (pro.Name == "Age" || pro.Name == "SpecTestDate" || pro.Name == "FormDate" || pro.Name == "IsInRead" || pro.Name == "SpecGroupID" ||
                    pro.Name == "Len1" || pro.Name == "Width1" || pro.Name == "Len2" || pro.Name == "Width2" || pro.Name == "Len3" || pro.Name == "Width3" ||
                    pro.Name == "Area1" || pro.Name == "Area2" || pro.Name == "Area3"
                    )
                {

                }
                else
                {
                    object str = pro.GetValue(obj, null);
                    if (str != null && str.ToString() != string.Empty)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
