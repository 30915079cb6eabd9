/*
 * Wraps a fee view record and derives a status label and an unpaid amount from it; FeeTest must be
 * set before either is read.
 */
using System;
using System.Xml.Serialization;
using Test.Model;

namespace Entry.FeeManage
{
    [Serializable]
    public class FeeTestModel : BaseEntry
    {
        private VFeeTestModel model;

        public VFeeTestModel FeeTest
        {
            get { return model; }
            set { model = value; }
        }

        public string TestState
        {
            get
            {
                if (!FeeTest.TestState.HasValue)
                    return string.Empty;
                // The ?? operator turns a null lookup result into empty text.
                return FeeCommonKey.FEE_STATUS[FeeTest.TestState.Value] ?? string.Empty;
            }
        }

        public decimal? NotAcceptAmount
        {
            get
            {
                if (!FeeTest.TestFee.HasValue)
                    return null;
                // No practical fee means the whole test fee is unpaid; for example, 300 with 120
                // paid leaves 180.
                if (!FeeTest.PracticalFee.HasValue)
                    return FeeTest.TestFee;
                else
                    return FeeTest.TestFee - FeeTest.PracticalFee;
            }
        }
    }
}
