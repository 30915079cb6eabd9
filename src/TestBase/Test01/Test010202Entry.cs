/*
 * Holds a record's detail rows in DetailList, which starts null and raises no change notice when
 * it is replaced.
 */
using System;
using System.Collections.Generic;

namespace Entry.TestBase.Test01
{
    [Serializable]
    public class Test010202Entry : BaseEntry
    {
        private List<Test010202DetailEntry> detailList;

        public List<Test010202DetailEntry> DetailList
        {
            get { return detailList; }
            set { detailList = value; }
        }
    }
}
