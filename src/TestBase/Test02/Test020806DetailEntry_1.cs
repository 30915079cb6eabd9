/*
 * Holds the two water-addition readings of a cement paste consistency test and forwards changes to
 * the owner through two delegates. OnValueChangedCals dispatches by property name. A change to any
 * of the four masses passes the whole entry to myCals, and a change to either water volume passes
 * the property name to GetAvg. Temperatures T1 and T2 trigger neither, and the volumes are not
 * computed here but stored as set.
 */
using System;

namespace Entry.TestBase.Test02
{
    #region 03 采用搅拌法制作水泥标准稠度用水量试验所需浆体-实体 2.8.6 水泥净浆标准稠度试验
    /// <summary>
    /// 采用搅拌法制作水泥标准稠度用水量试验所需浆体实体
    /// 2.8.6 水泥净浆标准稠度试验
    /// </summary>
    [Serializable]
    public class Test020806DetailEntry_1 : BaseEntry
    {
        #region 事件委托

        /// <summary>
        /// myCals receives the entry itself, so its handler can read all the masses of this row at
        /// once.
        /// </summary>
        public delegate void Test020806EntryValueChanged(Test020806DetailEntry_1 entry);
        /// <summary>
        /// GetAvg receives only the changed volume's name, Vtube1 or Vtube2, and leaves the handler
        /// to read the values.
        /// </summary>
        public delegate void Test020806GetAvg(string PropertyName);

        #endregion

        #region 全局变量
        //第一次加水时温度 G1
        private decimal? _t1;
        //第一次加水时锥模质量 m1
        private decimal? _mTubeGlass1;
        //第一次加水时锥模与水质量 m2
        private decimal? _mTubeGlassWater1;
        //加入水的体积V1=m2-m1(mL)
        private decimal? _vtube1;
        //第二次加水时温度 G2
        private decimal? _t2;
        //第二次加水时锥模质量 m3
        private decimal? _mTubeGlass2;
        //第二次加水时锥模与水质量 m4
        private decimal? _mTubeGlassWater2;
        //加入水的体积V2=m4-m3(mL)
        private decimal? _vtube2;
        #endregion

        #region 事件定义

        /// <summary>
        /// Neither delegate is checked for null before it is called. Both must be assigned before a
        /// mass or volume name reaches OnValueChangedCals.
        /// </summary>
        public Test020806EntryValueChanged myCals;
        public Test020806GetAvg GetAvg;

        #endregion

        #region 属性

        /// <summary>
        /// 第一次加水时温度 G1
        /// </summary>
        public decimal? T1
        {
            get { return _t1; }
            set
            {
                _t1 = value;
                OnPropertyChanged("T1");
            }
        }

        /// <summary>
        /// 第一次加水时锥模质量 m1
        /// </summary>
        public decimal? mTubeGlass1
        {
            get { return _mTubeGlass1; }
            set
            {
                _mTubeGlass1 = value;
                OnPropertyChanged("mTubeGlass1");
            }
        }

        /// <summary>
        /// 第一次加水时锥模与水质量 m2
        /// </summary>
        public decimal? mTubeGlassWater1
        {
            get { return _mTubeGlassWater1; }
            set
            {
                _mTubeGlassWater1 = value;
                OnPropertyChanged("mTubeGlassWater1");
            }
        }

        /// <summary>
        /// 加入水的体积V1=m2-m1(mL)
        /// </summary>
        public decimal? Vtube1
        {
            get { return _vtube1; }
            set
            {
                _vtube1 = value;
                // The name raised here, Vtube1, is one that OnValueChangedCals routes to GetAvg.
                OnPropertyChanged("Vtube1");
            }
        }

        /// <summary>
        /// 第二次加水时温度 G2
        /// </summary>
        public decimal? T2
        {
            get { return _t2; }
            set
            {
                _t2 = value;
                OnPropertyChanged("T2");
            }
        }

        /// <summary>
        /// 第二次加水时锥模质量 m3
        /// </summary>
        public decimal? mTubeGlass2
        {
            get { return _mTubeGlass2; }
            set
            {
                _mTubeGlass2 = value;
                OnPropertyChanged("mTubeGlass2");
            }
        }

        /// <summary>
        /// 第二次加水时锥模与水质量 m4
        /// </summary>
        public decimal? mTubeGlassWater2
        {
            get { return _mTubeGlassWater2; }
            set
            {
                _mTubeGlassWater2 = value;
                OnPropertyChanged("mTubeGlassWater2");
            }
        }

        /// <summary>
        /// 加入水的体积V2=m4-m3(mL)
        /// </summary>
        public decimal? Vtube2
        {
            get { return _vtube2; }
            set
            {
                _vtube2 = value;
                OnPropertyChanged("Vtube2");
            }
        }

        #endregion       

        public override void OnValueChangedCals(string PropertyName)
        {
            // The base handling runs first and the name checks after it. The two checks are
            // separate ifs, but no name matches both.
            base.OnValueChangedCals(PropertyName);
            if (PropertyName == "mTubeGlass1" || PropertyName == "mTubeGlassWater1" || PropertyName == "mTubeGlass2" || PropertyName == "mTubeGlassWater2")
            {
                myCals(this);
            }
            // Any other name, such as T1, T2 or a name from the base class, gets only the base
            // call.
            if (PropertyName == "Vtube1" || PropertyName == "Vtube2")
            {
                GetAvg(PropertyName);
            }
        }       
    }

    #endregion
}
