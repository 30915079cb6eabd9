/*
 * Turns a TestSation value into an array of stage labels using >= comparisons, so the result
 * follows the numeric order of the TestSation members. In multi-step mode every stage reached is
 * listed in order, and in one-step mode only the highest one. The quick-test variant never offers
 * the order stage.
 */
using Entry;
using System.Collections.Generic;
using System.Linq;

namespace Utlity
{
    /// <summary>
    /// 试验工位管理
    /// </summary>
    public class TestSationManager
    {
        private const string ORDER = "委托";
        private const string TEST = "试验";
        private const string REVIEW = "复核";
        private const string APPROVE = "审批";
        private const string PRINT = "打印";

        /// <summary>
        /// A multi-step example, assuming the members ascend Order, Test, Review, Approve:
        /// ReviewStation yields the order, test and review labels.
        /// </summary>
        private static IEnumerable<string> GetItems(TestSation station, bool isOneStep)
        {
            // In one-step mode the else-if chain checks from the highest stage down, so at most
            // one label is returned; a station below OrderStation yields none.
            if (isOneStep)
            {
                if (station >= TestSation.ApproveStation)
                {
                    yield return APPROVE;
                }
                else if (station >= TestSation.ReviewStation)
                {
                    yield return REVIEW;
                }
                else if (station >= TestSation.TestStation)
                {
                    yield return TEST;
                }
                else if (station >= TestSation.OrderStation)
                {
                    yield return ORDER;
                }
                // Stops here so that the cumulative list below is not appended after the single
                // label.
                yield break;
            }
            if (station >= TestSation.OrderStation)
            {
                yield return ORDER;
            }
            if (station >= TestSation.TestStation)
            {
                yield return TEST;
            }
            if (station >= TestSation.ReviewStation)
            {
                yield return REVIEW;
            }
            if (station >= TestSation.ApproveStation)
            {
                yield return APPROVE;
            }
        }

        /// <summary>
        /// Works like GetItems without the order stage; a station below TestStation gives an empty
        /// sequence.
        /// </summary>
        private static IEnumerable<string> GetQuickTestItems(TestSation station, bool isOneStep)
        {
            if (isOneStep)
            {
                if (station >= TestSation.ApproveStation)
                {
                    yield return APPROVE;
                }
                else if (station >= TestSation.ReviewStation)
                {
                    yield return REVIEW;
                }
                else if (station >= TestSation.TestStation)
                {
                    yield return TEST;
                }
                yield break;
            }
            if (station >= TestSation.TestStation)
            {
                yield return TEST;
            }
            if (station >= TestSation.ReviewStation)
            {
                yield return REVIEW;
            }
            if (station >= TestSation.ApproveStation)
            {
                yield return APPROVE;
            }
        }

        public static string[] GetTestBackCombox(TestSation station, bool isOneStep)
        {
            // ToArray runs the iterator at once, so the caller gets a fixed array.
            return GetItems(station, isOneStep).ToArray();
        }
        public static string[] GetQuickTestBackCombox(TestSation station, bool isOneStep)
        {
            return GetQuickTestItems(station, isOneStep).ToArray(); ;
        }
    }
}
