/*
 * Holds the readings of one chloride ion titration row and derives its results from them. Each
 * value lives in one field reached by two properties: the plain one only stores it, while the
 * P-prefixed one also raises OnPropertyChanged. OnValueChangedCals recomputes the consumed volume,
 * the chloride equivalent concentration and the chloride content whenever PV, PConc, PV1 or PV2 is
 * named. It passes changes of PClEqui or PCL on to the SetValue callback so that a linked row can
 * follow.
 */
using System;

namespace Entry.TestBase.Test06
{
    /// <summary>
    /// 氯离子含量详细数据实体类
    /// </summary>
    [Serializable]
    public class Test060101DetailEntry8 : BaseEntry
    {
        #region 属性

        /// <summary>
        /// 如果关联了checkrow 那么在相关联的属性改变时，除了要Onpropertychanged外，还应该执行该委托。
        /// </summary>
        public Action<string> SetValue;

        /// <summary>
        /// Plain setters such as V store the value without any notice, whereas the P-prefixed twin
        /// of each value raises OnPropertyChanged with its own name.
        /// </summary>
        private decimal? _v;
        /// <summary>
        /// 试样体积
        /// </summary>
        public decimal? V
        {
            get { return _v; }
            set
            {
                _v = value;
            }
        }

        private decimal? _conc;
        /// <summary>
        /// 标准溶液的浓度
        /// </summary>
        public decimal? Conc
        {
            get { return _conc; }
            set
            {
                _conc = value;
            }
        }

        private decimal? _v1;
        /// <summary>
        /// 标准溶液加入前滴定管的终读数
        /// </summary>
        public decimal? V1
        {
            get { return _v1; }
            set
            {
                _v1 = value;
            }
        }

        private decimal? _v2;
        /// <summary>
        /// 标准溶液加入后滴定管的终读数
        /// </summary>
        public decimal? V2
        {
            get { return _v2; }
            set
            {
                _v2 = value;
            }
        }

        private decimal? _vcspt;
        /// <summary>
        /// 消耗标准溶液体积
        /// </summary>
        public decimal? Vcspt
        {
            get { return _vcspt; }
            set
            {
                _vcspt = value;
            }
        }

        private decimal? _clequi;
        /// <summary>
        /// 氯离子当量浓度
        /// </summary>
        public decimal? ClEqui
        {
            get { return _clequi; }
            set
            {
                _clequi = value;
            }
        }

        private decimal? _cl;
        /// <summary>
        /// 氯离子含量cl
        /// </summary>
        public decimal? CL
        {
            get { return _cl; }
            set
            {
                _cl = value;
            }
        }

        /// <summary>
        /// 试样体积
        /// </summary>
        public decimal? PV
        {
            get { return _v; }
            set
            {
                _v = value;
                OnPropertyChanged("PV");
            }
        }

        /// <summary>
        /// 标准溶液的浓度
        /// </summary>
        public decimal? PConc
        {
            get { return _conc; }
            set
            {
                _conc = value;
                OnPropertyChanged("PConc");
            }
        }

        /// <summary>
        /// 标准溶液加入前滴定管的终读数
        /// </summary>
        public decimal? PV1
        {
            get { return _v1; }
            set
            {
                _v1 = value;
                OnPropertyChanged("PV1");
            }
        }

        /// <summary>
        /// 标准溶液加入后滴定管的终读数
        /// </summary>
        public decimal? PV2
        {
            get { return _v2; }
            set
            {
                _v2 = value;
                OnPropertyChanged("PV2");
            }
        }

        /// <summary>
        /// 消耗标准溶液体积
        /// </summary>
        public decimal? PVcspt
        {
            get { return _vcspt; }
            set
            {
                _vcspt = value;
                OnPropertyChanged("PVcspt");
            }
        }

        /// <summary>
        /// 氯离子当量浓度
        /// </summary>
        public decimal? PClEqui
        {
            get { return _clequi; }
            set
            {
                _clequi = value;
                OnPropertyChanged("PClEqui");
            }
        }

        /// <summary>
        /// 氯离子含量cl
        /// </summary>
        public decimal? PCL
        {
            get { return _cl; }
            set
            {
                _cl = value;
                OnPropertyChanged("PCL");
            }
        }
        #endregion

        #region 计算函数

        /// <summary>
        /// 计算求消耗标准溶液体积。
        /// </summary>
        private Func<decimal, decimal, decimal> GetVcspt = (arg1, arg2) => Math.Abs(arg1 - arg2);

        /// <summary>
        /// 计算求氯离子当量浓度。
        /// </summary>
        private Func<decimal, decimal, decimal, decimal, decimal> GetCLEqui = (arg1, arg2, arg3, arg4) => arg1 * Math.Abs(arg2 - arg3) * 1000 / arg4;

        /// <summary>
        /// 计算求氯离子含量cl。
        /// </summary>
        private Func<decimal, decimal, decimal, decimal, decimal> GetCL = (arg1, arg2, arg3, arg4) => arg1 * Math.Abs(arg2 - arg3) * 35.5m * 1000 / arg4;
        #endregion

        /// <summary>
        /// 字段改变的时候检查是否要修改其它字段
        /// </summary>
        /// <param name="propertyName">改变的字段名</param>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // The base handling runs first, before any value here is recomputed.
                base.OnValueChangedCals(propertyName);
                if (propertyName == "PV1" || propertyName == "PV2")
                {
                    // Both burette readings are needed, and the difference is absolute, so their
                    // order does not matter: 12.50 and 5.00 give 7.500.
                    if (PV1 != null && PV2 != null)
                        PVcspt = Utlity.DataConvert.RoundNumeric(GetVcspt(PV1.Value, PV2.Value), 3);
                    else
                        PVcspt = null;
                }
                // This branch is separate from the one above, so one change to PV1 or PV2 updates
                // all three results in a single call.
                if (propertyName == "PV1" || propertyName == "PV2" || propertyName == "PConc" || propertyName == "PV")
                {
                    // PV is checked against zero because it is the divisor in both formulas.
                    if (PV1 != null && PV2 != null && PConc != null && PV != null && PV != 0)
                    {
                        // Example: PConc 0.02, PV1 5.00, PV2 12.50 and PV 50 give 0.02 × 7.5 ×
                        // 1000 / 50 = 3.0000.
                        PClEqui = Utlity.DataConvert.RoundNumeric(GetCLEqui(PConc.Value, PV1.Value, PV2.Value, PV.Value), 4);
                        // The same product is also multiplied by 35.5, so before rounding the
                        // content is 35.5 times the equivalent: the example above gives 106.5000.
                        PCL = Utlity.DataConvert.RoundNumeric(GetCL(PConc.Value, PV1.Value, PV2.Value, PV.Value), 4);
                    }
                    else
                    {
                        // A missing input or a zero PV clears both results instead of leaving the
                        // old values in place.
                        PClEqui = null;
                        PCL = null;
                    }
                }

                // Only changes to the results are passed on, together with the property name, so
                // the linked row knows which result changed.
                if (propertyName == "PClEqui" || propertyName == "PCL")
                {
                    // SetValue is optional, and without it the results stay on this row only.
                    if (SetValue != null) SetValue(propertyName);
                }

            }
            catch (Exception exc)
            {
                // Failures are logged with their message and stack trace and then rethrown to the
                // caller.
                Utlity.LogManage.GetInstance().WriteError(exc.Message + "\n" + exc.StackTrace);
                throw exc;
            }
        }
    }
}
