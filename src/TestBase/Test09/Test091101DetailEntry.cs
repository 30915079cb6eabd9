/*
 * Holds one detail row of readings: three groups, each with a first and second discharged-water
 * volume and elapsed time, plus a coefficient per group and their average. Each backing field is
 * reached through a plain property that only stores the value and a P-prefixed property whose
 * setter calls OnDetailPropertyChanged. That method recomputes the coefficient of the group whose
 * reading changed, and storing that coefficient through its P property re-enters the method to
 * rebuild PCavgPerm. Each pass then calls RefreshData when it is set, and CheckNull, which keeps
 * IsNullEntry in step with the twelve readings.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test09
{
    #region Test091101Entry 壓密試驗之計算過程明細檔檔Entry
    /// <summary>
    /// Serializable; autoAvg, RefreshData and RefreshMsg are NonSerialized, so a deserialized row
    /// keeps its readings and computed values but has no callbacks or AutoAvgPctLoss handlers until
    /// they are attached again.
    /// </summary>
    [Serializable]
    public class Test091101DetailEntry : BaseEntry
    {

        #region Nonserializable Object [不能被序列化的預設函式]
        /// <summary>
        /// 重新整理資料函式(但不序列化)
        /// </summary>
        [NonSerialized]
        public Test091101EntryRefreshData RefreshData;

        /// <summary>
        /// 重新整理顯示資訊函式(但不序列化)
        /// </summary>
        [NonSerialized]
        public Test091101EntryShowAvgMessage RefreshMsg;

        #endregion

        #region Local Variable [內部用宣告]

        /// <summary>
        /// 自動計算平均值函式
        /// </summary>
        [NonSerialized]
        private Test091101EntryAutoAvg autoAvg;

        /// <summary>
        /// Each field from _vwater1st1 to _cavgperm backs two properties, a plain one and a
        /// P-prefixed one, so a value stored through either is read back through both.
        /// </summary>
        private int _testdata1id;
        private string _testserialid;
        private Nullable<int> _testserial;
        private Nullable<decimal> _vwater1st1;
        private Nullable<decimal> _time1st1;
        private Nullable<decimal> _vwater2nd1;
        private Nullable<decimal> _time2nd1;
        private Nullable<decimal> _cperm1;
        private Nullable<decimal> _vwater1st2;
        private Nullable<decimal> _time1st2;
        private Nullable<decimal> _vwater2nd2;
        private Nullable<decimal> _time2nd2;
        private Nullable<decimal> _cperm2;
        private Nullable<decimal> _vwater1st3;
        private Nullable<decimal> _time1st3;
        private Nullable<decimal> _vwater2nd3;
        private Nullable<decimal> _time2nd3;
        private Nullable<decimal> _cperm3;
        private Nullable<decimal> _cavgperm;

        #endregion

        #region Public event [自訂的事件]
        /// <summary>
        /// Custom accessors keep handlers in autoAvg rather than in a field-like event's own
        /// storage, which lets that storage carry NonSerialized so subscribers are not serialized
        /// with the row.
        /// </summary>
        public event Test091101EntryAutoAvg AutoAvgPctLoss
        {
            add { this.autoAvg += value; }
            remove { this.autoAvg -= value; }
        }
        #endregion

        #region Properties [屬性]
        /// <summary>
        /// 判定是否使用初始資料
        /// </summary>
        public bool IsNullEntry
        {
            // Set to true in the constructor and by SetNoNull; CheckNull sets it from the readings.
            get;
            // The setter is private, so outside code changes the flag only through SetNoNull or
            // through a P setter that leads to CheckNull.
            private set;
        }


        /// <summary>
        /// 物理性試驗基本檔識別碼
        /// </summary>
        public int TestData1ID
        {
            get
            {
                return _testdata1id;
            }
            set
            {
                _testdata1id = value;
            }
        }


        /// <summary>
        /// 物理性試驗之流水號
        /// </summary>
        public string TestSerialID
        {
            get
            {
                return _testserialid;
            }
            set
            {
                _testserialid = value;
            }
        }


        /// <summary>
        /// (物理性試驗)順序
        /// </summary>
        public Nullable<int> TestSerial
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
        /// (壓密試驗)第一型第一次-加壓時排出水量
        /// </summary>
        public Nullable<decimal> Vwater1st1
        {
            get
            {
                return _vwater1st1;
            }
            // Stores without recalculation, so Cperm1, CavgPerm and IsNullEntry stay as they were;
            // PVwater1st1 writes the same field and recomputes.
            set
            {
                _vwater1st1 = value;
            }
        }


        /// <summary>
        /// (壓密試驗)第一型第一次-加壓經過時間
        /// </summary>
        public Nullable<decimal> Time1st1
        {
            get
            {
                return _time1st1;
            }
            set
            {
                _time1st1 = value;
            }
        }


        /// <summary>
        /// (壓密試驗)第一型第二次-加壓時排出水量
        /// </summary>
        public Nullable<decimal> Vwater2nd1
        {
            get
            {
                return _vwater2nd1;
            }
            set
            {
                _vwater2nd1 = value;
            }
        }


        /// <summary>
        /// (壓密試驗)第一型第二次-加壓經過時間
        /// </summary>
        public Nullable<decimal> Time2nd1
        {
            get
            {
                return _time2nd1;
            }
            set
            {
                _time2nd1 = value;
            }
        }


        /// <summary>
        /// (壓密試驗)第一型之壓密係數(透水係數)
        /// </summary>
        public Nullable<decimal> Cperm1
        {
            get
            {
                return _cperm1;
            }
            // Setting Cperm1 directly does not rebuild CavgPerm; only PCperm1 does.
            set
            {
                _cperm1 = value;
            }
        }


        /// <summary>
        /// (壓密試驗)第二型第一次-加壓時排出水量
        /// </summary>
        public Nullable<decimal> Vwater1st2
        {
            get
            {
                return _vwater1st2;
            }
            set
            {
                _vwater1st2 = value;
            }
        }


        /// <summary>
        /// (壓密試驗)第二型第一次-加壓經過時間
        /// </summary>
        public Nullable<decimal> Time1st2
        {
            get
            {
                return _time1st2;
            }
            set
            {
                _time1st2 = value;
            }
        }


        /// <summary>
        /// (壓密試驗)第二型第二次-加壓時排出水量
        /// </summary>
        public Nullable<decimal> Vwater2nd2
        {
            get
            {
                return _vwater2nd2;
            }
            set
            {
                _vwater2nd2 = value;
            }
        }


        /// <summary>
        /// (壓密試驗)第二型第二次-加壓經過時間
        /// </summary>
        public Nullable<decimal> Time2nd2
        {
            get
            {
                return _time2nd2;
            }
            set
            {
                _time2nd2 = value;
            }
        }


        /// <summary>
        /// (壓密試驗)第二型之壓密係數(透水係數)
        /// </summary>
        public Nullable<decimal> Cperm2
        {
            get
            {
                return _cperm2;
            }
            set
            {
                _cperm2 = value;
            }
        }


        /// <summary>
        /// (壓密試驗)第三型第一次-加壓時排出水量
        /// </summary>
        public Nullable<decimal> Vwater1st3
        {
            get
            {
                return _vwater1st3;
            }
            set
            {
                _vwater1st3 = value;
            }
        }


        /// <summary>
        /// (壓密試驗)第三型第一次-加壓經過時間
        /// </summary>
        public Nullable<decimal> Time1st3
        {
            get
            {
                return _time1st3;
            }
            set
            {
                _time1st3 = value;
            }
        }


        /// <summary>
        /// (壓密試驗)第三型第二次-加壓時排出水量
        /// </summary>
        public Nullable<decimal> Vwater2nd3
        {
            get
            {
                return _vwater2nd3;
            }
            set
            {
                _vwater2nd3 = value;
            }
        }


        /// <summary>
        /// (壓密試驗)第三型第二次-加壓經過時間
        /// </summary>
        public Nullable<decimal> Time2nd3
        {
            get
            {
                return _time2nd3;
            }
            set
            {
                _time2nd3 = value;
            }
        }


        /// <summary>
        /// (壓密試驗)第三型之壓密係數(透水係數)
        /// </summary>
        public Nullable<decimal> Cperm3
        {
            get
            {
                return _cperm3;
            }
            set
            {
                _cperm3 = value;
            }
        }


        /// <summary>
        /// (壓密試驗)平均壓密係數(平均透水係數)
        /// </summary>
        public Nullable<decimal> CavgPerm
        {
            get
            {
                return _cavgperm;
            }
            set
            {
                // Writable directly; recomputed from the three coefficients only when a PCperm
                // setter runs.
                _cavgperm = value;
            }
        }


        /// <summary>
        /// (壓密試驗)第一型第一次-加壓時排出水量-Present
        /// </summary>
        public Nullable<decimal> PVwater1st1
        {
            get
            {
                return _vwater1st1;
            }
            set
            {
                _vwater1st1 = value;
                // Passing the property name lets OnDetailPropertyChanged recompute only the group
                // this reading belongs to.
                OnDetailPropertyChanged("PVwater1st1");
            }
        }


        /// <summary>
        /// (壓密試驗)第一型第一次-加壓經過時間-Present
        /// </summary>
        public Nullable<decimal> PTime1st1
        {
            get
            {
                return _time1st1;
            }
            set
            {
                _time1st1 = value;
                OnDetailPropertyChanged("PTime1st1");
            }
        }


        /// <summary>
        /// (壓密試驗)第一型第二次-加壓時排出水量-Present
        /// </summary>
        public Nullable<decimal> PVwater2nd1
        {
            get
            {
                return _vwater2nd1;
            }
            set
            {
                _vwater2nd1 = value;
                OnDetailPropertyChanged("PVwater2nd1");
            }
        }


        /// <summary>
        /// (壓密試驗)第一型第二次-加壓經過時間-Present
        /// </summary>
        public Nullable<decimal> PTime2nd1
        {
            get
            {
                return _time2nd1;
            }
            set
            {
                _time2nd1 = value;
                OnDetailPropertyChanged("PTime2nd1");
            }
        }


        /// <summary>
        /// (壓密試驗)第一型之壓密係數(透水係數)-Present
        /// </summary>
        public Nullable<decimal> PCperm1
        {
            get
            {
                return _cperm1;
            }
            set
            {
                _cperm1 = value;
                // Unlike the reading setters, this name selects the averaging step, so every
                // coefficient change, including the null stored when a reading is cleared,
                // rebuilds PCavgPerm.
                OnDetailPropertyChanged("PCperm1");
            }
        }


        /// <summary>
        /// (壓密試驗)第二型第一次-加壓時排出水量-Present
        /// </summary>
        public Nullable<decimal> PVwater1st2
        {
            get
            {
                return _vwater1st2;
            }
            set
            {
                _vwater1st2 = value;
                OnDetailPropertyChanged("PVwater1st2");
            }
        }


        /// <summary>
        /// (壓密試驗)第二型第一次-加壓經過時間-Present
        /// </summary>
        public Nullable<decimal> PTime1st2
        {
            get
            {
                return _time1st2;
            }
            set
            {
                _time1st2 = value;
                OnDetailPropertyChanged("PTime1st2");
            }
        }


        /// <summary>
        /// (壓密試驗)第二型第二次-加壓時排出水量-Present
        /// </summary>
        public Nullable<decimal> PVwater2nd2
        {
            get
            {
                return _vwater2nd2;
            }
            set
            {
                _vwater2nd2 = value;
                OnDetailPropertyChanged("PVwater2nd2");
            }
        }


        /// <summary>
        /// (壓密試驗)第二型第二次-加壓經過時間-Present
        /// </summary>
        public Nullable<decimal> PTime2nd2
        {
            get
            {
                return _time2nd2;
            }
            set
            {
                _time2nd2 = value;
                OnDetailPropertyChanged("PTime2nd2");
            }
        }


        /// <summary>
        /// (壓密試驗)第二型之壓密係數(透水係數)-Present
        /// </summary>
        public Nullable<decimal> PCperm2
        {
            get
            {
                return _cperm2;
            }
            set
            {
                _cperm2 = value;
                OnDetailPropertyChanged("PCperm2");
            }
        }


        /// <summary>
        /// (壓密試驗)第三型第一次-加壓時排出水量-Present
        /// </summary>
        public Nullable<decimal> PVwater1st3
        {
            get
            {
                return _vwater1st3;
            }
            set
            {
                _vwater1st3 = value;
                OnDetailPropertyChanged("PVwater1st3");
            }
        }


        /// <summary>
        /// (壓密試驗)第三型第一次-加壓經過時間-Present
        /// </summary>
        public Nullable<decimal> PTime1st3
        {
            get
            {
                return _time1st3;
            }
            set
            {
                _time1st3 = value;
                OnDetailPropertyChanged("PTime1st3");
            }
        }


        /// <summary>
        /// (壓密試驗)第三型第二次-加壓時排出水量-Present
        /// </summary>
        public Nullable<decimal> PVwater2nd3
        {
            get
            {
                return _vwater2nd3;
            }
            set
            {
                _vwater2nd3 = value;
                OnDetailPropertyChanged("PVwater2nd3");
            }
        }


        /// <summary>
        /// (壓密試驗)第三型第二次-加壓經過時間-Present
        /// </summary>
        public Nullable<decimal> PTime2nd3
        {
            get
            {
                return _time2nd3;
            }
            set
            {
                _time2nd3 = value;
                OnDetailPropertyChanged("PTime2nd3");
            }
        }


        /// <summary>
        /// (壓密試驗)第三型之壓密係數(透水係數)-Present
        /// </summary>
        public Nullable<decimal> PCperm3
        {
            get
            {
                return _cperm3;
            }
            set
            {
                _cperm3 = value;
                OnDetailPropertyChanged("PCperm3");
            }
        }


        /// <summary>
        /// (壓密試驗)平均壓密係數(平均透水係數)-Present
        /// </summary>
        public Nullable<decimal> PCavgPerm
        {
            get
            {
                return _cavgperm;
            }
            set
            {
                // Raises no change notification, which ends the chain: a reading change recomputes
                // a coefficient, the coefficient change recomputes this average, and nothing
                // follows.
                _cavgperm = value;
            }
        }
        #endregion

        #region Local Variable [內部用宣告]
        /// <summary>
        /// Computes (second volume minus first volume) * 60 / (second time minus first time), with
        /// callers passing (V2, V1, T2, T1): V2 = 30, V1 = 10, T2 = 5 and T1 = 3 give 20 * 60 / 2 =
        /// 600.
        /// </summary>
        Func<decimal, decimal, decimal, decimal, decimal> GetCperm = (arg1, arg2, arg3, arg4) =>
        {
            // Decimal division by zero throws DivideByZeroException; callers prevent it by
            // requiring the two times to differ.
            return (arg1 - arg2) * 60M / (arg3 - arg4);
        };
        #endregion

        /// <summary>
        /// A new row counts as empty until CheckNull sees a reading.
        /// </summary>
        public Test091101DetailEntry()
        {
            IsNullEntry = true;
        }

        #region Event Function [事件函式]
        /// <summary>
        /// Setting PVwater1st1 calls this with that name, which stores PCperm1; that setter calls
        /// this again with "PCperm1", which rebuilds the average and runs RefreshData and
        /// CheckNull; control then returns to the outer call, which runs RefreshData and CheckNull
        /// a second time.
        /// </summary>
        private void OnDetailPropertyChanged(string propertyName)
        {
            try
            {
                // Only a group-one name enters this block, so a change in one group leaves the
                // other groups' coefficients as they are.
                if (propertyName == "PVwater2nd1" || propertyName == "PVwater1st1" || propertyName == "PTime2nd1" || propertyName == "PTime1st1")
                {
                    // All four readings must be present and the two times must differ; otherwise
                    // the coefficient is cleared rather than left at its old value, e.g. clearing
                    // PTime1st1 sets PCperm1 to null.
                    if (this.PVwater2nd1 != null && this.PVwater1st1 != null && this.PTime2nd1 != null && this.PTime1st1 != null && this.PTime2nd1 != this.PTime1st1)
                    {
                        // The result goes through RoundNumeric(0) and is stored through PCperm1,
                        // whose setter re-enters this method.
                        PCperm1 = GetCperm(this.PVwater2nd1.Value, this.PVwater1st1.Value, this.PTime2nd1.Value, this.PTime1st1.Value).RoundNumeric(0);
                    }
                    else
                    {
                        PCperm1 = null;
                    }
                }

                if (propertyName == "PVwater2nd2" || propertyName == "PVwater1st2" || propertyName == "PTime2nd2" || propertyName == "PTime1st2")
                {
                    if (this.PVwater2nd2 != null && this.PVwater1st2 != null && this.PTime2nd2 != null && this.PTime1st2 != null && this.PTime2nd2 != this.PTime1st2)
                    {
                        // Group two follows the same rule with its own readings and re-enters this
                        // method through PCperm2.
                        PCperm2 = GetCperm(this.PVwater2nd2.Value, this.PVwater1st2.Value, this.PTime2nd2.Value, this.PTime1st2.Value).RoundNumeric(0);
                    }
                    else
                    {
                        PCperm2 = null;
                    }
                }

                if (propertyName == "PVwater2nd3" || propertyName == "PVwater1st3" || propertyName == "PTime2nd3" || propertyName == "PTime1st3")
                {
                    if (this.PVwater2nd3 != null && this.PVwater1st3 != null && this.PTime2nd3 != null && this.PTime1st3 != null && this.PTime2nd3 != this.PTime1st3)
                    {
                        PCperm3 = GetCperm(this.PVwater2nd3.Value, this.PVwater1st3.Value, this.PTime2nd3.Value, this.PTime1st3.Value).RoundNumeric(0);
                    }
                    else
                    {
                        PCperm3 = null;
                    }
                }

                // Reached from the coefficient setters, not directly from reading changes, so the
                // average is rebuilt in the nested call.
                if (propertyName == "PCperm1" || propertyName == "PCperm2" || propertyName == "PCperm3")
                {
                    // Only present coefficients are collected: PCperm1 = 600, PCperm2 null and
                    // PCperm3 = 400 give {600, 400}, so a missing group is left out rather than
                    // counted as zero.
                    List<decimal> averageList = new List<decimal>();

                    if (PCperm1 != null)
                    {
                        averageList.Add(PCperm1.Value);
                    }

                    if (PCperm2 != null)
                    {
                        averageList.Add(PCperm2.Value);
                    }

                    if (PCperm3 != null)
                    {
                        averageList.Add(PCperm3.Value);
                    }

                    Nullable<decimal> average = averageList.AutoAvg();
                    // A null from AutoAvg is stored as null; any other value goes through
                    // RoundNumeric(0).
                    PCavgPerm = average == null ? average : average.Value.RoundNumeric(0);
                }

                // Skipped when no callback is set, as on a newly constructed or deserialized row.
                if (RefreshData != null)
                {
                    RefreshData();
                }
                // Runs last so IsNullEntry reflects the value just stored, including a reading set
                // back to null.
                CheckNull();
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace, then rethrows to the setter that started the
                // recalculation; the field that setter wrote keeps its new value.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        #endregion


        /// <summary>
        /// Called after every recalculation: the row is empty while all its readings are.
        /// </summary>
        private void CheckNull()
        {
            // Reads the plain properties, so it sees values stored by either setter, but checks
            // only the twelve volumes and times; a row holding only coefficients or an average
            // still counts as empty.
            IsNullEntry = Vwater1st1 == null && Time1st1 == null && Vwater2nd1 == null && Time2nd1 == null
                && Vwater1st2 == null && Time1st2 == null && Vwater2nd2 == null && Time2nd2 == null
                && Vwater1st3 == null && Time1st3 == null && Vwater2nd3 == null && Time2nd3 == null;
        }

        /// <summary>
        /// Marks the row as empty whatever its readings hold; the mark lasts until the next P
        /// setter runs CheckNull.
        /// </summary>
        public void SetNoNull()
        {
            IsNullEntry = true;        
        }       
    }
    #endregion
}
