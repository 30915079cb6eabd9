/*
 * Holds a grading table: a form title, two column titles, a Col1Value and a list of detail rows.
 * Col2Items lists the distinct Col2 keys of those rows. AddNewRow and RemoveNullRow change the
 * list and then call the optional RefreshData callback so the owner can redraw.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Entry.TestBase.Test09
{
    using System.Windows.Forms;


    [Serializable]
    public class AggrGradEntry : BaseEntry
    {
        /// <summary>
        /// Optional callback, excluded from serialization, so it is null after deserialization.
        /// </summary>
        [NonSerialized]
        public Test090103EntryRefreshData RefreshData;

        public AggrGradEntry()
        {
            // DetailEntry starts as an empty list, so AddNewRow works at once. The public setter
            // can still replace it.
            this.detailEntry = new List<AggrGradDetailEntry>();
        }

        public AggrGradEntry(Test090103EntryRefreshData refreshData)
            : this()
        {
            this.RefreshData = refreshData;
        }

        private String m_FormTitle;

        public String FormTitle { get => this.m_FormTitle; set => this.m_FormTitle = value; }

        private String m_Col2Tilte;

        public String Col2Tilte { get => this.m_Col2Tilte; set => this.m_Col2Tilte = value; }

        private String m_Col3Tilte;

        public String Col3Tilte { get => this.m_Col3Tilte; set => this.m_Col3Tilte = value; }
        
        /// <summary>
        /// Rebuilt on each read from the current rows, keeping the order in which each key first
        /// appears.
        /// </summary>
        public List<String> Col2Items => ((from item in this.DetailEntry select item.key.Col2).Distinct()).ToList();

        private String m_Col1Value;

        public String Col1Value { get => this.m_Col1Value; set => this.m_Col1Value = value; }

        private List<AggrGradDetailEntry> detailEntry;
        public List<AggrGradDetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }

        private String m_SaveValidMsg;

        public String SaveValidMsg { get => this.m_SaveValidMsg; set => this.m_SaveValidMsg = value; }
        
        public void AddNewRow()
        {
            var riTestdata = new AggrGradDetailEntry();
            this.DetailEntry.Add(riTestdata);
            this.RefreshData?.Invoke();
        }

        public void RemoveNullRow()
        {
            // Iterates a copy so rows can be removed from DetailEntry without breaking the
            // enumeration. A row is empty when its key columns are blank and no sieve value is set.
            var tempList = this.DetailEntry.ToList();
            foreach (var item in tempList)
            {
                if (string.IsNullOrEmpty(item.key.Col1) && string.IsNullOrEmpty(item.key.Col2) && string.IsNullOrEmpty(item.key.Col3)
                    && item.GetType().GetProperties().Where(p => p.PropertyType == typeof(Decimal?)).All(p => p.GetValue(item) == null))
                {
                    this.DetailEntry.Remove(item);
                }
            }

            this.RefreshData?.Invoke();
        }
    }
}
