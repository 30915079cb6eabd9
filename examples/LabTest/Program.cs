/*
 * Builds a hydrometer test entry, attaches empty change handlers to the header and every detail
 * row, and sets three header inputs. It then fills five rows keyed by sinking time and prints each
 * row's entered and derived values as a table.
 */
using System;
using Entry.TestBase.Test01;

namespace LabTest
{
    /// <summary>
    /// Drives the hydrometer test (颗粒分析·密度计法, Test010102Entry) the way its form does: the
    /// header and every row are bound (PropertyChanged subscribed), then the inputs are typed in.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var entry = new Test010102Entry();
            entry.PropertyChanged += (s, e) => { };
            foreach (var row in entry.DetailList.Values)
            {
                row.PropertyChanged += (s, e) => { };
            }

            entry.PDensimeterType = "甲种密度计";
            entry.PSGsoil = 2.70m;
            entry.PmDensimeterSmpl = 30m;
            Console.WriteLine("颗粒分析·密度计法 (Test010102Entry)");
            Console.WriteLine("Inputs: type {0}, Gs {1}, dry mass {2} g", entry.PDensimeterType, entry.PSGsoil, entry.PmDensimeterSmpl);
            Console.WriteLine("Gs correction CG: {0}", entry.PSGsoilCorrect);

            // Readings pair with times by index; the loop runs over times.Length, so both arrays
            // must keep the same length.
            decimal[] readings = { 27.0m, 25.0m, 20.0m, 16.0m, 13.0m };
            SinkingTime[] times = { SinkingTime.ST05, SinkingTime.ST1, SinkingTime.ST5, SinkingTime.ST15, SinkingTime.ST30 };
            Console.WriteLine("{0,8} {1,6} {2,8} {3,6} {4,6} {5,6} {6,7} {7,7} {8,8} {9,6}",
                "t (min)", "T °C", "reading", "Δt", "Δm", "Δd", "R", "RH", "d (mm)", "P %");
            for (int i = 0; i < times.Length; i++)
            {
                var row = entry.DetailList[times[i]];
                row.PDropDist = 10m;
                row.PDensimeter = readings[i];
                row.PMeniCorrect = 1.0m;
                row.PDpstCorrect = 0.5m;
                row.PT = 20.0m;
                // The derived columns (PTcorrect, PR, PRH, PDgrain, PPctLt) are read only after
                // all five inputs of the row are set, so they reflect the full row.
                Console.WriteLine("{0,8} {1,6} {2,8} {3,6} {4,6} {5,6} {6,7} {7,7} {8,8} {9,6}",
                    row.SinkTime, row.PT, row.PDensimeter, row.PTcorrect, row.PMeniCorrect, row.PDpstCorrect,
                    row.PR, row.PRH, row.PDgrain, row.PPctLt);
            }
        }
    }
}
