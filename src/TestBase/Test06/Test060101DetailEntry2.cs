/*
 * Stores one sample row as two property sets over shared fields. Plain properties only store.
 * P-prefixed setters store and then call OnPropertyChanged with their own name, except PIsContain,
 * which calls OnValueChangedCals directly. OnValueChangedCals derives PmSolid from the mass
 * inputs, choosing between two subtraction formulas by the PIsContain flag, and derives PSolidCont
 * from PmSolid and PV. Derived values are written back through their P-setters, so they report
 * their own change as well. The arithmetic lives in three Func fields, and each computed result is
 * passed through RoundNumeric.
 */
using System;

namespace Entry.TestBase.Test06
{
    /// <summary>
    /// 土的含水率
    /// </summary>
    [Serializable]
    public class Test060101DetailEntry2 : BaseEntry
    {

        /// <summary>
        /// 检测编号
        /// </summary>
        private int? _testserial;

        /// <summary>
        /// 土样体积
        /// </summary>
        private decimal? _v;

        /// <summary>
        /// 容器编号
        /// </summary>
        private string _containercode;

        /// <summary>
        /// 干燥前试样和容器质量
        /// </summary>
        private decimal? _mcontainer;

        /// <summary>
        /// 干燥后试样和容器质量
        /// </summary>
        private decimal? _mcontainersolid;

        /// <summary>
        /// 容器净重
        /// </summary>
        private decimal? _mnaco3;

        /// <summary>
        /// 干土重量
        /// </summary>
        private decimal? _mcontainersolidnaco3;

        /// <summary>
        /// 干土质量
        /// </summary>
        private decimal? _msolid;

        /// <summary>
        /// 含水量
        /// </summary>
        private decimal? _solidcont;
        /// <summary>
        /// 检测编号
        /// </summary>
        public int? TestSerial
        {
            get
            {
                return _testserial;
            }
            set
            {
                _testserial = value;
            }
        }

        /// <summary>
        /// 土样体积
        /// </summary>
        public decimal? V
        {
            get
            {
                return _v;
            }
            set
            {
                _v = value;
            }
        }

        /// <summary>
        /// 容器编号
        /// </summary>
        public string ContainerCode
        {
            get
            {
                return _containercode;
            }
            set
            {
                _containercode = value;
            }
        }

        /// <summary>
        /// 干燥前试样和容器质量
        /// </summary>
        public decimal? mContainer
        {
            get
            {
                return _mcontainer;
            }
            set
            {
                _mcontainer = value;
            }
        }
        /// <summary>
        /// 干燥后试样和容器质量
        /// </summary>
        public decimal? mContainerSolid
        {
            get
            {
                return _mcontainersolid;
            }
            set
            {
                _mcontainersolid = value;
            }
        }

        /// <summary>
        /// 容器净重
        /// </summary>
        public decimal? mNaCO3
        {
            get
            {
                return _mnaco3;
            }
            set
            {
                _mnaco3 = value;
            }
        }

        /// <summary>
        /// 干土重量
        /// </summary>
        public decimal? mContainerSolidNaCO3
        {
            get
            {
                return _mcontainersolidnaco3;
            }
            set
            {
                _mcontainersolidnaco3 = value;
            }
        }

        /// <summary>
        /// 干土质量
        /// </summary>
        public decimal? mSolid
        {
            get
            {
                return _msolid;
            }
            set
            {
                _msolid = value;
            }
        }

        /// <summary>
        /// 含水量
        /// </summary> 
        public decimal? SolidCont
        {
            get
            {
                return _solidcont;
            }
            set
            {
                _solidcont = value;
            }
        }



        /// <summary>
        /// 检测编号
        /// </summary>
        public int? PTestSerial
        {
            get
            {
                return _testserial;
            }
            set
            {
                _testserial = value;
                // Shares _testserial with TestSerial. This setter also reports the change by name.
                OnPropertyChanged("PTestSerial");
            }
        }

        /// <summary>
        /// 土样体积
        /// </summary>
        public decimal? PV
        {
            get
            {
                return _v;
            }
            set
            {
                _v = value;
                // PV is the divisor for PSolidCont and is checked against zero before use.
                OnPropertyChanged("PV");
            }
        }

        /// <summary>
        /// 容器编号
        /// </summary>
        public string PContainerCode
        {
            get
            {
                return _containercode;
            }
            set
            {
                _containercode = value;
                OnPropertyChanged("PContainerCode");
            }
        }

        /// <summary>
        /// 干燥前试样和容器质量
        /// </summary>
        public decimal? PmContainer
        {
            get
            {
                return _mcontainer;
            }
            set
            {
                _mcontainer = value;
                // PmContainer is subtracted in both PmSolid formulas, so it is needed whichever
                // PIsContain branch applies.
                OnPropertyChanged("PmContainer");
            }
        }
        /// <summary>
        /// 干燥后试样和容器质量
        /// </summary>
        public decimal? PmContainerSolid
        {
            get
            {
                return _mcontainersolid;
            }
            set
            {
                _mcontainersolid = value;
                // PmContainerSolid is used only when PIsContain is false.
                OnPropertyChanged("PmContainerSolid");
            }
        }
        /// <summary>
        /// 容器净重
        /// </summary>
        public decimal? PmNaCO3
        {
            get
            {
                return _mnaco3;
            }
            set
            {
                _mnaco3 = value;
                // PmNaCO3 is used only when PIsContain is true.
                OnPropertyChanged("PmNaCO3");
            }
        }

