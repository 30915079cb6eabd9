/*
 * Softening-point entry that owns a list of detail rows and routes each row's SetMsg delegate to
 * its own SetMsg, which writes OverProofInfo. The list setter wires every row it is given; a null
 * list throws on Count.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test08
{
    /// <summary>
    /// 软化点（环球法）实体
    /// </summary>
    [Serializable]
    public class Test080101Entry : Entry.BaseEntry
    {
        public Test080101Entry()
        {
            dList = new List<Entry.TestBase.Test08.Test080101DetailEntry>();
        }
        public Test080101Entry(Test080101EntryRefreshData refreshData) : this()
        {
            RefreshData = refreshData;
        }
        [NonSerialized]
        public Test080101EntryRefreshData RefreshData;
        private List<Test080101DetailEntry> dList;
        public List<Test080101DetailEntry> DList
        {
            get { return dList; }
            set
            {
                dList = value;
                for (int i = 0; i < dList.Count; i++)
                {
                    InitDetail(dList[i]);
                }
            }
        }

        public void InitDetail(Test080101DetailEntry detail)
        {
            // The null check keeps a row from being subscribed twice when the same rows are
            // assigned again.
            if (detail.SetMsg == null)
            { 
                detail.SetMsg += new Test080101EntryShowMessage(SetMsg);
            }
        }
        public void SetMsg(string value)
        {
            OverProofInfo = value;
        }
    }
}
