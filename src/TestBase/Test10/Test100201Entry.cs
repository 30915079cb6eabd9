/*
 * Edits one test made of groups of three detail rows. Values shared by a group (grade, diameter,
 * area, weld type, average deformation and quality) are held once here. Their P-prefixed
 * properties raise change notifications, and OnValueChangedCals copies grade, diameter and area
 * down to the three Current rows. A diameter change also derives the area from a lookup table or
 * from πd²/4. SetCurrent loads a stored group from DataSource into Current and these shared
 * values, and SaveCurrent writes them back. Each detail row calls SetAvg through a delegate to
 * keep the group's average deformation up to date.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using Utlity;

namespace Entry.TestBase.Test10
{
    [Serializable]
    public class Test100201Entry : TestGroupEntry<Test100201DetailEntry>
    {
         #region 属性设置

        public string TestSerialID
        {
            // Shares its backing field with PTestSerialID, so both setters push the value to the
            // detail rows.
            get { return _testserialid; }
            set
            {
                // The field is assigned before the push, because InitDetailTestSerialID reads the
                // value back through this property.
                _testserialid = value;
                //将试验流水号传递到子实体
                InitDetailTestSerialID();
            }
        }
        string _testserialid;

        /// <summary>
        /// Sets the shared field silently; PSteelBarJointType writes the same field and raises a
        /// notification.
        /// </summary>
        public bool SteelBarJointType
        {
            get { return _steelbarjointtype; }
            set
            {
                _steelbarjointtype = value;

            }
        }


        public int? SpecGroupID
        {
            get { return _specgroupid; }
            set
            {
                _specgroupid = value;

            }
        }
        int? _specgroupid;


        public string StrthGrade
        {
            get { return _strthgrade; }
            set
            {
                _strthgrade = value;

            }
        }

        string _strthgrade;



        public string WeldOrJoinType
        {
            get { return _weldorjointype; }
            set
            {
                _weldorjointype = value;

            }
        }

        string _weldorjointype;


        public decimal? D
        {
            get { return _d; }
            set
            {
                _d = value;

            }
        }
        decimal? _d;



        public decimal? Area
        {
            get { return _area; }
            set
            {
                _area = value;

            }
        }
        decimal? _area;

        public decimal? TensDfmtAvg
        {
            get { return _tensdfmtavg; }
            set
            {
                _tensdfmtavg = value;
            }
        }
        decimal? _tensdfmtavg;


        public string Quality
        {
            get { return _quality; }
            set
            {
                _quality = value;

            }
        }
        string _quality;

        #region 界面控制属性

        /// <summary>
        /// Each [IgnoreProperty] P-property below shares its backing field with the plain property
        /// of the same name above. The P setters raise OnPropertyChanged and the plain setters do
        /// not, so reading either name gives the same value.
        /// </summary>
        [IgnoreProperty]
        public string PTestSerialID
        {
            get { return _testserialid; }
            set
            {
                _testserialid = value;
                //将试验流水号传递到子实体
                InitDetailTestSerialID();

            }
        }

        [IgnoreProperty]
        public bool PSteelBarJointType
        {
            get { return _steelbarjointtype; }
            set
            {
                _steelbarjointtype = value;
                this.OnPropertyChanged("PSteelBarJointType");
            }
        }


        [IgnoreProperty]
        public int? PSpecGroupID
        {
            get { return _specgroupid; }
            set
            {
                _specgroupid = value;
                this.OnPropertyChanged("PSpecGroupID");
            }
        }


        [IgnoreProperty]
        public string PStrthGrade
        {
            get { return _strthgrade; }
            set
            {
                _strthgrade = value;
                this.OnPropertyChanged("PStrthGrade");
            }
        }

        [IgnoreProperty]
        public string PWeldOrJoinType
        {
            get { return _weldorjointype; }
            set
            {
                _weldorjointype = value;
                this.OnPropertyChanged("PWeldOrJoinType");
            }
        }


        [IgnoreProperty]
        public decimal? PD
        {
            get { return _d; }
            set
            {
                _d = value;
                this.OnPropertyChanged("PD");
            }
        }

        [IgnoreProperty]
        public decimal? PArea
        {
            get { return _area; }
            set
            {
                _area = value;
                this.OnPropertyChanged("PArea");
            }
        }

        [IgnoreProperty]
        public decimal? PTensDfmtAvg
        {
            get { return _tensdfmtavg; }
            set
            {
                _tensdfmtavg = value;
                this.OnPropertyChanged("PTensDfmtAvg");
            }
        }

        [IgnoreProperty]
        public string PQuality
        {
            get { return _quality; }
            set
            {
                _quality = value;
                this.OnPropertyChanged("PQuality");
            }
        }
        #endregion
        #endregion 

        #region 构造方法

        /// <summary>
        /// Maps a diameter to its tabulated cross-section area. It is filled once by SetDictionary
        /// in the constructor and read by SetAreaValue.
        /// </summary>
        Dictionary<decimal, decimal> rdic = new Dictionary<decimal, decimal>();

        bool _steelbarjointtype = false;

        public Test100201Entry()
        {
            // No cap on the number of groups, and three detail rows per group; InitCurrent and the
            // fixed indexes 0–2 below depend on GroupSize being 3.
            this.MaxGroup = NO_LIMITED;
            this.IsLimitedGroup = false;
            this.GroupSize = 3;
            //加载数据集
            this.InitDataSource();
            SetDictionary(rdic);
        }

        /// <summary>
        /// 属性改变联动计算
        /// </summary>
        /// <param name="propertyName"></param>
        public override void OnValueChangedCals(string propertyName)
        {
            // Indexes Current[0] to Current[2] directly, so Current must already hold three rows,
            // as InitCurrent creates them.
            base.OnValueChangedCals(propertyName);
            //钢筋牌号
            if (propertyName == "PStrthGrade")
            {
                // StrthGrade reads the same field as PStrthGrade, so this tests the value that was
                // just set.
                if (this.StrthGrade != null)
                {
                    Current[0].PStrthGrade = PStrthGrade;
                    Current[1].PStrthGrade = PStrthGrade;
                    Current[2].PStrthGrade = PStrthGrade;
                }
                else
                {
                    Current[0].PStrthGrade = null;
                    Current[1].PStrthGrade = null;
                    Current[2].PStrthGrade = null;
                }
            }

            //直径
            if (propertyName == "PD")
            {
                // Area is derived before the diameter is copied down. Its PArea assignment raises
                // its own notification, which the "PArea" branch uses to copy the new area to the
                // rows.
                SetAreaValue();
                if (this.PD != null)
                {
                    Current[0].PD = PD;
                    Current[1].PD = PD;
                    Current[2].PD = PD;
                }
                else
                {
                    Current[0].PD = null;
                    Current[1].PD = null;
                    Current[2].PD = null;
                }
            }

            //横截面
            if (propertyName == "PArea")
            {
                if (this.PArea != null)
                {
                    Current[0].PArea = PArea;
                    Current[1].PArea = PArea;
                    Current[2].PArea = PArea;
                }
                else
                {
                    Current[0].PArea = null;
                    Current[1].PArea = null;
                    Current[2].PArea = null;
                }
            }
        }


        /// <summary>
        /// Target of each detail row's GetAvg delegate, hooked in InitCurrent. Only "PTensDfmt" is
        /// handled. Its average over the three rows is stored with 3 as the rounding digit count.
        /// </summary>
        public void SetAvg(string PropertyName)
        {

            if (PropertyName == "PTensDfmt")
            {
                decimal? num1 = Current[0].PTensDfmt;
                decimal? num2 = Current[1].PTensDfmt;
                decimal? num3 = Current[2].PTensDfmt;

                this.PTensDfmtAvg = GetAvg(num1, num2, num3, 3);

            }

        }
        /// <summary>
        /// Tabulated areas keyed by diameter; a diameter missing from this table falls back to the
        /// formula in SetAreaValue.
        /// </summary>
        private void SetDictionary(Dictionary<decimal, decimal> rdic)
        {
            rdic.Add(6, 28.27M);
            rdic.Add(6.5M, 33.18M);

            rdic.Add(8, 50.27M);
            rdic.Add(10, 78.54M);
            rdic.Add(12, 113.1M);
            rdic.Add(14, 153.9M);
            rdic.Add(16, 201.1M);
            rdic.Add(18, 254.5M);
            rdic.Add(20, 314.2M);
            rdic.Add(22, 380.1M);
            rdic.Add(25, 490.9M);
            rdic.Add(28, 615.8M);
            rdic.Add(32, 804.2M);
            rdic.Add(36, 1018M);
            rdic.Add(40, 1257M);
            rdic.Add(50, 1964M);
        }

        /// <summary>
        /// Averages only the non-null arguments, dividing by how many are present: 10, null, 14
        /// gives (10 + 14) / 2 = 12 before rounding to len digits. If all three are null, no branch
        /// matches and null is returned.
        /// </summary>
        private decimal? GetAvg(decimal? exp1, decimal? exp2, decimal? exp3, int len)
        {
            decimal? result = null;
            if (exp1.HasValue && exp2.HasValue && exp3.HasValue)
            {
                result = DataConvert.RoundNumeric((exp1.Value + exp2.Value + exp3.Value) / 3, len);
            }
            else if (exp1 == null && exp2.HasValue && exp3.HasValue)
            {
                result = DataConvert.RoundNumeric((exp2.Value + exp3.Value) / 2, len);
            }
            else if (exp1.HasValue && exp2 == null && exp3.HasValue)
            {
                result = DataConvert.RoundNumeric((exp1.Value + exp3.Value) / 2, len);
            }
            else if (exp1.HasValue && exp2.HasValue && exp3 == null)
            {
                result = DataConvert.RoundNumeric((exp1.Value + exp2.Value) / 2, len);
            }
            else if (exp1.HasValue && exp2 == null && exp3 == null)
            {
                result = DataConvert.RoundNumeric(exp1.Value, len);
            }
            else if (exp1 == null && exp2.HasValue && exp3 == null)
            {
                result = DataConvert.RoundNumeric(exp2.Value, len);
            }
            else if (exp1 == null && exp2 == null && exp3.HasValue)
            {
                result = DataConvert.RoundNumeric(exp3.Value, len);
            }
            return result;
        }

        #endregion

        #region 附加方法
        /// <summary>
        /// Returns false only when every listed field of the row is null or empty, so a row with
        /// any single value filled in counts as needing to be added.
        /// </summary>
        public bool IsNeedAdd(Test100201DetailEntry detailEntry)
        {

            if (string.IsNullOrEmpty(detailEntry.PStrthGrade) && string.IsNullOrEmpty(detailEntry.PWeldOrJoinType) &&
            detailEntry.PL == null && detailEntry.PD == null && detailEntry.PArea == null &&
            detailEntry.PLimitLoad == null && detailEntry.PLimitStrth == null && string.IsNullOrEmpty(detailEntry.PFractureType) &&
            detailEntry.PDbend == null && detailEntry.PBendAngle == null && string.IsNullOrEmpty(detailEntry.PRslt) &&
            string.IsNullOrEmpty(detailEntry.Quality) && detailEntry.PTensDfmt == null &&
            detailEntry.PTensDfmtAvg == null && detailEntry.PDist == null)
                return false;
            return true;
        }

        /// <summary>
        /// An exact diameter key uses the table: PD 12 gives 113.1. Any other diameter uses π·d²/4
        /// rounded to 2 digits: PD 15 gives 225 / 4 · π ≈ 176.71. A null diameter clears the area.
        /// </summary>
        public void SetAreaValue()
        {
            if (PD != null)
            {
                if (rdic.ContainsKey((PD.Value)))
                {
                    PArea = rdic[PD.Value];
                }
                else
                {
                    // Math.PI is a double, so it is converted to decimal to keep the whole
                    // calculation in decimal.
                    PArea = DataConvert.RoundNumeric((PD.Value) * (PD.Value) / 4 * Convert.ToDecimal(Math.PI), 2);
                }

            }
            else
            {
                PArea = null;
            }

        }
        /// <summary>
        /// 将主实体的测试流水号传递到子实体
        /// </summary>
        private void InitDetailTestSerialID()
        {
            try
            {
                // Updates both every stored group in DataSource and the rows being edited in
                // Current, so they cannot disagree on the serial ID.
                foreach (int key in this.DataSource.Keys)
                {
                    foreach (Test100201DetailEntry t in this.DataSource[key])
                    {
                        t.TestSerialID = this.TestSerialID;
                    }
                }
                foreach (Test100201DetailEntry t in this.Current)
                {
                    t.TestSerialID = this.TestSerialID;
                }
            }
            catch (Exception ex)
            {
                // The error is logged before it is rethrown, so the setter that triggered the push
                // still sees the failure.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        #endregion

        #region IEntity 成员
        /// <summary>
        /// 初始化工作 如果默认存在子项可以在此方法中添加
        /// </summary>

        public override void InitCurrent()
        {
            // Builds GroupSize rows and wires each row's GetAvg to SetAvg, so a deformation edit
            // on any row recomputes the group average.
            for (int i = 0; i < this.GroupSize; i++)
            {
                Test100201DetailEntry t = new Test100201DetailEntry();
                t.GetAvg = new Test100201DetailEntry.Test100201GetAvg(SetAvg);
                this.Current.Add(t);
            } 
           
        }
        /// <summary>
        /// 初始化子项
        /// </summary>
        /// <param name="t"></param>
        /// <param name="gSerial"></param>
        /// <param name="tSerial"></param>
        public override void InitItem(Test100201DetailEntry t, int gSerial, int tSerial)
        {
            // The group number becomes the row's spec group ID, and tSerial is its position within
            // the group.
            t.PSpecGroupID = gSerial;
            //试验次数与试块顺序保持一致
            t.TestSerial = tSerial;
            t.TestSerialID = this.TestSerialID;
        }
        /// <summary>
        /// 将主实体内容保存到当前实体中
        /// </summary>
        public override void SaveCurrent()
        {
            // Copies each edited row into the stored row at the same index of group groupSerial,
            // matching properties by name and type. The shared values are then stamped onto every
            // stored row, so all rows of a group carry the same diameter, area, grade, average,
            // weld type and quality.
            for (int i = 0; i < GroupSize; i++)
            {
                EntityModelUtil.EntityToModelGroup<Test100201DetailEntry, Test100201DetailEntry>(Current[i], DataSource[groupSerial][i], (p1, p2) =>
                {
                    return p1.Name == p2.Name && p1.PropertyType == p2.PropertyType;
                });

                DataSource[groupSerial][i].PD = PD;
                DataSource[groupSerial][i].PArea = PArea;
                DataSource[groupSerial][i].PStrthGrade = PStrthGrade;
                DataSource[groupSerial][i].PTensDfmtAvg = PTensDfmtAvg;
                DataSource[groupSerial][i].PWeldOrJoinType = PWeldOrJoinType;
                DataSource[groupSerial][i].PQuality = PQuality;
            }
        }
        /// <summary>
        /// 将当前实体内容保存到主实体中
        /// </summary>
        public override void SetCurrent()
        {
            for (int i = 0; i < GroupSize; i++)
            {
                // Copies in the reverse direction from SaveCurrent: from the stored group into the
                // edited rows.
                EntityModelUtil.EntityToModelGroup<Test100201DetailEntry, Test100201DetailEntry>(DataSource[groupSerial][i], Current[i], (p1, p2) =>
                {
                    return p1.Name == p2.Name && p1.PropertyType == p2.PropertyType;
                });

                // The shared values are reassigned on every pass of the loop, so the last row of
                // the group provides the final values. Each assignment goes through a P setter and
                // raises its notification.
                PD = DataSource[groupSerial][i].D;
                PArea = DataSource[groupSerial][i].Area;
                PStrthGrade = DataSource[groupSerial][i].StrthGrade;
                PTensDfmtAvg = DataSource[groupSerial][i].TensDfmtAvg;
                PWeldOrJoinType = DataSource[groupSerial][i].WeldOrJoinType;
                PQuality = DataSource[groupSerial][i].Quality;
            }
        }

        /// <summary>
        /// Exposes the protected-by-override SetCurrent to callers outside the class hierarchy.
        /// </summary>
        public void SetCurrentPublic()
        {
            this.SetCurrent();
        }


        public int AddNewGroup()
        {
            // First group is numbered 1; otherwise one past the highest key.
            int GroupSerial = 1;
            if (this.DataSource != null && this.DataSource.Keys.Any())
            {
                // With existing keys {1, 2, 5}, the new group is numbered 6; gaps left by removed
                // groups are not reused.
                GroupSerial = this.DataSource.Keys.Max() + 1;
            }
            // InitGroup creates the group under that number, and the number is returned so the
            // caller can switch to it.
            this.InitGroup(GroupSerial);

            return GroupSerial;
        }

        #endregion
    }
}
