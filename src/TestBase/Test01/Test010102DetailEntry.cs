/*
 * Holds one detail row of a plastic index test on inorganic binder stabilized material: ten
 * nullable decimal readings plus sink time and links to the parent test. Each reading has one
 * private field that two properties share. The plain properties read and write the field silently,
 * while the P-prefixed ones write the same field and then call OnPropertyChanged with their own
 * name. OnValueChangedCals runs the base handling and then passes this entry and the property name
 * to the myCalc delegate, which performs the actual recalculation outside this class.
 */
using System;
using Entry;
using System.Windows.Forms;

namespace Entry.TestBase.Test01
{
    /// <summary>
    /// 无机结合料稳定材料塑性指数常规法测试检测明细
    /// </summary>
    [Serializable]
    public class Test010102DetailEntry : BaseEntry
    {
        /// <summary>
        /// Each field below is shared by a plain property and a P-prefixed property, so both always
        /// read back the same value whichever one last wrote it.
        /// </summary>
        private Decimal? edtPctLt;//百分率
        private Decimal? edtDgrain;//滴入距离
        private Decimal? edtDropDist;//入土深度
        private Decimal? edtRH;//高度
        private Decimal? edtR;//半径
        private Decimal? edtMeniCorrect;//弯月面校正值
        private Decimal? edtDpstCorrect;//点的凹陷值校正值
        private Decimal? edtTcorrect;//温度校正值
        private Decimal? edtDensimeter;//量简密度
        private Decimal? edtT;//温度值
        /// <summary>
        /// NonSerialized leaves the delegate and its target out of serialization, so a deserialized
        /// entry has myCalc null until it is assigned again.
        /// </summary>
        [NonSerialized]
        public Test010102EntryValueChanged myCalc;
        #region spell
        /// <summary>
        /// The plain accessors in this region change the shared field without calling
        /// OnPropertyChanged, so values loaded through them raise no notification.
        /// </summary>
        public Decimal? PctLt
        {
            get
            {
                return edtPctLt;
            }
            set
            {
                edtPctLt = value;
            }
        }
        public Decimal? Dgrain
        {
            get
            {
                return edtDgrain;
            }
            set
            {
                edtDgrain = value;
            }
        }
        public Decimal? DropDist
        {
            get
            {
                return edtDropDist;
            }
            set
            {
                edtDropDist = value;
            }
        }
        public Decimal? RH
        {
            get
            {
                return edtRH;
            }
            set
            {
                edtRH = value;
            }
        }
        public Decimal? R
        {
            get
            {
                return edtR;
            }
            set
            {
                edtR = value;
            }
        }
        public Decimal? MeniCorrect
        {
            get
            {
                return edtMeniCorrect;
            }
            set
            {
                edtMeniCorrect = value;
            }
        }
        public Decimal? DpstCorrect
        {
            get
            {
                return edtDpstCorrect;
            }
            set
            {
                edtDpstCorrect = value;
            }
        }
        public Decimal? Tcorrect
        {
            get
            {
                return edtTcorrect;
            }
            set
            {
                edtTcorrect = value;
            }
        }
        public Decimal? Densimeter
        {
            get
            {
                return edtDensimeter;
            }
            set
            {
                edtDensimeter = value;
            }
        }
        public Decimal? T
        {
            get
            {
                return edtT;
            }
            set
            {
                edtT = value;
            }
        }

        #endregion

        #region 公有属性

        /// <summary>
        /// 锥下落事件(单位：s)
        /// </summary>
        public decimal? SinkTime { get; set; }
        /// <summary>
        /// 关联的首项试验数据表索引编号
        /// </summary>
        public int TestData1ID { get; set; }
        /// <summary>
        /// 关联的试验编号
        /// </summary>
        public string TestSerialID { get; set; }

        #endregion

        #region 属性赋值，主要用于改变数值时关联计算

        /// <summary>
        /// 百分率
        /// </summary>
        public Decimal? PPctLt
        {
            get
            {
                return edtPctLt;
            }
            set
            {
                // The field is written before OnPropertyChanged is called, so anything reacting to
                // the notification reads the new value through PctLt or PPctLt.
                edtPctLt = value;
                // The name passed is the P-prefixed literal rather than PctLt, and it is a plain
                // string, so renaming the property would need this text changed to match.
                OnPropertyChanged("PPctLt");
            }
        }

        /// <summary>
        /// 滴入距离
        /// </summary>
        public Decimal? PDgrain
        {
            get
            {
                return edtDgrain;
            }
            set
            {
                edtDgrain = value;
                // Same pattern as PPctLt: the shared field is updated first, then the P-prefixed
                // name is announced.
                OnPropertyChanged("PDgrain");
            }
        }

        /// <summary>
        /// 入土深度
        /// </summary>
        public Decimal? PDropDist
        {
            get
            {
                return edtDropDist;
            }
            set
            {
                edtDropDist = value;
                OnPropertyChanged("PDropDist");
            }
        }

        /// <summary>
        /// 高度
        /// </summary>
        public Decimal? PRH
        {
            get
            {
                return edtRH;
            }
            set
            {
                edtRH = value;
                OnPropertyChanged("PRH");
            }
        }

        /// <summary>
        /// 半径
        /// </summary>
        public Decimal? PR
        {
            get
            {
                return edtR;
            }
            set
            {
                edtR = value;
                // Writing PR also changes what R returns, because both use edtR.
                OnPropertyChanged("PR");
            }
        }

        /// <summary>
        /// 弯月面校正值
        /// </summary>
        public Decimal? PMeniCorrect
        {
            get
            {
                return edtMeniCorrect;
            }
            set
            {
                edtMeniCorrect = value;
                OnPropertyChanged("PMeniCorrect");
            }
        }

        /// <summary>
        /// 点的凹陷值校正值
        /// </summary>
        public Decimal? PDpstCorrect
        {
            get
            {
                return edtDpstCorrect;
            }
            set
            {
                edtDpstCorrect = value;
                OnPropertyChanged("PDpstCorrect");
            }
        }

        /// <summary>
        /// 温度校正值
        /// </summary>
        public Decimal? PTcorrect
        {
            get
            {
                return edtTcorrect;
            }
            set
            {
                edtTcorrect = value;
                OnPropertyChanged("PTcorrect");
            }
        }

        /// <summary>
        /// 量简密度
        /// </summary>
        public Decimal? PDensimeter
        {
            get
            {
                return edtDensimeter;
            }
            set
            {
                edtDensimeter = value;
                // As with the other P setters, a null value is stored and announced like any other
                // value.
                OnPropertyChanged("PDensimeter");
            }
        }

        /// <summary>
        /// 温度值
        /// </summary>
        public Decimal? PT
        {
            get
            {
                return edtT;
            }
            set
            {
                edtT = value;
                // Last of the notifying setters; every one in this region follows the
                // store-then-notify order.
                OnPropertyChanged("PT");
            }
        }
        #endregion

        /// <summary>
        /// The base handling runs first, then myCalc receives this entry and the property name it
        /// was given; myCalc must be assigned before this method runs.
        /// </summary>
        public override void OnValueChangedCals(string PropertyName)
        {
            base.OnValueChangedCals(PropertyName);
            myCalc(this, PropertyName);
        }
    }
}
