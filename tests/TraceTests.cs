/*
 * Feeds trace data into SpectralGraph through each Update overload and checks what reaches the
 * drawing engine in CData and what stays in each BasicTrace's RawData. It also checks draw order,
 * draw modes and auto-decimation. Engine traces share indices with graph.Traces, so tests read
 * graph.CData[i] after touching graph.Traces[i]. The last test calls the decimation routine
 * directly on a small array so its output can be traced by hand.
 */
using System.Drawing;
using Agilent.Common.MemoryManager;
using Agilent.SA.Graph;
using Agilent.SA.Spectrum;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;
using Xsa.Presentation.DrawEngineBase;
using Xunit;
using Engine = Agilent.SA.Graph.DrawEngine;

namespace Graph.Tests
{
    /// <summary>G2 trace data and G3 auto-decimation.</summary>
    public class TraceTests
    {
        /// <summary>
        /// Builds a form-hosted graph spanning 1 to 2 GHz with no data, the starting point for most
        /// tests here.
        /// </summary>
        private static SpectralGraph Empty()
        {
            SpectralGraph graph = GraphHost.OnForm(new SpectralGraph());
            graph.StartFreq = 1e9;
            graph.StopFreq = 2e9;
            return graph;
        }

        [Fact]
        public void EveryFormOfUpdateHandsTheSameTraceToTheEngine()
        {
            float[] y = { -50, -40, -30, -40 };
            double[] yd = { -50, -40, -30, -40 };
            double[] x = { 1e9, 1.1e9, 1.2e9, 1.3e9 };
            SpannedArray<float> spanned = new SpannedArray<float>(4);
            spanned.CopyFrom(y, 0, 0, 4);
            SpannedArray<double> spannedDouble = new SpannedArray<double>(4);
            spannedDouble.CopyFrom(yd, 0, 0, 4);

            SpectralGraph graph = Empty();
            BasicTrace trace = graph.Traces[0];
            // Each lambda captures the variable trace, not its value at creation, so reassigning
            // trace before each call sends update i to trace i. This needs at least eight traces
            // to exist. The SAListValue and ArraySegmentEx forms start at offsets 1 and 2 to skip
            // the leading zeros, so all eight updates carry the same four values.
            var updates = new System.Action[]
            {
                () => trace.Update(1e9, 1e8, y, 4, 4),
                () => trace.Update(1e9, 1e8, spanned, 4, 4),
                () => trace.Update(1e9, 1e8, spannedDouble, 4, 4),
                () => trace.Update(1e9, 1e8, new DoubleArray(yd), 4, 4),
                () => trace.Update(1e9, 1e8, new SAListValue<float>(new float[] { 0, -50, -40, -30, -40 }, 1, 4), 4, 4),
                () => trace.Update(1e9, 1e8, new ArraySegmentEx<float>(new float[] { 0, 0, -50, -40, -30, -40 }, 2, 4), 4, 4),
                () => trace.Update(x, yd),
                () => trace.Update(x, new DoubleArray(yd), 4, 4),
            };
            for (int i = 0; i < updates.Length; i++)
            {
                trace = graph.Traces[i];
                updates[i]();
                Assert.Equal(yd, graph.CData[i].DataAsSet);
                // Point 2 lies at 1 GHz + 2 × 100 MHz = 1.2 GHz, both in the start-and-step forms
                // and in the explicit X arrays.
                Assert.Equal(1.2e9, trace.RawData[2].X, 0);
            }
        }

        [Fact]
        public void ScrollingUpdatesFillTheTraceFromEitherEnd()
        {
            SpectralGraph graph = Empty();
            BasicTrace trace = graph.Traces[0];
            SpannedArray<float> samples = new SpannedArray<float>(3);
            samples.CopyFrom(new float[] { -10, -20, -30 }, 0, 0, 3);

            // Three samples written from the end of a five-point trace land in points 2 to 4, and
            // the last point is expected at X 0.
            trace.UpdateFromEnd(-2, 0, 1, samples, 5, 3);
            Assert.Equal(new[] { -10f, -20f, -30f }, new[] { trace.RawData.Y[2], trace.RawData.Y[3], trace.RawData.Y[4] });
            Assert.Equal(0, trace.RawData[4].X);

            // Written from the beginning, the same samples fill points 0 to 2.
            trace.UpdateFromBeginning(0, 4, 1, samples, 5, 3, true);
            Assert.Equal(new[] { -10f, -20f, -30f }, new[] { trace.RawData.Y[0], trace.RawData.Y[1], trace.RawData.Y[2] });
        }