        /// <summary>
        /// 干土重量
        /// </summary>
        public decimal? PmContainerSolidNaCO3
        {
            get
            {
                return _mcontainersolidnaco3;
            }
            set
            {
                _mcontainersolidnaco3 = value;
                // PmContainerSolidNaCO3 is the starting value of the three-term formula used when
                // PIsContain is true.
                OnPropertyChanged("PmContainerSolidNaCO3");
            }
        }

        /// <summary>
        /// 干土质量
        /// </summary>
        public decimal? PmSolid
        {
            get
            {
                return _msolid;
            }
            set
            {
                _msolid = value;
                // Normally assigned by OnValueChangedCals, rounded to 4 digits. A value typed here
                // is replaced by the next calculation for one of the mass-input names or
                // PIsContain.
                OnPropertyChanged("PmSolid");
            }
        }

        /// <summary>
        /// 含水量
        /// </summary> 
        public decimal? PSolidCont
        {
            get
            {
                return _solidcont;
            }
            set
            {
                _solidcont = value;
                // Assigned rounded to 0 digits, or cleared when PmSolid or PV is missing or PV is
                // 0.
                OnPropertyChanged("PSolidCont");
            }
        }

        /// <summary>
        /// 含有砾孔时
        /// </summary>
        private bool _iscontain = false;

        /// <summary>
        /// 含有砾孔时
        /// </summary>
        public bool IsContain
        {
            get { return _iscontain; }
            // Shares _iscontain with PIsContain, but setting it here starts no recalculation.
            set { _iscontain = value; }
        }

        /// <summary>
        /// 含有砾孔时
        /// </summary>
        public bool PIsContain
        {
            get { return _iscontain; }
            set
            {
                _iscontain = value;
                // Unlike the other P-setters, this one calls OnValueChangedCals directly, so
                // switching the flag re-derives PmSolid with the other formula at once.
                OnValueChangedCals("PIsContain");
            }
        }



        /// <summary>
        /// 属性改变后，进行相关运算并赋值给实体属性，同时触发表体属性运算。
        /// </summary>
        /// <param name="propertyName">属性名</param>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // Base processing runs first, for every name.
                base.OnValueChangedCals(propertyName);
                // Any of these five names re-derives PmSolid. The flag decides which inputs are
                // needed.
                if (propertyName == "PIsContain" || propertyName == "PmContainerSolid" || propertyName == "PmContainer" || propertyName == "PmContainerSolidNaCO3" || propertyName == "PmNaCO3")
                {
                    if (!this.PIsContain)
                    {
                        // Flag false: PmContainerSolid minus PmContainer. For example, 150.5 −
                        // 100.2 = 50.3, then RoundNumeric with 4 digits.
                        if (this.PmContainerSolid != null && this.PmContainer != null)
                        {
                            this.PmSolid = Utlity.DataConvert.RoundNumeric(this.GetmSolid1(this.PmContainerSolid.Value, this.PmContainer.Value), 4);
                        }
                        else
                        {
                            // A missing input clears PmSolid instead of leaving a result from old
                            // inputs.
                            this.PmSolid = null;
                        }
                    }
                    else
                    {
                        if (this.PmContainerSolidNaCO3 != null && this.PmNaCO3 != null && this.PmContainer != null)
                        {
                            // Flag true: all three inputs are needed. For example,
                            // PmContainerSolidNaCO3 180, PmNaCO3 20 and PmContainer 100 give 180 −
                            // 20 − 100 = 60. PmContainerSolid is not read on this path.
                            this.PmSolid = Utlity.DataConvert.RoundNumeric(this.GetmSolid2(this.PmContainerSolidNaCO3.Value, this.PmNaCO3.Value, this.PmContainer.Value), 4);
                        }
                        else
                        {
                            // The same clearing rule applies to the three-input path.
                            this.PmSolid = null;
                        }
                    }
                }

                // A call for PIsContain or a mass input does not match here. PSolidCont follows a
                // new PmSolid only in a separate call naming PmSolid or PV.
                if (propertyName == "PmSolid" || propertyName == "PV")
                {
                    // The PV.Value != 0 test keeps GetSolidCont from dividing by zero. A zero PV
                    // clears PSolidCont, the same as a missing value.
                    if (this.PmSolid != null && this.PV != null && this.PV.Value != 0)
                    {
                        this.PSolidCont = Utlity.DataConvert.RoundNumeric(this.GetSolidCont(this.PmSolid.Value, this.PV.Value), 0);
                    }
                    else
                    {
                        this.PSolidCont = null;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace, then rethrows. The field written by the setter
                // that started the call keeps its new value.
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }

        }


        #region 计算属性
        /// <summary>
        /// 干前土重
        /// </summary>
        private Func<decimal, decimal, decimal> GetmSolid1 = (arg1, arg2) =>
        {
            // arg1 minus arg2, called with PmContainerSolid and PmContainer in that order.
            return arg1 - arg2;
        };

        /// <summary>
        /// 干前土重
        /// </summary>
        private Func<decimal, decimal, decimal, decimal> GetmSolid2 = (arg1, arg2, arg3) =>
        {
            // arg1 minus arg2 minus arg3, called with PmContainerSolidNaCO3, PmNaCO3 and
            // PmContainer in that order.
            return arg1 - arg2 - arg3;
        };

        /// <summary>
        /// 含水量
        /// </summary>
        private Func<decimal, decimal, decimal> GetSolidCont = (arg1, arg2) =>
        {
            // Computes arg1 × 1,000,000 / arg2. For example mSolid 2.5 and V 500 give 2.5 ×
            // 1,000,000 / 500 = 5,000.
            return arg1 * 1000 * 1000 / arg2;
        };
        #endregion



    }
}
