/*
 * Stores two slump readings, their average, a slump extension value and two sets of string-valued
 * observations. Every value has a plain property and a P-prefixed twin on the same backing field,
 * and only PSlump1 and PSlump2 raise OnPropertyChanged. When OnValueChangedCals is called for
 * either of those names, AutoAvgSlump recomputes PAvgSlump from the two readings.
 */
using System;

namespace Entry.TestBase.Test05
{
    
    [Serializable]
    public class Test050501DetailEntry : BaseEntry
    {
        private Decimal? _slump1;
        public Decimal? Slump1
        {
            get { return _slump1; }
            set { _slump1 = value; }
        }

        private Decimal? _slump2;
        public Decimal? Slump2
        {
            get { return _slump2; }
            set { _slump2 = value; }
        }

        /// <summary>
        /// Derived from the two readings by AutoAvgSlump; it is null whenever either reading is
        /// null.
        /// </summary>
        private Decimal? _avgslump;
        public Decimal? AvgSlump
        {
            get { return _avgslump; }
            set { _avgslump = value; }
        }

        private Decimal? _slumpextend;
        public Decimal? SlumpExtend
        {
            get { return _slumpextend; }
            set { _slumpextend = value; }
        }

        /// <summary>
        /// Observation values are strings, so they are stored as entered with no numeric parsing.
        /// </summary>
        private String _roddegree1;
        public String RodDegree1
        {
            get { return _roddegree1; }
            set { _roddegree1 = value; }
        }

        private String _sandcont1;
        public String SandCont1
        {
            get { return _sandcont1; }
            set { _sandcont1 = value; }
        }

        private String _visc1;
        public String Visc1
        {
            get { return _visc1; }
            set { _visc1 = value; }
        }

        private String _waterretention1;
        public String WaterRetention1
        {
            get { return _waterretention1; }
            set { _waterretention1 = value; }
        }

        private String _roddegree2;
        public String RodDegree2
        {
            get { return _roddegree2; }
            set { _roddegree2 = value; }
        }

        private String _sandcont2;
        public String SandCont2
        {
            get { return _sandcont2; }
            set { _sandcont2 = value; }
        }

        private String _visc2;
        public String Visc2
        {
            get { return _visc2; }
            set { _visc2 = value; }
        }

        private String _waterretention2;
        public String WaterRetention2
        {
            get { return _waterretention2; }
            set { _waterretention2 = value; }
        }
        /// <summary>
        /// Shares _slump1 with Slump1; writing Slump1 changes the same value without notification
        /// or averaging.
        /// </summary>
        public Decimal? PSlump1
        {
            get { return _slump1; }
            set { _slump1 = value; OnPropertyChanged("PSlump1"); }
        }

        public Decimal? PSlump2
        {
            get { return _slump2; }
            set { _slump2 = value; OnPropertyChanged("PSlump2"); }
        }

        /// <summary>
        /// The setter raises nothing, so this class does not announce the recalculated average.
        /// </summary>
        public Decimal? PAvgSlump
        {
            get { return _avgslump; }
            set { _avgslump = value; }
        }

        /// <summary>
        /// PSlumpExtend and the string twins below only alias their backing fields, and none of
        /// them triggers a calculation.
        /// </summary>
        public Decimal? PSlumpExtend
        {
            get { return _slumpextend; }
            set { _slumpextend = value; }
        }

        public String PRodDegree1
        {
            get { return _roddegree1; }
            set { _roddegree1 = value; }
        }

        public String PSandCont1
        {
            get { return _sandcont1; }
            set { _sandcont1 = value; }
        }

        public String PVisc1
        {
            get { return _visc1; }
            set { _visc1 = value; }
        }

        public String PWaterRetention1
        {
            get { return _waterretention1; }
            set { _waterretention1 = value; }
        }

        public String PRodDegree2
        {
            get { return _roddegree2; }
            set { _roddegree2 = value; }
        }

        public String PSandCont2
        {
            get { return _sandcont2; }
            set { _sandcont2 = value; }
        }

        public String PVisc2
        {
            get { return _visc2; }
            set { _visc2 = value; }
        }

        public String PWaterRetention2
        {
            get { return _waterretention2; }
            set { _waterretention2 = value; }
        }

        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // The base handler runs first, then the slump average; any exception is logged and
                // rethrown to the caller.
                base.OnValueChangedCals(propertyName);
                if (propertyName == "PSlump1" || propertyName == "PSlump2" )
                {
                    AutoAvgSlump();
                }
            }
            catch (Exception ex)
            {
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// Reads through the P-prefixed properties, which return the same backing fields as Slump1
        /// and Slump2.
        /// </summary>
        private void AutoAvgSlump()
        { 

            // If either reading is missing, the average is cleared rather than computed from a
            // single value.
            if(PSlump1 == null || PSlump2 == null)
            {
                this.PAvgSlump = null;
                return;
            }
            // Plain arithmetic mean; for example, 180 and 185 give 182.5, which is then passed to
            // Near5.
            Func<Decimal, Decimal, Decimal> GetAvg = (v1, v2) =>
                {
                    return (v1 + v2) / 2;
                };

            // The mean goes through Utlity.DataConvert.Near5 before it is stored.
            this.PAvgSlump = Utlity.DataConvert.Near5(GetAvg(PSlump1.Value, PSlump2.Value));
        }

    }
}