        [Fact]
        public void AComplexTraceReachesTheEngineAsRealAndImaginaryParts()
        {
            SpectralGraph graph = Empty();
            // The real parts are 1, 0 and the imaginary parts 0, 1. The engine trace is flagged
            // complex and its data set holds the real parts.
            graph.Traces[0].UpdateComplexTrace(0, 1, new double[] { 1, 0 }, new double[] { 0, 1 }, 2);

            Assert.True(graph.CData[0].IsComplex);
            Assert.Equal(new double[] { 1, 0 }, graph.CData[0].DataAsSet);
        }

        [Fact]
        public void TheSelectedTraceIsDrawnLastAndDrawModesReachTheEngine()
        {
            SpectralGraph graph = Empty();
            graph.NumOfTraces = 4;
            Assert.Equal(4, graph.CData.Count);

            // SelectedTrace 2 moves index 1 to the end of the draw order, so it is drawn on top
            // while the others keep their order.
            graph.SelectedTrace = 2;
            Assert.Equal(new[] { 0, 2, 3, 1 }, ((Engine.DrawEngineCtl)graph).CDraw.Order);

            // Slope mode is expected to reach the engine as Lines, and Bars as BarsOpt.
            graph.Traces[3].DrawMode = TraceDrawMode.Slope;
            graph.Traces[2].DrawMode = TraceDrawMode.Bars;
            Engine.GraphDrawType[] types = ((Engine.DrawEngineCtl)graph).CDraw.GraphType;
            Assert.Equal(Engine.GraphDrawType.Lines, types[3]);
            Assert.Equal(Engine.GraphDrawType.BarsOpt, types[2]);
        }

        [Fact]
        public void AViewTraceIsRedrawnByTheLibraryAfterTheSpanChanges()
        {
            SpectralGraph graph = Empty();
            graph.Traces[0].Update(1e9, 1e6, GraphHost.Peak(1001, 400), 1001, 1001);
            // Widening the span after the data arrives and switching to view mode leaves the
            // engine's copy empty. Painting still shows over 100 pixels in the view color inside
            // the grid.
            graph.StopFreq = 3e9;
            graph.Traces[0].StartFreq = 1e9;
            graph.Traces[0].StopFreq = 3e9;
            graph.Traces[0].ViewMode = true;

            Assert.Equal(0, graph.CData[0].Count);
            using (Bitmap bitmap = GraphHost.Paint(graph))
            {
                Assert.True(GraphHost.CountPixels(bitmap, graph.Graticule.DrawArea, graph.Traces[0].ViewColor) > 100);
            }
        }

        [Fact]
        public void ALongTraceIsDecimatedKeepingItsPeak()
        {
            SpectralGraph graph = Empty();
            graph.AutoDecimationOn = true;
            // With auto-decimation on, the 10001 samples are expected to shrink to 2000–4000
            // engine points while keeping the -20 maximum and the 1 GHz first X.
            float[] samples = GraphHost.Peak(10001, 4000);

            graph.Traces[0].Update(1e9, 1e5, new SAListValue<float>(samples, 0, samples.Length), samples.Length, samples.Length);

            Assert.InRange(graph.CData[0].Count, 2000, 4000);
            Assert.Equal(-20, System.Linq.Enumerable.Max(graph.CData[0].DataAsSet), 3);
            Assert.Equal(1e9, graph.CData[0].XFirst);

            // With decimation off, the same update reaches the engine unreduced.
            graph.AutoDecimationOn = false;
            graph.Traces[0].Update(1e9, 1e5, new SAListValue<float>(samples, 0, samples.Length), samples.Length, samples.Length);
            Assert.Equal(10001, graph.CData[0].Count);
        }

