/*
 * Keeps up to three groups of six detail rows, each group giving one rebound-modulus mean, and
 * averages those group means into an overall value. Rows created in InitCurrent call back into
 * SetTempRebdModulus, which averages the current rows into PTempRebdModulus. Setting that property
 * copies the value into the slot for GroupSerial and then recomputes PAvgRebdModulus. SaveCurrent
 * and SetCurrent move rows between the editable Current list and the stored DataSource, and
 * SetCurrent restores the loaded group's slot into PTempRebdModulus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test01
{
    [Serializable]
    public class Test010701Entry : TestGroupEntry<Test010701DetailEntry>
    {
        /// <summary>
        /// 当TestSerialID改变后，要自动处理其它的属性
        /// </summary>
        private string _testserialid;
        public string TestSerialID
        {
            get
            {
                return _testserialid;
            }
            set
            {
                _testserialid = value;
                // Every stored and current row receives the new ID at once, so rows added earlier
                // stay consistent with the entry.
                InitDetailTestSerialID();
            }
        }
        /// <summary>
        /// The plain properties below share their backing fields with the P-prefixed ones but
        /// trigger no recalculation, so assigning them leaves the other averages as they were.
        /// </summary>
        private decimal? _avgrebdmodulus1;
        public decimal? AvgRebdModulus1
        {
            get { return _avgrebdmodulus1; }
            set { _avgrebdmodulus1 = value; }
        }
        private decimal? _avgrebdmodulus2;
        public decimal? AvgRebdModulus2
        {
            get { return _avgrebdmodulus2; }
            set { _avgrebdmodulus2 = value; }
        }
        private decimal? _avgrebdmodulus3;
        public decimal? AvgRebdModulus3
        {
            get { return _avgrebdmodulus3; }
            set { _avgrebdmodulus3 = value; }
        }
        private decimal? _avgrebdmodulus;
        public decimal? AvgRebdModulus
        {
            get { return _avgrebdmodulus; }
            set { _avgrebdmodulus = value; }
        }
        /// <summary>
        /// P-prefixed properties carry [IgnoreProperty] and report each write through
        /// OnValueChangedCals; for the three slot properties the override only passes the name to
        /// the base class, so writing a slot alone does not refresh PAvgRebdModulus.
        /// </summary>
        [IgnoreProperty]
        public decimal? PAvgRebdModulus1
        {
            get { return _avgrebdmodulus1; }
            set
            {
                _avgrebdmodulus1 = value;
                OnValueChangedCals("PAvgRebdModulus1");
            }
        }
        [IgnoreProperty]
        public decimal? PAvgRebdModulus2
        {
            get { return _avgrebdmodulus2; }
            set
            {
                _avgrebdmodulus2 = value;
                OnValueChangedCals("PAvgRebdModulus2");
            }
        }
        [IgnoreProperty]
        public decimal? PAvgRebdModulus3
        {
            get { return _avgrebdmodulus3; }
            set
            {
                _avgrebdmodulus3 = value;
                OnValueChangedCals("PAvgRebdModulus3");
            }
        }

        [IgnoreProperty]
        public decimal? PAvgRebdModulus
        {
            get { return _avgrebdmodulus; }
            set
            {
                _avgrebdmodulus = value;
                OnValueChangedCals("PAvgRebdModulus");
            }
        }

        private decimal? _temprebdmodulus;
        public decimal? TempRebdModulus
        {
            get { return _temprebdmodulus; }
            set { _temprebdmodulus = value; }
        }
        [IgnoreProperty]
        public decimal? PTempRebdModulus
        {
            get { return _temprebdmodulus; }
            set
            {
                _temprebdmodulus = value;
                OnValueChangedCals("PTempRebdModulus");
            }
        }

        /// <summary>
        /// Only a change to PTempRebdModulus recalculates: the value is stored in its group's slot
        /// first, then the three slots are averaged, and the order matters because the average
        /// reads the slot just written.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            if (propertyName == "PTempRebdModulus")
            {
                SetEachRebdModulus();
                SetAvgRebdModulus();
            }
        }
        /// <summary>
        /// GroupSerial 1, 2 or 3 selects the slot; any other serial leaves all slots unchanged.
        /// </summary>
        private void SetEachRebdModulus()
        {
            try
            {
                switch (GroupSerial)
                {
                    case 1:
                        PAvgRebdModulus1 = PTempRebdModulus;
                        break;
                    case 2:
                        PAvgRebdModulus2 = PTempRebdModulus;
                        break;
                    case 3:
                        PAvgRebdModulus3 = PTempRebdModulus;
                        break;
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// Runs after a group is loaded into Current; writing PTempRebdModulus re-enters
        /// OnValueChangedCals, which writes the same value back to the slot and recomputes the
        /// overall mean.
        /// </summary>
        private void CopyTempRebdModulus()
        {
            try
            {
                switch (GroupSerial)
                {
                    case 1:
                        PTempRebdModulus = PAvgRebdModulus1;
                        break;
                    case 2:
                        PTempRebdModulus = PAvgRebdModulus2;
                        break;
                    case 3:
                        PTempRebdModulus = PAvgRebdModulus3;
                        break;
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// A null result from GetAve clears PAvgRebdModulus; otherwise the mean is rounded to 0
        /// decimal places, so 101.6 is stored as 102.
        /// </summary>
        private void SetAvgRebdModulus()
        {
            try
            {
                var v = TestCalculate.GetAve(new List<decimal?>() { PAvgRebdModulus1, PAvgRebdModulus2, PAvgRebdModulus3 });
                if (v == null)
                {
                    PAvgRebdModulus = null;
                }
                else
                {
                    PAvgRebdModulus = DataConvert.RoundNumeric(v.Value, 0);
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        Dictionary<decimal, decimal> rdic = new Dictionary<decimal, decimal>();
        /// <summary>
        /// 计算每一读数下的均值
        /// </summary>
        public void SetTempRebdModulus()
        {
            try
            {
                // PRebdModulus is collected from every current row, nulls included, and GetAve
                // decides how missing readings count; writing the rounded mean to PTempRebdModulus
                // also updates the slot and overall mean.
                List<decimal?> list = new List<decimal?>() { };
                foreach (var item in Current)
                {
                    list.Add(item.PRebdModulus);
                }
                 var v = TestCalculate.GetAve(list);
                
                if (v == null)
                {
                    PTempRebdModulus = null;
                }
                else
                {
                    PTempRebdModulus = DataConvert.RoundNumeric(v.Value, 0);
                }
                
                // The callback comes from the second constructor and is null when the
                // parameterless one was used.
                if ((RefreshData != null))
                {
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// Each detail row's ClrRebdModulusCorrect event is wired to this method in InitCurrent, so
        /// one row raising it clears PRebdCorrect on every row of every stored group and on the
        /// current rows.
        /// </summary>
        public void ClrRebdModulusCorrect()
        {
            try
            {
                foreach (var key in DataSource.Keys)
                {
                    foreach (var item in DataSource[key])
                    {
                        item.PRebdCorrect = null;
                    }
                }
                foreach (var item in Current)
                {
                    item.PRebdCorrect = null;
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        private void InitDetailTestSerialID()
        {
            try
            {
                foreach (var key in DataSource.Keys)
                {
                    foreach (var item in DataSource[key])
                    {
                        item.TestSerialID = TestSerialID;
                    }
                }
                foreach (var item in Current)
                {
                    item.TestSerialID = TestSerialID;
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }


        public Test010701Entry()
            : base()
        {
            // The group limits are set before InitDataSource runs so that they are already in
            // place when it is called.
            MaxGroup = 3;
            IsLimitedGroup = true;
            GroupSize = 6;
            InitDataSource();
        }
        public Test010701Entry(Action refreshData)
            : this()
        {
            // Assigned only after the parameterless constructor has finished, so RefreshData is
            // still unset while the data source is being initialised.
            this.RefreshData = refreshData;
        }
        public override void InitCurrent()
        {
            for (int i = 0; i < GroupSize; i++)
            {
                // Each new row holds a delegate to SetTempRebdModulus and a handler for
                // ClrRebdModulusCorrect, which lets edits in a row flow back into this group
                // object.
                Test010701DetailEntry t = new Test010701DetailEntry();
                t.AvgRebdModulus = new Test010701DetailEntryAvg(SetTempRebdModulus);
                t.ClrRebdModulusCorrect += ClrRebdModulusCorrect;
                Current.Add(t);
            }
        }
        public override void InitItem(Test010701DetailEntry t, int gSerial, int tSerial)
        {
            t.GroupSerial = gSerial;
            // tSerial becomes the row's LoadGrade, and the row takes the entry's current
            // TestSerialID.
            t.LoadGrade = tSerial;
            t.TestSerialID = TestSerialID;
        }
        /// <summary>
        /// Edited rows are written back into the stored group keyed by groupSerial, with
        /// GroupSerial stamped on each stored row first; properties are copied only where name and
        /// type match on both sides.
        /// </summary>
        public override void SaveCurrent()
        {
            for (int i = 0; i < GroupSize; i++)
            {
                DataSource[groupSerial][i].GroupSerial = GroupSerial;
                EntityModelUtil.EntityToModelGroup(Current[i], DataSource[groupSerial][i],
                    (p1, p2) => { return p1.Name == p2.Name && p1.PropertyType == p2.PropertyType; });
            }
        }
        /// <summary>
        /// Loads the stored group into Current with the same name-and-type matching, then restores
        /// that group's slot value into PTempRebdModulus.
        /// </summary>
        public override void SetCurrent()
        {
            for (int i = 0; i < GroupSize; i++)
            {
                EntityModelUtil.EntityToModelGroup(DataSource[groupSerial][i], Current[i],
                    (p1, p2) => { return p1.Name == p2.Name && p1.PropertyType == p2.PropertyType; });
            }
            CopyTempRebdModulus();
        }

        public void SetCurrentPublic()
        {
            SetCurrent();
        }

        /// <summary>
        /// The new serial is one more than the largest existing key, or 1 when DataSource is null or
        /// empty.
        /// </summary>
        public int AddNewGroup()
        {
            int gSerial = 1;
            if (DataSource != null && DataSource.Keys.Any())
            {
                // Example: stored keys 1 and 2 give a new serial of 3.
                gSerial = DataSource.Keys.Max() + 1;
            }
            InitGroup(gSerial);
            return gSerial;
        }

        /// <summary>
        /// Returns false once GroupSerial reaches 3. Below that it returns true as soon as any
        /// current row has any of the six listed values set, so an all-empty or row-less current
        /// group returns false.
        /// </summary>
        public bool IsAllowAddNewGroup()
        {
            if (GroupSerial >= 3)
            {
                return false;
            }
            else
            {
                foreach (var item in Current)
                {
                    if (item.F != null)
                    {
                        return true;
                    }
                    if (item.P != null)
                    {
                        return true;
                    }
                    if (item.PPRebdLoadLeft != null)
                    {
                        return true;
                    }
                    if (item.PRebdLoadRight != null)
                    {
                        return true;
                    }
                    if (item.PRebdUnLoadLeft != null)
                    {
                        return true;
                    }
                    if (item.PRebdUnLoadRight != null)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        
    }
}
