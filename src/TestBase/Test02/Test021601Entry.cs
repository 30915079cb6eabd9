/*
 * Holds a test record with at most one detail row and keeps that row's TestSerialID in step with
 * its own. Setting TestSerialID copies the value to every existing row, and AddNewRow gives a new
 * row the current value. SmplGrainGrade and PSmplGrainGrade share one field, and neither raises a
 * change notification.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test02
{
    [Serializable]
    public class Test021601Entry : BaseEntry
    {
        public const int DETAIL_COUNT = 1;

        [NonSerialized]
        public Test021601EntryRefreshData RefreshData;

        public Test021601Entry() {
            detailEntry = new List<Test021601DetailEntry>();
        }

        public Test021601Entry(Test021601EntryRefreshData refreshData) : this(){
            RefreshData = refreshData;
        }

        private string _testserialid;
        public string TestSerialID {
            get { return _testserialid; }
            set { 
                _testserialid = value;
                // Runs on every set, including a null value, so existing rows take the new ID at
                // once.
                InitDetailTestSerialID();
            }
        }

        private bool _smplgraingrade = false;
        public bool SmplGrainGrade {
            get { return _smplgraingrade; }
            set { _smplgraingrade = value; }
        }



        /// <summary>
        /// Reads and writes the same field as SmplGrainGrade, so either name sees the other's
        /// changes.
        /// </summary>
        public bool PSmplGrainGrade {
            get { return _smplgraingrade; }
            set { _smplgraingrade = value; }
        }


        private List<Test021601DetailEntry> detailEntry;
        public List<Test021601DetailEntry> DetailEntry {
            get { return detailEntry; }
            set { detailEntry = value; }
        }

        private void InitDetailTestSerialID() {
            try {
                foreach (Test021601DetailEntry o in detailEntry) {
                    o.TestSerialID = TestSerialID;
                }
            } catch (Exception ex) {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        public void AddNewRow() {
            // DETAIL_COUNT is 1, so a second call returns without adding a row or refreshing.
            if (DetailEntry.Count >= Test021601Entry.DETAIL_COUNT)
                return;

            Test021601DetailEntry entity = new Test021601DetailEntry {
                TestSerialID = TestSerialID,
            };

            DetailEntry.Add(entity);

            if (RefreshData != null)
                RefreshData();
        }
    }
}
