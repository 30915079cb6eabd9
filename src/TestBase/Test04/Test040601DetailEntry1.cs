/*
 * Holds one group of abrasion test rows (Test040601DetailEntry11), tracking weights before
 * abrasion and after 7, 14, 21 and 28 revolutions. When a row's ColAvg1 event fires with a column
 * index from 0 to 4, that column is averaged over all rows into the matching PAvgL property. When
 * OnValueChangedCals receives a PAvgL name, it computes the matching PSt values as (L0 - Ln) * 100
 * / 250, rounded to three decimals. A PSt name raises ColAvg with 1–4 for the revolution step.
 * Only the P-prefixed setters notify; the plain properties share their fields silently.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test04
{
    ///<summary>  
    /// 人造板表面甲醛散發量及有害物質限量-耐磨
    ///</summary>  
    [Serializable()]
    public class Test040601DetailEntry1 : BaseEntry
    {
        #region 常量
        /// <summary>
        /// 試驗記錄詳情記錄數目
        /// </summary>
        public const int DETAIL_COUNT = 3;
        #endregion

        #region 屬性
        private Nullable<int> _groupserial;
        /// <summary>
        /// 組序號
        /// </summary> 
        public Nullable<int> GroupSerial
        {
            get { return _groupserial; }
            set { _groupserial = value; }
        }

        /// <summary>
        /// Both AvgL0 and PAvgL0 use this field; the same pairing holds for each average and each
        /// St field below.
        /// </summary>
        private Nullable<decimal> _avgl0;
        /// <summary>
        /// 耐磨前平均重量
        /// </summary> 
        public Nullable<decimal> AvgL0
        {
            get { return _avgl0; }
            set { _avgl0 = value; }
        }
        private Nullable<decimal> _avgl7;
        /// <summary>
        /// 耐磨7轉后平均重量
        /// </summary>
        public Nullable<decimal> AvgL7
        {
            get { return _avgl7; }
            set { _avgl7 = value; }
        }
        private Nullable<decimal> _avgl14;
        /// <summary>
        /// 耐磨14轉后平均重量
        /// </summary>
        public Nullable<decimal> AvgL14
        {
            get { return _avgl14; }
            set { _avgl14 = value; }
        }
        private Nullable<decimal> _avgl21;
        /// <summary>
        /// 耐磨21轉后平均重量
        /// </summary>
        public Nullable<decimal> AvgL21
        {
            get { return _avgl21; }
            set { _avgl21 = value; }
        }
        private Nullable<decimal> _avgl28;
        /// <summary>
        /// 耐磨28轉后平均重量
        /// </summary>
        public Nullable<decimal> AvgL28
        {
            get { return _avgl28; }
            set { _avgl28 = value; }
        }

        /// <summary>
        /// St values are results: OnValueChangedCals sets them from the averages.
        /// </summary>
        private Nullable<decimal> _st7;
        /// <summary>
        /// 耐磨7轉后單位面積磨耗質量
        /// </summary>
        public Nullable<decimal> St7
        {
            get { return _st7; }
            set { _st7 = value; }
        }
        private Nullable<decimal> _st14;
        /// <summary>
        /// 耐磨14轉后單位面積磨耗質量
        /// </summary> 
        public Nullable<decimal> St14
        {
            get { return _st14; }
            set { _st14 = value; }
        }
        private Nullable<decimal> _st21;
        /// <summary>
        /// 耐磨21轉后單位面積磨耗質量
        /// </summary>
        public Nullable<decimal> St21
        {
            get { return _st21; }
            set { _st21 = value; }
        }
        private Nullable<decimal> _st28;
        /// <summary>
        /// 耐磨28轉后單位面積磨耗質量
        /// </summary>
        public Nullable<decimal> St28
        {
            get { return _st28; }
            set { _st28 = value; }
        }

        /// <summary>
        /// 耐磨前平均重量
        /// </summary> 
        public Nullable<decimal> PAvgL0
        {
            get { return _avgl0; }
            set { _avgl0 = value; OnPropertyChanged("PAvgL0"); }
        }
        /// <summary>
        /// 耐磨7轉后平均重量
        /// </summary>
        public Nullable<decimal> PAvgL7
        {
            get { return _avgl7; }
            set { _avgl7 = value; OnPropertyChanged("PAvgL7"); }
        }
        /// <summary>
        /// 耐磨14轉后平均重量
        /// </summary>
        public Nullable<decimal> PAvgL14
        {
            get { return _avgl14; }
            set { _avgl14 = value; OnPropertyChanged("PAvgL14"); }
        }
        /// <summary>
        /// 耐磨21轉后平均重量
        /// </summary>
        public Nullable<decimal> PAvgL21
        {
            get { return _avgl21; }
            set { _avgl21 = value; OnPropertyChanged("PAvgL21"); }
        }
        /// <summary>
        /// 耐磨28轉后平均重量
        /// </summary>
        public Nullable<decimal> PAvgL28
        {
            get { return _avgl28; }
            set { _avgl28 = value; OnPropertyChanged("PAvgL28"); }
        }

        /// <summary>
        /// 耐磨7轉后單位面積磨耗質量
        /// </summary>
        public Nullable<decimal> PSt7
        {
            get { return _st7; }
            set { _st7 = value; OnPropertyChanged("PSt7"); }
        }
        /// <summary>
        /// 耐磨14轉后單位面積磨耗質量
        /// </summary> 
        public Nullable<decimal> PSt14
        {
            get { return _st14; }
            set { _st14 = value; OnPropertyChanged("PSt14"); }
        }
        /// <summary>
        /// 耐磨21轉后單位面積磨耗質量
        /// </summary>
        public Nullable<decimal> PSt21
        {
            get { return _st21; }
            set { _st21 = value; OnPropertyChanged("PSt21"); }
        }
        /// <summary>
        /// 耐磨28轉后單位面積磨耗質量
        /// </summary>
        public Nullable<decimal> PSt28
        {
            get { return _st28; }
            set { _st28 = value; OnPropertyChanged("PSt28"); }
        }

        /// <summary>
        /// 試驗記錄詳情
        /// </summary>
        private List<Test040601DetailEntry11> detailEntry;
        /// <summary>
        /// 試驗記錄詳情
        /// </summary>
        public List<Test040601DetailEntry11> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }

        /// <summary>
        /// 耐磨每個周期計算完后聯動事件
        /// </summary>
        [field: NonSerialized]
        public event Test040601EntryColAvg ColAvg;
        #endregion

        public Test040601DetailEntry1()
        {
            // The row list starts empty. GroupSerial should be set before AddNewRow is called,
            // because it is copied into each row when the row is created.
            this.detailEntry = new List<Test040601DetailEntry11>();
        }

        /// <summary>
        /// 檢測值變化后聯動計算封裝方法
        /// </summary>
        /// <param name="propertyName"></param>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            //計算7轉、14轉、21轉、28轉數據
           
            if (propertyName == "PAvgL0" || propertyName == "PAvgL7")
            {
                // Example: PAvgL0 12.500 and PAvgL7 12.400 give 0.100 * 100 / 250 = 0.040.
                if (PAvgL0 == null || PAvgL7 == null)
                    PSt7 = null;
                else
                    PSt7 = DataConvert.RoundNumeric(GetmAbrasionUnitArea(PAvgL0.Value, PAvgL7.Value), 3);
            }
            if (propertyName == "PAvgL0" || propertyName == "PAvgL14")
            {
                if (PAvgL0 == null || PAvgL14 == null)
                    PSt14 = null;
                else
                    PSt14 = DataConvert.RoundNumeric(GetmAbrasionUnitArea(PAvgL0.Value, PAvgL14.Value), 3);
            }
            if (propertyName == "PAvgL0" || propertyName == "PAvgL21")
            {
                if (PAvgL0 == null || PAvgL21 == null)
                    PSt21 = null;
                else
                    PSt21 = DataConvert.RoundNumeric(GetmAbrasionUnitArea(PAvgL0.Value, PAvgL21.Value), 3);
            }
            if (propertyName == "PAvgL0" || propertyName == "PAvgL28")
            {
                if (PAvgL0 == null || PAvgL28 == null)
                    PSt28 = null;
                else
                    PSt28 = DataConvert.RoundNumeric(GetmAbrasionUnitArea(PAvgL0.Value, PAvgL28.Value), 3);
            }

            //刷新UI
           
            if (propertyName == "PSt7")
            {
                // The argument numbers the revolution step: 1 for 7, 2 for 14, 3 for 21 and 4 for
                // 28. These indexes start at 1, while ColAvg1 uses 0 for the pre-abrasion column.
                if (this.ColAvg != null)
                {
                    this.ColAvg(1);
                }
            }
            if (propertyName == "PSt14")
            {
                if (this.ColAvg != null)
                {
                    this.ColAvg(2);
                }
            }
            if (propertyName == "PSt21")
            {
                if (this.ColAvg != null)
                {
                    this.ColAvg(3);
                }
            }
            if (propertyName == "PSt28")
            {
                if (this.ColAvg != null)
                {
                    this.ColAvg(4);
                }
            }
        }

        /// <summary>
        /// 添加一個耐磨試驗記錄
        /// </summary>
        public void AddNewRow()
        {
            // Once the list reaches MAX_DETAIL, further calls return without adding a row or
            // raising RefreshData.
            if (DetailEntry.Count >= MAX_DETAIL)
                return;
            Test040601DetailEntry11 tEntry = new Test040601DetailEntry11();
            // Rows are numbered from 1 by the count at creation time, so the third row added gets
            // ReadTimes 3.
            tEntry.ReadTimes = DetailEntry.Count + 1;
            tEntry.GroupSerial = this.GroupSerial;
            // This wiring is what lets edits in a row call ColAvg1 to refresh the column averages;
            // rows added directly to DetailEntry lack it.
            tEntry.ColAvg1 += new Test040601EntryColAvg1(ColAvg1);
            DetailEntry.Add(tEntry); 

            if (this.RefreshData != null)
            {
                this.RefreshData();
            }
        }

        #region

        /// <summary>
        /// 計算當前行數據后回調跟新平均數
        /// </summary>
        /// <param name="value"></param>
        public void ColAvg1(int value)
        {
            List<Nullable<decimal>> lstTemp;
            Nullable<decimal> avg;

            // 0 selects L0, 1 selects L7, 2 selects L14, 3 selects L21 and 4 selects L28; any
            // other value is ignored.
            switch (value)
            {
                case 0:
                    lstTemp = DetailEntry.Select(o => o.PL0).ToList();
                     // Every row's value in the column goes to TestCalculate.GetAve; a null result
                     // clears the stored average.
                     avg = TestCalculate.GetAve(lstTemp);
                    if (avg != null)
                    {
                        // Assigning through the P property raises a notification whose name
                        // OnValueChangedCals checks when it recomputes the St values.
                        PAvgL0 = DataConvert.RoundNumeric(avg.Value, 3);
                    }
                    else
                    {
                        PAvgL0 = null;
                    }
                    break;
                case 1:
                    lstTemp = DetailEntry.Select(o => o.PL7).ToList();
                    avg = TestCalculate.GetAve(lstTemp);
                    if (avg != null)
                    {
                        PAvgL7 = DataConvert.RoundNumeric(avg.Value, 3);
                    }
                    else
                    {
                        PAvgL7 = null;
                    }
                    break;
                case 2:
                    lstTemp = DetailEntry.Select(o => o.PL14).ToList();
                    avg = TestCalculate.GetAve(lstTemp);
                    if (avg != null)
                    {
                        PAvgL14 = DataConvert.RoundNumeric(avg.Value, 3);
                    }
                    else
                    {
                        PAvgL14 = null;
                    }
                    break;
                case 3:
                    lstTemp = DetailEntry.Select(o => o.PL21).ToList();
                    avg = TestCalculate.GetAve(lstTemp);
                    if (avg != null)
                    {
                        PAvgL21 = DataConvert.RoundNumeric(avg.Value, 3);
                    }
                    else
                    {
                        PAvgL21 = null;
                    }
                    break;
                case 4:
                    lstTemp = DetailEntry.Select(o => o.PL28).ToList();
                    avg = TestCalculate.GetAve(lstTemp);
                    if (avg != null)
                    {
                        PAvgL28 = DataConvert.RoundNumeric(avg.Value, 3);
                    }
                    else
                    {
                        PAvgL28 = null;
                    }
                    break;
                default:
                    break;
            }
        }


        #endregion

        #region function
        /// <summary>
        /// 耐磨單位面積磨耗質量求法
        /// </summary>
        public static Func<decimal, decimal, decimal> GetmAbrasionUnitArea = delegate(decimal arg1, decimal arg2)
        {
            // Example: arg1 10.25 and arg2 10.00 give 0.25 * 100 / 250 = 0.1. A weight that rose
            // after abrasion gives a negative result.
            return (arg1 - arg2) * 100 / 250;
        };
        #endregion
    }
}
