/*
 * One detail row that holds up to ten readings and a permitted limit, and derives from them an
 * average, a count of readings over the limit and a pass percentage. Every setter except Num
 * passes its own name to OnValueChangedCals. A change to a reading or to the limit recomputes
 * AvgValue (which also sets Num) and Fail, and those setters re-enter the handler to recompute
 * PctPass. CheckIsNull reports a row that has neither a stake nor any readings.
 */
using System;

namespace Entry.TestBase.Test14
{
    [Serializable]
    public class Test140301DetailEntry : BaseEntry
    {
        /// <summary>
        /// 序号
        /// </summary>
        private Int32 _num = 0;
        /// <summary>
        /// Count of non-null readings, written by GetAvgValue; its setter triggers no
        /// recalculation, and 0 means there are no readings, so PctPass stays null.
        /// </summary>
        public Int32 Num
        { 
            get { return _num; } 
            set { _num = value; } 
        }
        
        /// <summary>
        /// 容许误差
        /// </summary>		
        private Decimal? _permitdevi;
        /// <summary>
        /// Changing the limit reruns the average and the failure count, since Fail depends on it.
        /// </summary>
        public Decimal? PermitDevi
        {
            get { return _permitdevi; }
            set
            {
                _permitdevi = value;
                OnValueChangedCals("PermitDevi");
            }
        }
        
        /// <summary>
        /// 试验次数
        /// </summary>		
        private Int32? _testserial;
        public Int32? TestSerial
        {
            get { return _testserial; }
            set 
            {
                _testserial = value;
                OnValueChangedCals("TestSerial");
            }
        }
        
        /// <summary>
        /// 桩号
        /// </summary>		
        private String _stake;
        public String Stake
        {
            get { return _stake; }
            set
            {
                _stake = value;
                OnValueChangedCals("Stake");
            }
        }
        
        /// <summary>
        /// 弯沉值1
        /// </summary>		
        private Decimal? _actualvalue1;
        /// <summary>
        /// Each of the ten reading setters passes its own name to OnValueChangedCals, which then
        /// recomputes AvgValue, Num, Fail and PctPass.
        /// </summary>
        public Decimal? ActualValue1
        {
            get { return _actualvalue1; }
            set
            {
                _actualvalue1 = value;
                OnValueChangedCals("ActualValue1");
            }
        }
        
        /// <summary>
        /// 弯沉值2
        /// </summary>		
        private Decimal? _actualvalue2;
        public Decimal? ActualValue2
        {
            get { return _actualvalue2; }
            set
            {
                _actualvalue2 = value;
                OnValueChangedCals("ActualValue2");
            }
        }

        /// <summary>
        /// 弯沉值3
        /// </summary>		
        private Decimal? _actualvalue3;
        public Decimal? ActualValue3
        {
            get { return _actualvalue3; }
            set
            {
                _actualvalue3 = value;
                OnValueChangedCals("ActualValue3");
            }
        }
        
        /// <summary>
        /// 弯沉值4
        /// </summary>		
        private Decimal? _actualvalue4;
        public Decimal? ActualValue4
        {
            get { return _actualvalue4; }
            set
            {
                _actualvalue4 = value;
                OnValueChangedCals("ActualValue4");
            }
        }
        
        /// <summary>
        /// 弯沉值5
        /// </summary>		
        private Decimal? _actualvalue5;
        public Decimal? ActualValue5
        {
            get { return _actualvalue5; }
            set
            {
                _actualvalue5 = value;
                OnValueChangedCals("ActualValue5");
            }
        }
        
        /// <summary>
        /// 弯沉值6
        /// </summary>		
        private Decimal? _actualvalue6;
        public Decimal? ActualValue6
        {
            get { return _actualvalue6; }
            set
            {
                _actualvalue6 = value;
                OnValueChangedCals("ActualValue6");
            }
        }
        
        /// <summary>
        /// 弯沉值7
        /// </summary>		
        private Decimal? _actualvalue7;
        public Decimal? ActualValue7
        {
            get { return _actualvalue7; }
            set
            {
                _actualvalue7 = value;
                OnValueChangedCals("ActualValue7");
            }
        }
        
