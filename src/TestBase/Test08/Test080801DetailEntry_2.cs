/*
 * Holds one detail row that records two pairs of bottom and top readings and derives their
 * differences and their average, plus a short report label chosen from a fixed set of
 * descriptions. Every property setter here except Upload and Download calls OnPropertyChanged with
 * its own name. OnValueChangedCals first runs the base handler. It then recomputes DiffSfpt1,
 * DiffSfpt2 and AvgDiffSfpt whenever any of the four readings is named, and maps CasePEEVA to
 * RsltReport when CasePEEVA is named. The CasePEEVA and RsltReport constants pair up by their
 * number suffix.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test08
{
    /// <summary>
    /// 橡胶改性沥青软化点的测定的明细项
    /// </summary>
    [Serializable]
    public class Test080801DetailEntry_2 : BaseEntry
    {
        #region value

        /// <summary>
        /// Must match the selected text exactly, because the mapping below uses string equality, so
        /// any difference in characters yields no report label.
        /// </summary>
        private const string CasePEEVA1 = "均匀的，无结皮和沉淀";
        private const string CasePEEVA2 = "在杯边缘有轻微的聚合物结皮";
        private const string CasePEEVA3 = "在整个表面有薄的聚合物结皮";
        private const string CasePEEVA4 = "在整个表面有厚度聚合物结皮(大于0.8mm)";
        private const string CasePEEVA5 = "无表面结皮但容器底部有薄的沉淀";
        private const string CasePEEVA6 = "无表面结皮但容器底部有厚的沉淀(大于6mm)";

        /// <summary>
        /// RsltReportN is the label stored when CasePEEVA equals CasePEEVAN.
        /// </summary>
        private const string RsltReport1 = "均匀";
        private const string RsltReport2 = "边缘轻微结皮";
        private const string RsltReport3 = "薄的全面结皮";
        private const string RsltReport4 = "厚的全面结皮";
        private const string RsltReport5 = "薄的底部沉淀";
        private const string RsltReport6 = "厚的底部沉淀";


        #endregion

        #region field


        private decimal? _sfptbottom1;
        private decimal? _sfpttop1;
        private decimal? _diffsfpt1;
        private decimal? _sfptbottom2;
        private decimal? _sfpttop2;
        private decimal? _diffsfpt2;
        private decimal? _avgdiffsfpt;
        private string _casepeeva;
        private string _rsltreport;

        private int _upload = 0;
        private int _download = 0;

        #endregion

        #region property


        public decimal? SfptBottom1
        {
            get { return _sfptbottom1; }
            set { _sfptbottom1 = value; OnPropertyChanged("SfptBottom1"); }
        }
        public decimal? SfptTop1
        {
            get { return _sfpttop1; }
            set { _sfpttop1 = value; OnPropertyChanged("SfptTop1"); }
        }
        public decimal? DiffSfpt1
        {
            get { return _diffsfpt1; }
            set { _diffsfpt1 = value; OnPropertyChanged("DiffSfpt1"); }
        }

        public decimal? SfptBottom2
        {
            get { return _sfptbottom2; }
            set { _sfptbottom2 = value; OnPropertyChanged("SfptBottom2"); }
        }
        public decimal? SfptTop2
        {
            get { return _sfpttop2; }
            set { _sfpttop2 = value; OnPropertyChanged("SfptTop2"); }
        }
        public decimal? DiffSfpt2
        {
            get { return _diffsfpt2; }
            set { _diffsfpt2 = value; OnPropertyChanged("DiffSfpt2"); }
        }
        public decimal? AvgDiffSfpt
        {
            get { return _avgdiffsfpt; }
            set { _avgdiffsfpt = value; OnPropertyChanged("AvgDiffSfpt"); }
        }
        public string CasePEEVA
        {
            get { return _casepeeva; }
            set { _casepeeva = value; OnPropertyChanged("CasePEEVA"); }
        }
        public string RsltReport
        {
            get { return _rsltreport; }
            set { _rsltreport = value; OnPropertyChanged("RsltReport"); }
        }

        /// <summary>
        /// Unlike the other properties, Upload and Download raise no change notification.
        /// </summary>
        public int Upload
        {
            get { return _upload; }
            set { _upload = value; }
        }
        
        public int Download
        {
            get { return _download; }
            set { _download = value; }
        }
        

        #endregion

        public override void OnValueChangedCals(string PropertyName)
        {
            // Base handling runs before this row's own calculations, for every property name.
            base.OnValueChangedCals(PropertyName);

            // A change to any of the four readings recomputes both differences and the average, so
            // editing one pair still refreshes the average.
            if (PropertyName == "SfptBottom1" || PropertyName == "SfptTop1" ||
                PropertyName == "SfptBottom2" || PropertyName == "SfptTop2")
            {
                if (this.SfptBottom1 != null && this.SfptTop1 != null)
                {
                    // The absolute value makes the order within the pair irrelevant. Example:
                    // bottom 52.3 and top 50.1 give 2.2.
                    this.DiffSfpt1 = Math.Abs(this.SfptBottom1.Value - this.SfptTop1.Value).RoundNumeric(1);
                }
                else
                {
                    // An incomplete pair clears its difference, so the average below leaves it out
                    // instead of using an old value.
                    this.DiffSfpt1 = null;
                }

                if (this.SfptBottom2 != null && this.SfptTop2 != null)
                {
                    this.DiffSfpt2 = Math.Abs(this.SfptBottom2.Value - this.SfptTop2.Value).RoundNumeric(1);
                }
                else
                {
                    this.DiffSfpt2 = null;
                }


                // Reads DiffSfpt1 and DiffSfpt2 as just written above, so both differences must be
                // set before this step. Example: 2.2 and 1.0 average to 1.6. With only one pair
                // complete, the average is that pair's difference; with neither complete, it is
                // null.
                if (this.DiffSfpt1 != null && this.DiffSfpt2 != null)
                {
                    this.AvgDiffSfpt = ((this.DiffSfpt1.Value + this.DiffSfpt2.Value) / 2).RoundNumeric(1);
                }
                else 
                {
                    if (this.DiffSfpt1 != null && this.DiffSfpt2 == null)
                    {
                        this.AvgDiffSfpt = this.DiffSfpt1.Value.RoundNumeric(1);
                    }
                    else if (this.DiffSfpt1 == null && this.DiffSfpt2 != null)
                    {
                        this.AvgDiffSfpt = this.DiffSfpt2.Value.RoundNumeric(1);
                    }
                    else
                    {
                        this.AvgDiffSfpt = null;
                    }
                }
            }



            // A null or unrecognized description clears RsltReport rather than keeping the
            // previous label.
            if (PropertyName == "CasePEEVA")
            {
                if (CasePEEVA != null)
                {
                    if (CasePEEVA == CasePEEVA1)
                    {
                        this.RsltReport = RsltReport1;
                    }
                    else if (CasePEEVA == CasePEEVA2)
                    {
                        this.RsltReport = RsltReport2;
                    }
                    else if (CasePEEVA == CasePEEVA3)
                    {
                        this.RsltReport = RsltReport3;
                    }
                    else if (CasePEEVA == CasePEEVA4)
                    {
                        this.RsltReport = RsltReport4;
                    }
                    else if (CasePEEVA == CasePEEVA5)
                    {
                        this.RsltReport = RsltReport5;
                    }
                    else if (CasePEEVA == CasePEEVA6)
                    {
                        this.RsltReport = RsltReport6;
                    }
                    else
                    {
                        this.RsltReport = null;
                    }
                }
                else
                {
                    this.RsltReport = null;
                }
            }
        }
    }
}
