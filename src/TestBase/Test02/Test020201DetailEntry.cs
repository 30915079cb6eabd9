/*
 * Holds one detail row of a test with three repeated measurements, each made of a dried sample
 * mass, a needle and flaky grain mass and a content percentage, plus an average content. The six
 * mass setters store their value and then go through ThisCalc, which invokes the externally
 * assigned thisCalc delegate with the whole entry. The content and average properties are plain
 * storage, and nothing in this class computes them. IsInit and a null delegate both suppress the
 * callback, and the delegate is left out of serialization.
 */
using System;

namespace Entry.TestBase.Test02
{
    [Serializable]
    public class Test020201DetailEntry : BaseEntry
    {
        #region 基本属性
        /// <summary>
        /// While true, the mass setters still store their value but skip thisCalc, so fields can be
        /// filled one at a time without running the calculation after each assignment.
        /// </summary>
        public bool IsInit { get; set; }

        private int? _testserial;
        /// <summary>
        /// 试验次数
        /// </summary>
        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        private decimal? _msmpl1;
        /// <summary>
        /// 试样干燥后的总质量（g）
        /// </summary>
        public decimal? mSmpl1
        {
            get { return _msmpl1; }
            set
            {
                _msmpl1 = value;
                // Each mass change hands the whole entry to thisCalc, when it is assigned and
                // IsInit is false.
                ThisCalc();
            }
        }

        private decimal? _mneedleflakygrain1;
        /// <summary>
        /// 其中针状和片状颗粒的总质量（g）
        /// </summary>
        public decimal? mNeedleFlakyGrain1
        {
            get { return _mneedleflakygrain1; }
            set
            {
                _mneedleflakygrain1 = value;
                ThisCalc();
            }
        }

        /// <summary>
        /// Plain storage with no ThisCalc call, so a thisCalc handler that writes its result here
        /// does not trigger itself again.
        /// </summary>
        private decimal? _needleflakygraincont1;
        /// <summary>
        /// 针、片状颗粒含量（%）
        /// </summary>
        public decimal? NeedleFlakyGrainCont1
        {
            get { return _needleflakygraincont1; }
            set { _needleflakygraincont1 = value; }
        }

        private decimal? _msmpl2;
        /// <summary>
        /// 试样干燥后的总质量（g）
        /// </summary>
        public decimal? mSmpl2
        {
            get { return _msmpl2; }
            set
            {
                _msmpl2 = value;
                ThisCalc();
            }
        }

        private decimal? _mneedleflakygrain2;
        /// <summary>
        /// 其中针状和片状颗粒的总质量（g）
        /// </summary>
        public decimal? mNeedleFlakyGrain2
        {
            get { return _mneedleflakygrain2; }
            set
            {
                _mneedleflakygrain2 = value;
                ThisCalc();
            }
        }

        private decimal? _needleflakygraincont2;
        /// <summary>
        /// 针、片状颗粒含量（%）
        /// </summary>
        public decimal? NeedleFlakyGrainCont2
        {
            get { return _needleflakygraincont2; }
            set { _needleflakygraincont2 = value; }
        }

        private decimal? _msmpl3;
        /// <summary>
        /// 试样干燥后的总质量（g）
        /// </summary>
        public decimal? mSmpl3
        {
            get { return _msmpl3; }
            set
            {
                _msmpl3 = value;
                ThisCalc();
            }
        }

        private decimal? _mneedleflakygrain3;
        /// <summary>
        /// 其中针状和片状颗粒的总质量（g）
        /// </summary>
        public decimal? mNeedleFlakyGrain3
        {
            get { return _mneedleflakygrain3; }
            set
            {
                _mneedleflakygrain3 = value;
                ThisCalc();
            }
        }

        private decimal? _needleflakygraincont3;
        /// <summary>
        /// 针、片状颗粒含量（%）
        /// </summary>
        public decimal? NeedleFlakyGrainCont3
        {
            get { return _needleflakygraincont3; }
            set { _needleflakygraincont3 = value; }
        }

        /// <summary>
        /// Plain storage like the per-measurement contents; no code in this class derives it from
        /// them.
        /// </summary>
        private decimal? _avgneedleflakygraincont;
        /// <summary>
        /// 针、片状颗粒平均含量（%）
        /// </summary>
        public decimal? AvgNeedleFlakyGrainCont
        {
            get { return _avgneedleflakygraincont; }
            set { _avgneedleflakygraincont = value; }
        }

        #endregion

        #region 属性改变后的处理

        /// <summary>
        /// Marked NonSerialized, so a deserialized entry has a null thisCalc, and ThisCalc does
        /// nothing until a handler is assigned again.
        /// </summary>
        [System.NonSerialized]
        public Calcs thisCalc;
        /// <summary>
        /// The handler receives the entry whose mass changed, so it can read all six masses and
        /// write the content fields in one call.
        /// </summary>
        public delegate void Calcs(Test020201DetailEntry entry);

        /// <summary>
        /// The null check lets entries without a handler accept mass values as plain storage.
        /// </summary>
        void ThisCalc()
        {
            if (IsInit == false && thisCalc != null)
            {
                thisCalc(this);
            }
        }
        #endregion
    }

}