        /// <summary>
        /// 弯沉值8
        /// </summary>		
        private Decimal? _actualvalue8;
        public Decimal? ActualValue8
        {
            get { return _actualvalue8; }
            set
            {
                _actualvalue8 = value;
                OnValueChangedCals("ActualValue8");
            }
        }
        
        /// <summary>
        /// 弯沉值9
        /// </summary>		
        private Decimal? _actualvalue9;
        public Decimal? ActualValue9
        {
            get { return _actualvalue9; }
            set
            {
                _actualvalue9 = value;
                OnValueChangedCals("ActualValue9");
            }
        }
        
        /// <summary>
        /// 弯沉值10
        /// </summary>		
        private Decimal? _actualvalue10;
        public Decimal? ActualValue10
        {
            get { return _actualvalue10; }
            set
            {
                _actualvalue10 = value;
                OnValueChangedCals("ActualValue10");
            }
        }
        
        /// <summary>
        /// 评定值
        /// </summary>		
        private Decimal? _avgvalue;
        /// <summary>
        /// Writing here also reaches the Fail/AvgValue branch of OnValueChangedCals, which
        /// refreshes PctPass.
        /// </summary>
        public Decimal? AvgValue
        {
            get { return _avgvalue; }
            set
            {
                _avgvalue = value;
                OnValueChangedCals("AvgValue");
            }
        }
        
        /// <summary>
        /// 破坏个数
        /// </summary>		
        private Int32? _fail;
        public Int32? Fail
        {
            get { return _fail; }
            set
            {
                _fail = value;
                OnValueChangedCals("Fail");
            }
        }
        
        /// <summary>
        /// 合格率
        /// </summary>		
        private Decimal? _pctpass;
        public Decimal? PctPass
        {
            get { return _pctpass; }
            set
            {
                _pctpass = value;
                OnValueChangedCals("PctPass");
            }
        }

        /// <summary>
        /// Base handling runs first. The recalculation then cascades: setting AvgValue re-enters
        /// this method and recomputes PctPass with the old Fail, then SetFailNum sets Fail, which
        /// re-enters again and recomputes PctPass with the new count.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            // Only changes to readings and to the limit trigger recomputation; TestSerial and
            // Stake changes only reach the base handler.
            if (propertyName == "ActualValue1" || propertyName == "ActualValue2" || propertyName == "ActualValue3" || propertyName == "ActualValue4" || propertyName == "ActualValue5" || propertyName == "ActualValue6" || propertyName == "ActualValue7" || propertyName == "ActualValue8" || propertyName == "ActualValue9" || propertyName == "ActualValue10" || propertyName == "PermitDevi")
            {
                // GetAvgValue updates Num before AvgValue is assigned, so the PctPass computed
                // during that assignment already sees the new count.
                AvgValue = GetAvgValue(ActualValue1,ActualValue2,ActualValue3,ActualValue4,ActualValue5,ActualValue6,ActualValue7,ActualValue8,ActualValue9,ActualValue10,1);
                SetFailNum();
            }
            if (propertyName == "Fail" || propertyName == "AvgValue")
            {
                // A Num of 0 would divide by zero in GetPctPass, so rows without readings get a
                // null pass rate.
                if (this.Fail != null && Num != 0)
                {
                    PctPass = Utlity.DataConvert.RoundNumeric(GetPctPass(this.Num, this.Fail.Value), 0);
                }
                else
                {
                    PctPass = null;
                }
            }
        }

        /// <summary>
        /// Pass rate as the percentage of readings not over the limit: with 8 readings and 2
        /// failures, (8-2)/8*100 = 75, which the caller rounds to 0 decimals. It is a public static
        /// field, so reassigning it changes the calculation for every row.
        /// </summary>
        public static Func<int, decimal, decimal> GetPctPass = delegate(int arg1, decimal arg2)
        { 
            return (arg1-arg2)/arg1*100;
        };

        private static Func<int, decimal, decimal> avt;

