/*
 * Keeps a list of detail rows and summary statistics of their horizontal (PFhori) and vertical
 * (PFvert) values. AutoAccess computes, for each direction, an average rounded to a whole number
 * and an S and a Cv rounded to one decimal, using Utlity's AutoAvg, AutoS and AutoCv on rows that
 * have a value. The plain and P-prefixed statistic properties share the same fields. AddNewRow
 * numbers each new row, passes it RefreshData, and then invokes RefreshData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test13
{
    [Serializable]
    public class Test130201Entry : BaseEntry
    {
        public const int DETAIL1_COUNT = 10;

        private String _testserialid;
        private Decimal? _avgvert;
        private Decimal? _svert;
        private Decimal? _cvvert;
        private Decimal? _avghori;
        private Decimal? _shori;
        private Decimal? _cvhori;

        private List<Test130201DetailEntry> detailEntry;

        public Test130201Entry()
        {
            // Starts with an empty list, so AutoAccess and AddNewRow can run right after
            // construction.
            detailEntry = new List<Test130201DetailEntry>();
        }

        public Test130201Entry(Action refreshData)
            : this()
        {
            // Chains to this(), so the list exists before the callback is stored. The callback is
            // later handed to every row AddNewRow creates.
            RefreshData = refreshData;
        }

        public String TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        public Decimal? AvgVert
        {
            get { return _avgvert; }
            set { _avgvert = value; }
        }

        public Decimal? Svert
        {
            get { return _svert; }
            set { _svert = value; }
        }

        public Decimal? CvVert
        {
            get { return _cvvert; }
            set { _cvvert = value; }
        }

        public Decimal? AvgHori
        {
            get { return _avghori; }
            set { _avghori = value; }
        }

        public Decimal? Shori
        {
            get { return _shori; }
            set { _shori = value; }
        }

        public Decimal? CvHori
        {
            get { return _cvhori; }
            set { _cvhori = value; }
        }

        public Decimal? PAvgVert
        {
            get { return _avgvert; }
            set { _avgvert = value; }
        }

        public Decimal? PSvert
        {
            get { return _svert; }
            set { _svert = value; }
        }

        public Decimal? PCvVert
        {
            get { return _cvvert; }
            set { _cvvert = value; }
        }

        public Decimal? PAvgHori
        {
            get { return _avghori; }
            set { _avghori = value; }
        }

        public Decimal? PShori
        {
            get { return _shori; }
            set { _shori = value; }
        }

        public Decimal? PCvHori
        {
            get { return _cvhori; }
            set { _cvhori = value; }
        }

        public List<Test130201DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }

        /// <summary>
        /// Rows with no value for a direction are skipped. When no row has one, that direction's
        /// average, S and Cv are all cleared.
        /// </summary>
        public void AutoAccess()
        {
            var fhoris = DetailEntry.Where(o => o.PFhori.HasValue).Select(o => o.PFhori.Value).ToList();

            if (fhoris.Count == 0)
            {
                AvgHori = null;
                Shori = null;
                CvHori = null;
            }
            else
            {
                // The average is rounded to zero decimals. If the mean came out as 102.4, AvgHori
                // would be 102.
                AvgHori = Convert.ToDecimal(fhoris.AutoAvg()).RoundNumeric(0);

                Decimal? st = fhoris.AutoS();
                // S is kept only when the average is non-null, and Cv below only when S is
                // non-null. A null earlier in the chain clears the later statistics.
                Shori = st == null || AvgHori == null ? null : st.Value.RoundNumeric(1);

                Decimal? cv =fhoris.AutoCv();
                CvHori = cv == null || Shori == null ? null : cv.Value.RoundNumeric(1);
            }

            // Same steps for the vertical values, computed independently of the horizontal ones.
            var fverts = DetailEntry.Where(o => o.PFvert.HasValue).Select(o => o.PFvert.Value).ToList();

            if (fverts.Count == 0)
            {
                AvgVert = null;
                Svert = null;
                CvVert = null;
            }
            else
            {
                AvgVert = Convert.ToDecimal(fverts.AutoAvg()).RoundNumeric(0);

                Decimal? st = fverts.AutoS();
                Svert = st == null || AvgVert == null ? null : st.Value.RoundNumeric(1);

                Decimal? cv = fverts.AutoCv();
                CvVert = cv == null || Svert == null ? null : cv.Value.RoundNumeric(1);
            }
        }

        public void AddNewRow()
        {
            // The serial is the current row count plus one, so with three rows the new row gets 4.
            Int32 testserial = this.DetailEntry.Count + 1;

            Test130201DetailEntry detail = new Test130201DetailEntry();
            detail.TestSerial = testserial;
            detail.RefreshData = RefreshData;

            DetailEntry.Add(detail);

            if (RefreshData != null)
            {
                // Runs after the row is added, so the refresh sees it.
                RefreshData();
            }
        }
    }
}
