/*
 * Holds a list of detail rows and keeps a single warning text for the whole table. Assigning
 * DataList subscribes SetMsg to each row's SetMsg event. When a row raises that event,
 * OverProofInfo becomes the first row's non-empty OverProofInfo, or else the text the event
 * carried.
 */
using System;
using System.Collections.Generic;
using Test.Model;

namespace Entry.TestBase.Test02
{
    /// <summary>
    /// 
    /// 表02-06-01比重试验
    /// </summary>
    [Serializable]
    public class Test020601Entry:BaseEntry
    {
        #region property
        private List<Test020601DetailEntry> _datalist;
        public List<Test020601DetailEntry> DataList
        {
            get 
            {
                return _datalist;
            }
            set 
            {
                _datalist = value;
                // Subscribing happens only in this setter, so rows added to the list after
                // assignment are not wired to SetMsg.
                SetMsgEvent();
            }
        }
	
	#endregion


        private void SetMsgEvent()
        {
            if (_datalist == null)
            { return; }
            foreach (var item in _datalist)
            {
                item.SetMsg += new Test020601EntrySetStr(SetMsg);
            }

        }
        private void SetMsg(string value)
        {
            // A row that still fails keeps its warning shown, whichever row was edited last.
            foreach (var item in _datalist)
            {
                if (!string.IsNullOrEmpty(item.OverProofInfo))
                {
                    value = item.OverProofInfo;
                    break;
                }
            }
            OverProofInfo = value;
            
        }
    }
}
