/*
 * Holds one record of a titration measurement: sample volume, solution type and mass fraction, two
 * end-point readings, the hydrochloric acid consumption and the NaHCO3 adsorption capacity. Each
 * value sits in one private field behind two properties. The plain property only stores the value.
 * The P-prefixed property stores it and calls OnPropertyChanged with its own name.
 * OnValueChangedCals, given one of those names, derives Vcspt from the two end points and Alka
 * from the mass fraction, the end-point difference and the volume. It clears either result to null
 * when an input it needs is missing.
 */
using System;

namespace Entry.TestBase.Test06
{
    /// <summary>
    ///颗粒分析试验记录表  
    /// </summary>
    [Serializable]
    public class Test060101DetailEntry5 : BaseEntry
    {

        #region Model
        //试样体积V/cm3        
        private decimal? _v;
        /// <summary>
        ///试样体积V/cm3       
        /// </summary>
        public decimal? V
        {
            set { _v = value; }
            get { return _v; }
        }

        //溶液类型          
        private string _solutype;
        /// <summary>
        ///溶液类型         
        /// </summary>
        public string SoluType
        {
            set { _solutype = value; }
            get { return _solutype; }
        }

        //溶液质量分数        
        private decimal? _conc;
        /// <summary>
        ///溶液质量分数        
        /// </summary>
        public decimal? Conc
        {
            set { _conc = value; }
            get { return _conc; }
        }

        //终点V1/ml       
        private decimal? _v1;
        /// <summary>
        ///终点V1/ml      
        /// </summary>
        public decimal? V1
        {
            set { _v1 = value; }
            get { return _v1; }
        }

        //终点V2/ml       
        private decimal? _v2;
        /// <summary>
        ///终点V2/ml      
        /// </summary>
        public decimal? V2
        {
            set { _v2 = value; }
            get { return _v2; }
        }

        //盐酸溶液消耗量Vcspt/ml       
        private decimal? _vcspt;
        /// <summary>
        ///盐酸溶液消耗量Vcspt/ml     
        /// </summary>
        public decimal? Vcspt
        {
            set { _vcspt = value; }
            get { return _vcspt; }
        }

        //吸附能力NaHCO3/(mmol/kg）      
        private decimal? _alka;
        /// <summary>
        ///吸附能力NaHCO3/(mmol/kg）    
        /// </summary>
        public decimal? Alka
        {
            set { _alka = value; }
            get { return _alka; }
        }
        #endregion Model

        #region 对象输出相关属性
        /// <summary>
        ///试样体积V/cm3       
        /// </summary>
        public decimal? PV
        {
            // Writes the same _v field as V but also raises OnPropertyChanged("PV"), which V's
            // setter does not. The literal matches a name tested in OnValueChangedCals, so
            // renaming this property means renaming both.
            set
            {
                _v = value;
                this.OnPropertyChanged("PV");
            }
            get
            {
                return _v;
            }
        }
        /// <summary>
        ///溶液类型         
        /// </summary>
        public string PSoluType
        {
            set
            {
                _solutype = value;
                this.OnPropertyChanged("PSoluType");
            }
            get
            {
                return _solutype;
            }
        }
        /// <summary>
        ///溶液质量分数        
        /// </summary>
        public decimal? PConc
        {
            set
            {
                _conc = value;
                this.OnPropertyChanged("PConc");
            }
            get
            {
                return _conc;
            }
        }
        /// <summary>
        ///终点V1/ml      
        /// </summary>
        public decimal? PV1
        {
            set
            {
                _v1 = value;
                this.OnPropertyChanged("PV1");
            }
            get
            {
                return _v1;
            }
        }
        /// <summary>
        ///终点V2/ml      
        /// </summary>
        public decimal? PV2
        {
            set
            {
                _v2 = value;
                this.OnPropertyChanged("PV2");
            }
            get
            {
                return _v2;
            }
        }
        /// <summary>
        ///盐酸溶液消耗量Vcspt/ml     
        /// </summary>
        public decimal? PVcspt
        {
            set
            {
                _vcspt = value;
                this.OnPropertyChanged("PVcspt");
            }
            get
            {
                return _vcspt;
            }
        }
        /// <summary>
        ///吸附能力NaHCO3/(mmol/kg）    
        /// </summary>
        public decimal? PAlka
        {
            set
            {
                _alka = value;
                this.OnPropertyChanged("PAlka");
            }
            get
            {
                return _alka;
            }
        }
        #endregion

        #region 计算

        /// <summary>
        /// Consumption is the absolute end-point difference, so the order of V1 and V2 does not
        /// matter: 12.5 and 10.3 give 2.2 either way.
        /// </summary>
        private Func<decimal, decimal, decimal> GetVcspt = (arg1, arg2) =>
        {
            return Math.Abs(arg1 - arg2);
        };

        /// <summary>
        /// Arguments are mass fraction, V1, V2 and volume. Mass fraction 0.1, end points 12.5 and
        /// 10.3 and volume 50 give 0.1 * 2.2 * 1000 / 50 = 4.4. The caller must rule out a zero
        /// volume.
        /// </summary>
        private Func<decimal, decimal, decimal, decimal, decimal> GetAlka = (arg1, arg2, arg3, arg4) =>
        {
            return arg1 * Math.Abs(arg2 - arg3) * 1000 / arg4;
        };

        /// <summary>
        /// Recomputes the derived results after a P property changes. Names other than the ones
        /// tested below change nothing here beyond what the base class does.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // Lets the base class handle the change first, before either derived value is
                // written.
                base.OnValueChangedCals(propertyName);

                // Vcspt depends only on the two end points, so only their names trigger it.
                if (propertyName == "PV1" || propertyName == "PV2")
                {
                    if (PV1 != null && PV2 != null)
                    {
                        // The raw difference goes to DataConvert.RoundNumeric with argument 3.
                        // Assigning through PVcspt also raises its change notification.
                        PVcspt = Utlity.DataConvert.RoundNumeric(GetVcspt((decimal)PV1, (decimal)PV2), 3);
                    }
                    else
                    {
                        // With either end point missing, a stale consumption value is cleared
                        // rather than left behind.
                        PVcspt = null;
                    }
                }

                // Alka reads every input except the solution type, so a change to any of the four
                // names recomputes it.
                if (propertyName == "PV1" || propertyName == "PV2" || propertyName == "PConc" || propertyName == "PV")
                {
                    // The PV != 0 test keeps GetAlka from dividing by zero. A zero volume yields
                    // null instead of an exception.
                    if (PV1 != null && PV2 != null && PConc != null && PV != null && PV != 0)
                    {
                        // Arguments are passed in GetAlka's order: mass fraction, V1, V2 and
                        // volume. The result goes to RoundNumeric with argument 4.
                        PAlka = Utlity.DataConvert.RoundNumeric(GetAlka((decimal)PConc, (decimal)PV1, (decimal)PV2, (decimal)PV), 4);
                    }
                    else
                    {
                        PAlka = null;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace before rethrowing, so the failure is recorded
                // even if the caller swallows it.
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        #endregion
    }
}
