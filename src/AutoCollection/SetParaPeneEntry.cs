/*
 * Holds a total count, SpecTotNumPene, and a list of SpecInfoEntry items on top of
 * SetParaBaseEntry, as plain properties with no change notification.
 */
using System;
using System.Collections.Generic;

namespace Entry.AutoCollection
{
    public class SetParaPeneEntry : SetParaBaseEntry
    {
        private int _specTotNumPene;
        private List<SpecInfoEntry> _specInfo;

        public Int32 SpecTotNumPene
        {
            get { return _specTotNumPene; }
            set { _specTotNumPene = value; }
        }
        /// <summary>
        /// SpecInfo is null until assigned, and the setter keeps the caller's list reference rather
        /// than a copy.
        /// </summary>
        public List<SpecInfoEntry> SpecInfo
        {
            get { return _specInfo; }
            set { _specInfo = value; }
        }
    }
}
