/*
 * Evaluates a natural cubic spline through a list of points, solves it for x at a given y, and
 * finds its highest point. Every public method first calls Prepare, which merges duplicate X
 * values, sorts the points and solves for the second derivatives m. Eval then computes y on the
 * segment that holds x. GetX and GetHighestPoint sample each segment at STEPS points through Eval.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Utlity
{
    /// <summary>
    /// 自然三次样条曲线：点按 X 排序后逐段以三次多项式连接
    /// </summary>
    public class ChartSpline : CurveEquation
    {
        private const int STEPS = 1000;

        public override double? GetY(List<ChartPoint> points, double x)
        {
            double[] xs, ys, m;
            // There is no extrapolation: an x outside the first and last distinct X returns null,
            // as does a list with fewer than two distinct X values.
            if (!Prepare(points, out xs, out ys, out m) || x < xs[0] || x > xs[xs.Length - 1])
            {
                return null;
            }
            return Eval(xs, ys, m, x);
        }

        public override double? GetX(List<ChartPoint> points, double y)
        {
            double[] xs, ys, m;
            if (!Prepare(points, out xs, out ys, out m))
            {
                return null;
            }
            for (int i = 0; i < xs.Length - 1; i++)
            {
                double step = (xs[i + 1] - xs[i]) / STEPS;
                double x0 = xs[i], f0 = ys[i] - y;
                for (int k = 1; k <= STEPS; k++)
                {
                    double x1 = k == STEPS ? xs[i + 1] : xs[i] + step * k;
                    double f1 = Eval(xs, ys, m, x1) - y;
                    // An exact hit on a sample point is returned directly, before the sign test.
                    if (f0 == 0)
                    {
                        return x0;
                    }
                    // A sign change between neighbouring samples brackets a root, and 60 halvings
                    // shrink that interval by a factor of 2^60.
                    if (f0 * f1 < 0)
                    {
                        // 二分法求根
                        for (int n = 0; n < 60; n++)
                        {
                            double xm = (x0 + x1) / 2, fm = Eval(xs, ys, m, xm) - y;
                            if (f0 * fm <= 0)
                            {
                                x1 = xm;
                            }
                            else
                            {
                                x0 = xm;
                                f0 = fm;
                            }
                        }
                        return (x0 + x1) / 2;
                    }
                    x0 = x1;
                    f0 = f1;
                }
                if (f0 == 0)
                {
                    return x0;
                }
            }
            // No sample met or crossed y, so the result is null; when several crossings exist, the
            // leftmost one is returned.
            return null;
        }

        public override ChartPoint GetHighestPoint(List<ChartPoint> points)
        {
            double[] xs, ys, m;
            if (points == null || points.Count == 0)
            {
                return null;
            }
            if (!Prepare(points, out xs, out ys, out m))
            {
                // With fewer than two distinct X values no curve can be built, so a copy of the
                // raw point with the largest Y is returned.
                ChartPoint top = points.OrderByDescending(p => p.Y).First();
                return new ChartPoint { X = top.X, Y = top.Y };
            }
            // Seeding with the first point covers a maximum at the left end; the result comes from
            // sampling, so it is accurate to within one step.
            ChartPoint best = new ChartPoint { X = xs[0], Y = ys[0] };
            for (int i = 0; i < xs.Length - 1; i++)
            {
                double step = (xs[i + 1] - xs[i]) / STEPS;
                for (int k = 1; k <= STEPS; k++)
                {
                    double x = k == STEPS ? xs[i + 1] : xs[i] + step * k;
                    double y = Eval(xs, ys, m, x);
                    if (y > best.Y)
                    {
                        best.X = x;
                        best.Y = y;
                    }
                }
            }
            return best;
        }

        /// <summary>
        /// 排序并求各点二阶导数 m（自然边界：两端为 0）；不足两个不同横坐标时返回 false
        /// </summary>
        private static bool Prepare(List<ChartPoint> points, out double[] xs, out double[] ys, out double[] m)
        {
            xs = ys = m = null;
            if (points == null)
            {
                return false;
            }
            // Points that share an X are merged into one with the mean Y, which keeps every
            // segment width h above zero.
            var sorted = points.GroupBy(p => p.X).Select(g => new { X = g.Key, Y = g.Average(p => p.Y) }).OrderBy(p => p.X).ToList();
            int n = sorted.Count;
            if (n < 2)
            {
                return false;
            }
            xs = sorted.Select(p => p.X).ToArray();
            ys = sorted.Select(p => p.Y).ToArray();
            // m[0] and m[n-1] stay 0 from array initialisation, which gives the natural boundary
            // condition.
            m = new double[n];
            double[] c = new double[n], d = new double[n];
            // This is the forward sweep of h0·m[i-1] + 2(h0+h1)·m[i] + h1·m[i+1] = r, and because
            // c[0] and d[0] are 0 the first row needs no special case. For (0,0),(1,1),(2,0): r =
            // -12, w = 4, c[1] = 0.25, d[1] = -3, and back substitution gives m[1] = -3.
            for (int i = 1; i < n - 1; i++)
            {
                double h0 = xs[i] - xs[i - 1], h1 = xs[i + 1] - xs[i];
                double a = h0, b = 2 * (h0 + h1), r = 6 * ((ys[i + 1] - ys[i]) / h1 - (ys[i] - ys[i - 1]) / h0);
                double w = b - a * c[i - 1];
                c[i] = h1 / w;
                d[i] = (r - a * d[i - 1]) / w;
            }
            for (int i = n - 2; i > 0; i--)
            {
                m[i] = d[i] - c[i] * m[i + 1];
            }
            return true;
        }

        private static double Eval(double[] xs, double[] ys, double[] m, double x)
        {
            int i = 0;
            // A linear scan finds the segment; an x beyond either end falls on the first or last
            // segment.
            while (i < xs.Length - 2 && x > xs[i + 1])
            {
                i++;
            }
            double h = xs[i + 1] - xs[i], a = (xs[i + 1] - x) / h, b = (x - xs[i]) / h;
            // In the example at x = 0.5, a = b = 0.5, so y = 0.5 + (0.125 - 0.5)(-3)/6 = 0.6875.
            return a * ys[i] + b * ys[i + 1] + ((a * a * a - a) * m[i] + (b * b * b - b) * m[i + 1]) * h * h / 6;
        }
    }
}