        /// <summary>
        /// Sums only the non-null arguments and divides by how many there were. For example, 30, 40
        /// and 50 with the rest null give 120/3 = 40.0 at len 1. The len parameter is the rounding
        /// precision.
        /// </summary>
        private Decimal? GetAvgValue(Decimal? exp1, Decimal? exp2, Decimal? exp3, Decimal? exp4, Decimal? exp5, Decimal? exp6, Decimal? exp7, Decimal? exp8, Decimal? exp9, Decimal? exp10, int len)
        {
            Decimal? result = 0;
            int n = 0;
            if (exp1 != null)
            {
                result += exp1.Value;
                n++;
            }
            if (exp2 != null)
            {
                result += exp2.Value;
                n++;
            }
            if (exp3 != null)
            {
                result += exp3.Value;
                n++;
            }
            if (exp4 != null)
            {
                result += exp4.Value;
                n++;
            }
            if (exp5 != null)
            {
                result += exp5.Value;
                n++;
            }
            if (exp6 != null)
            {
                result += exp6.Value;
                n++;
            }
            if (exp7 != null)
            {
                result += exp7.Value;
                n++;
            }
            if (exp8 != null)
            {
                result += exp8.Value;
                n++;
            }
            if (exp9 != null)
            {
                result += exp9.Value;
                n++;
            }
            if (exp10 != null)
            {
                result += exp10.Value;
                n++;
            }
            Num = n;
            // An n of 0 means all ten were null, so the mean is null rather than a division by
            // zero; a nonzero n whose values sum to 0 still returns 0.
            if (result == 0 && n == 0)
            {
                return null;
            }
            return Utlity.DataConvert.RoundNumeric((Convert.ToDecimal((result / n))), len);
        }

        /// <summary>
        /// A reading counts as failed only when it is strictly greater than PermitDevi, so a
        /// reading equal to the limit passes. While PermitDevi is null every lifted comparison is
        /// false, so Fail is 0 for rows with readings. With no readings at all, Fail becomes null.
        /// </summary>
        public void SetFailNum()
        {
            if (ActualValue1 == null && ActualValue2 == null && ActualValue3 == null && ActualValue4 == null && ActualValue5 == null && ActualValue6 == null && ActualValue7 == null && ActualValue8 == null && ActualValue9 == null && ActualValue10 == null)
            {
                Fail = null;
            }
            else
            {
                int n = 0;
                if (ActualValue1 != null && ActualValue1 > PermitDevi)
                {
                    n++;
                }
                if (ActualValue2 != null && ActualValue2 > PermitDevi)
                {
                    n++;
                }
                if (ActualValue3 != null && ActualValue3 > PermitDevi)
                {
                    n++;
                }
                if (ActualValue4 != null && ActualValue4 > PermitDevi)
                {
                    n++;
                }
                if (ActualValue5 != null && ActualValue5 > PermitDevi)
                {
                    n++;
                }
                if (ActualValue6 != null && ActualValue6 > PermitDevi)
                {
                    n++;
                }
                if (ActualValue7 != null && ActualValue7 > PermitDevi)
                {
                    n++;
                }
                if (ActualValue8 != null && ActualValue8 > PermitDevi)
                {
                    n++;
                }
                if (ActualValue9 != null && ActualValue9 > PermitDevi)
                {
                    n++;
                }
                if (ActualValue10 != null && ActualValue10 > PermitDevi)
                {
                    n++;
                }
                Fail = n;
            }
        }

        /// <summary>
        /// True only when the stake is null or empty and all ten readings are null; PermitDevi and
        /// the derived fields are not checked.
        /// </summary>
        public bool CheckIsNull()
        {
            if (string.IsNullOrEmpty(this.Stake) && this.ActualValue1 == null && this.ActualValue2 == null && this.ActualValue3 == null && this.ActualValue4 == null && this.ActualValue5 == null && this.ActualValue6 == null && this.ActualValue7 == null && this.ActualValue8 == null && this.ActualValue9 == null && this.ActualValue10 == null)
            {
                return true;
            }
            return false;
        }
    }
}