        [Fact]
        public void ADecimatedTraceKeepsItsFrequenciesAndFollowsTheSpan()
        {
            SpectralGraph graph = Empty();
            // Start is moved to 1.5 GHz before any data arrives, so the engine trace is expected
            // to begin there rather than at the data's 1 GHz.
            graph.StartFreq = 1.5e9;
            graph.AutoDecimationOn = true;
            float[] samples = GraphHost.Peak(10001, 7000);
            NativeArray<float> native = new NativeArray<float>(samples.Length);
            for (int i = 0; i < samples.Length; i++) native[i] = samples[i];

            graph.Traces[0].Update(1e9, 1e5, new NativeSingleListValue(native), samples.Length, samples.Length);

            Trace engine = graph.CData[0];
            Assert.Equal(1.5e9, engine.XFirst, 0);
            double[] y = engine.DataAsSet;
            // The peak sample is at index 7000, which is 1 GHz + 7000 × 100 kHz = 1.7 GHz. After
            // decimation, the engine's start and step must still place the maximum within 1 MHz of
            // that.
            int peak = System.Array.IndexOf(y, System.Linq.Enumerable.Max(y));
            Assert.InRange(engine.XFirst + peak * engine.XDelta, 1.699e9, 1.701e9);

            // Moving the start again shifts the engine trace without any new update.
            graph.StartFreq = 1.6e9;
            Assert.Equal(1.6e9, graph.CData[0].XFirst, 0);
        }

        [Fact]
        public void AYOnlyTraceTakesXAndYArraysOfTheSameLength()
        {
            SpectralGraph graph = Empty();
            BasicTrace trace = graph.Traces[0];
            trace.Update(1e9, 1e8, new float[] { -50, -40, -30, -40, -50 }, 5, 5);

            // Replacing a start-and-step trace with explicit X values of the same length puts
            // point 3 at its given 1.3 GHz.
            trace.Update(new double[] { 1e9, 1.1e9, 1.2e9, 1.3e9, 1.4e9 }, new double[] { -50, -40, -30, -40, -50 });

            Assert.Equal(1.3e9, trace.RawData[3].X, 0);
        }

        [Fact]
        public void TracesDroppedByACountChangeNoLongerFollowTheScales()
        {
            SpectralGraph graph = Empty();
            graph.NumOfTraces = 18;
            graph.AutoDecimationOn = true;
            float[] samples = GraphHost.Peak(10001, 4000);
            graph.Traces[10].Update(1e9, 1e5, new SAListValue<float>(samples, 0, samples.Length), samples.Length, samples.Length);

            // Trace 10 holds decimated data when the count drops to 4. The span change, scale
            // change and layout that follow pass the test as long as none of them throws.
            graph.NumOfTraces = 4;
            graph.StopFreq = 1.5e9;
            graph.YScale = ScaleType.Lin;

            Assert.Equal(4, graph.CData.Count);
            GraphHost.Layout(graph);
        }

        [Fact]
        public void EveryTraceIsDrawnOnceBeneathTheMathTrace()
        {
            SpectralGraph graph = Empty();
            graph.NumOfTraces = 19;
            // With 19 traces and SelectedTrace 19, the order is a permutation of 0–18 with index
            // 18 last.
            graph.SelectedTrace = 19;
            int[] order = ((Engine.DrawEngineCtl)graph).CDraw.Order;
            Assert.Equal(System.Linq.Enumerable.Range(0, 19), System.Linq.Enumerable.OrderBy(order, i => i));
            Assert.Equal(18, order[18]);

            // With 20 traces and SelectedTrace 1, index 18 stays last and the selected index 0 is
            // drawn just before it.
            graph.NumOfTraces = 20;
            graph.SelectedTrace = 1;
            order = ((Engine.DrawEngineCtl)graph).CDraw.Order;
            Assert.Equal(System.Linq.Enumerable.Range(0, 20), System.Linq.Enumerable.OrderBy(order, i => i));
            Assert.Equal(new[] { 0, 18 }, new[] { order[18], order[19] });
        }

        [Fact]
        public void DecimationKeepsEachBucketsMaximumAndMinimum()
        {
            float[] source = { 1, 9, 2, 3, -4, 5, 6, 7 };
            float[] destination = new float[4];
            double factor;

            // Eight samples go into four slots, so the factor is 8/4 = 2. Each group of four
            // samples yields its minimum and maximum: 1 and 9 from {1, 9, 2, 3}, then -4 and 7
            // from {-4, 5, 6, 7}.
            int written = Agilent.SA.Dsp.MathUtilities.DecimateKeepMaxMin(source, 0, 8, destination, 0, 4, out factor);

            Assert.Equal(4, written);
            Assert.Equal(2, factor);
            Assert.Equal(new float[] { 1, 9, -4, 7 }, destination);
        }
    }
}
