/*
 * Holds a test record with up to two detail rows whose AvgGravelCont values are averaged into
 * PAvgGravelCont. AddNewRow subscribes AutoAvg on each new row, so a row can ask the entry to
 * recompute the average; the entry then calls RefreshData. The name PDgrainMax only invokes the
 * setEnabled callback, and nothing is computed from it here.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test02
{
    [Serializable]
    public class Test021901Entry : BaseEntry
    {
        public Test021901Entry() {
            detailEntry = new List<Test021901DetailEntry>();
        }

        /// <summary>
        /// refreshData is stored in RefreshData, which is inherited from BaseEntry because this
        /// class does not declare it.
        /// </summary>
        public Test021901Entry(Action refreshData,Test020501EntrySetEnabled SetEnabled) : this(){
            RefreshData = refreshData;
            setEnabled = SetEnabled;
        }

        /// <summary>
        /// NonSerialized, so it is null after deserialization. OnValueChangedCals checks it for
        /// null before calling.
        /// </summary>
        [NonSerialized]
        public Test020501EntrySetEnabled setEnabled;

        public const int DETAIL_COUNT = 2;

        public const int DGRAIN_MAX = 19;

        private string _testserialid;
        public string TestSerialID {
            get { return _testserialid; }
            set { _testserialid = value; }
        }


        private decimal? _dgrainmax;
        public decimal? DgrainMax {
            get { return _dgrainmax; }
            set { _dgrainmax = value; }
        }


        private decimal? _avggravelcont;
        public decimal? AvgGravelCont {
            get { return _avggravelcont; }
            set { _avggravelcont = value; }
        }


        public decimal? PDgrainMax {
            get { return _dgrainmax; }
            set { 
                _dgrainmax = value;
                OnPropertyChanged("PDgrainMax");
            }
        }


        public decimal? PAvgGravelCont {
            get { return _avggravelcont; }
            set { 
                _avggravelcont = value;
                OnPropertyChanged("PAvgGravelCont");
            }
        }

        private List<Test021901DetailEntry> detailEntry;
        public List<Test021901DetailEntry> DetailEntry {
            get { return detailEntry; }
            set { detailEntry = value; }
        }

        #region OnValueChangedCals
        /// <summary>
        /// 界面相关属性值改变时的计算
        /// </summary>
        /// <param name="propertyName"></param>
        public override void OnValueChangedCals(string propertyName) {
            try {
                if (propertyName == "PDgrainMax") {
                    if (setEnabled != null) {
                        setEnabled();
                    }

                }

            } catch (Exception ex) {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 自动计算颗粒平均含量
        /// </summary>
        private void AutoAvg() {
            // Collects the averages of whichever rows have been added.
            List<decimal?> _list = new List<decimal?>();
            // A row with no average still adds a null entry, which leaves TestCalculate.GetAve to
            // decide how nulls count.
            foreach (Test021901DetailEntry item in DetailEntry)
                _list.Add(item.AvgGravelCont);
            decimal? avg =TestCalculate.GetAve(_list);

            // A null result clears PAvgGravelCont. Any other result is kept to 2 decimals.
            if (avg != null)
                PAvgGravelCont = DataConvert.RoundNumeric(avg.Value, 2);
            else
                PAvgGravelCont = null;
            // Refreshes even when the average was cleared, so the view shows the null as well.
            if (RefreshData != null)
                RefreshData();
         }
        #endregion

        public void AddNewRow() {
            // Capped at DETAIL_COUNT, which is 2. TestSerial is the 1-based position, so the rows
            // are numbered 1 and 2.
            if (DetailEntry.Count >= Test021901Entry.DETAIL_COUNT)
                return;

            Test021901DetailEntry entity = new Test021901DetailEntry() {
                RefreshData = RefreshData,TestSerial=DetailEntry.Count+1
            };
            // This subscription is how a row's edits reach the entry's average.
            entity.AutoAvg += new Test021901EntryAutoAvg(AutoAvg);

            DetailEntry.Add(entity);

            if (RefreshData != null)
                RefreshData();
        }
    }
}
