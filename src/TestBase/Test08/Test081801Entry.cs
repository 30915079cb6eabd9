/*
 * Dispersion-test entry holding the rotor model and speed with change notification, Upload and
 * Download counters, and a list of detail rows. Setting AprtViscList hands the first three rows
 * this entry's SetMsg as their message handler, and that handler writes OverProofInfo.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test08
{
    #region 表实体
    /// <summary>
    /// 分散性试验实体
    /// </summary>
    [Serializable]
    public class Test081801Entry : Entry.BaseEntry
    {
        private string _rotormodel;
        private string _rotorspeed;
        private List<Test081801DetailEntry> aprtViscList;


        public string RotorModel
        {
            get { return _rotormodel; }
            set 
            { 
                _rotormodel = value;
                OnPropertyChanged("RotorModel");
            }
        }

        public string RotorSpeed
        {
            get { return _rotorspeed; }
            set 
            { 
                _rotorspeed = value;
                OnPropertyChanged("RotorSpeed");
            }
        }

        private int _upload = 0;
        public int Upload
        {
            set { _upload = value; }
            get { return _upload; }
        }

        private int _download = 0;
        public int Download
        {
            set { _download = value; }
            get { return _download; }
        }

        /// <summary>
        /// 数据值集合
        /// </summary>
        public List<Entry.TestBase.Test08.Test081801DetailEntry> AprtViscList
        {
            get { return aprtViscList; }
            set
            {
                aprtViscList = value;
                // Only indexes 0 to 2 are wired, so the list must hold at least three rows; any
                // rows beyond the third get no message handler.
                InitDetail(aprtViscList[0]);
                InitDetail(aprtViscList[1]);
                InitDetail(aprtViscList[2]);
            }
        }

        public void InitDetail(Test081801DetailEntry detail)
        {
            // A row that already has a handler is skipped, so assigning the same rows again does
            // not subscribe twice.
            if (detail.SetMsg == null)
            {
                detail.SetMsg += new Test081801EntryShowAvgMessage(SetMsg);
            }
        }
        public void SetMsg(string value)
        {
            OverProofInfo = value;
        }

    }
    #endregion
}
