using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace Agilent.SA.Graph
{
    /// <summary>
    /// Grid drawing for spectrum analyzer instruments.
    /// Allows log and linear, with components for frequency log and controlled vertical separations.
    /// (by default, 10 lines and 8 lines for logerithmic/horizontal separations)
    /// </summary>
    public class GraphUtils
    {

        /// <summary>
        /// Draws the overall frame of the graph.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="gridPen">pen for the drawing the frame grid of the graph</param>
        /// <param name="frameWidth">line width used to draw the overall frame</param>
        /// <param name="width">total width of the graph in pixels</param>
        /// <param name="height">total height of the graph in pixels</param>
        /// <param name="xOffs">left margin, where to draw grid</param>
        /// <param name="yOffs">beginning height off the top margin, where to draw grid. this is not used with </param>
        /// <param name="gridTopPerimeterPercentage">Percentage that the height of the bounding rectangle that this function should subtract. This is
        /// relative to the drawing area, i.e. the width of the draw area plus this should not exceed the height.
        /// The draw routines need to do their own calculations when passing in the percentage, for example, based on a font height. 
        /// The function will return the vertical offset, i.e. the portion of the height not used,  is located at the end of the dimensions list.
        /// for setting the draw areas for other drawing regions.
        /// The percentage is a pre-calculated value placed here for posterity in case it is desired. 
        /// The calling function can do their own calculations
        /// if not desired.
        /// If set to zero, the draw area is setup to use the full area given (no reserve). Exceptions may exist.
        /// in the lower right corner
        /// </param>
        public static void DrawFrame(Graphics g, Pen gridPen, int frameWidth, int width, int height, int xOffs, int yOffs,
            Double gridTopPerimeterPercentage  = 0)
        {
            // Default is to use the full draw area.
            gridPen.Width = frameWidth;

            int pixHeightToRemove;
            // Zero percent returns zero, so the rectangle uses the full height given.
            pixHeightToRemove = CalcYOffsAndHeight(gridTopPerimeterPercentage, height);

            if (pixHeightToRemove != 0)
            {
                // Moving the top down and shortening the height by the same amount keeps the
                // bottom edge fixed.
                yOffs += pixHeightToRemove;
                height -= pixHeightToRemove;
            }

            g.DrawRectangle(gridPen, xOffs, yOffs, width, height);
        }


        /// <summary>
        /// Draws grid lines on the Y axis, either logarithmically (if yLog is true) or linearly (if yLog is false)
        /// </summary>
        /// <param name="g"></param>
        /// <param name="gridPen">pen for the drawing the frame grid of the graph</param>
        /// <param name="width">total width of the graph in pixels</param>
        /// <param name="height">total height of the graph in pixels</param>
        /// <param name="xOffs">left margin, where to draw grid</param>
        /// <param name="yOffs">begining height off the top margin, where to draw grid. this is not used with </param>
        /// <param name="xRangeBegin">the x min value</param>
        /// <param name="xRangeEnd">the x max value</param>
        /// <param name="yRangeBegin"></param>
        /// <param name="yRangeEnd"></param>
        /// <param name="numberOfYAxisDiv">the number of grid lines to use</param>
        /// <param name="yLog">indicates whether horizontal grid lines should be drawn logarithmically or not.</param>
        /// <param name="xRangeDecadeUnitIsLog">Indicates that the values for xRangeBegin and xRangeEnd are log unit decades</param>
        private static void DrawYGridLines(Graphics g, Pen gridPen, int width, int height, int xOffs, int yOffs,
            double xRangeBegin, double xRangeEnd, double yRangeBegin, double yRangeEnd, int numberOfYAxisDiv,
            bool yLog, bool xRangeDecadeUnitIsLog)
        {

            if (yLog) // do log on y axis. Vertical lines use log calcs.
            {
                // Log10 of zero is negative infinity, so a zero at either end draws no log grid.
                if ((yRangeBegin != 0) && (yRangeEnd != 0))
                {
                    double yRbeginInLogUnits = Math.Log10(yRangeBegin);
                    double yRendInLogUnits = Math.Log10(yRangeEnd);

                    double logRangeDiff = yRendInLogUnits - yRbeginInLogUnits;

                    // Pixels per decade. For example, 400 pixels over 1 to 1000 spans 3 decades,
                    // giving about 133.3 pixels each.
                    double spacing = height / logRangeDiff;

                    double yRBeginFloor = Math.Floor(yRbeginInLogUnits);
                    // Zero when the start is an exact power of ten, in which case there is no
                    // partial first decade.
                    double BeginLogFracDiff = yRbeginInLogUnits - yRBeginFloor;

                    double yEndFloor = Math.Floor(yRendInLogUnits);
                    double endLogFracDiff = yRendInLogUnits - yEndFloor;

                    double tenLog = 0;
                    double py = 0;

                    // Within one decade, a range inside one mantissa step gets no lines.
                    if (yRBeginFloor == yEndFloor &&
                        (int)Math.Floor(GetNormalizedValue(yRangeEnd)) == (int)Math.Floor(GetNormalizedValue(yRangeBegin)))
                    {
                        return;
                    }

                    if (BeginLogFracDiff != 0)
                    {
                        // Distance in decades from the start up to the next whole mantissa. For
                        // example, a start of 2.5 gives log10(3) - log10(2.5), about 0.079.
                        tenLog = Math.Log10(Math.Ceiling(GetNormalizedValue(yRangeBegin))) - Math.Log10(GetNormalizedValue(yRangeBegin));
                        // Screen y grows downward, so lines are placed upward from the bottom by
                        // subtracting.
                        py = yOffs + height;

                        if (tenLog != 0)
                        {
                            py -= tenLog * spacing;
                            g.DrawLine(gridPen, xOffs + 0, Round(py), xOffs + width, Round(py));
                        }


                        // Within one decade the mantissas stop below the end's rounded-up mantissa;
                        // otherwise the first decade is finished up to 9.
                        int lastNormalizedValueForLoop = yRBeginFloor == yEndFloor ? (int)Math.Ceiling(GetNormalizedValue(yRangeEnd)) : 10;
                        for (int counterj = ((int)Math.Ceiling(GetNormalizedValue(yRangeBegin)) + 1); counterj < lastNormalizedValueForLoop; ++counterj)
                        {
                            // Each step is the log gap between neighbouring mantissas. For
                            // example, 2 to 3 is log10(1.5), about 0.176 decade.
                            py -= (Math.Log10(counterj) - Math.Log10(counterj - 1)) * spacing;
                            g.DrawLine(gridPen, xOffs + 0, Round(py), xOffs + width, Round(py));
                        }
                        // Whole decades now begin at the next power of ten. From here tenLog holds
                        // pixels, not decades: (1 - fraction) times the spacing.
                        yRBeginFloor++;
                        tenLog = (1 - BeginLogFracDiff) * spacing;
                    }

                    // One pass per whole decade: a line at the power of ten, then mantissas 2
                    // through 9.
                    for (int counterk = 0; counterk < (yEndFloor - yRBeginFloor); ++counterk)
                    {
                        // Each decade is positioned from the bottom rather than carried on from
                        // the last mantissa line.
                        py = yOffs + height - (counterk) * spacing - tenLog;
                        g.DrawLine(gridPen, xOffs + 0, Round(py), xOffs + width, Round(py));

                        for (int counterj = 2; counterj < 10; ++counterj)
                        {
                            py -= (Math.Log10(counterj) - Math.Log10(counterj - 1)) * spacing;
                            g.DrawLine(gridPen, xOffs + 0, Round(py), xOffs + width, Round(py));
                        }
                    }

                    if (endLogFracDiff != 0)
                    {
                        // A line at the last power of ten, then mantissas up to the end's leading
                        // digit. A single-decade range has the end floor below the start floor
                        // here, which keeps its lines from being drawn a second time.
                        if (yEndFloor >= yRBeginFloor)
                        {
                            py = yOffs + height - (yEndFloor - yRBeginFloor) * spacing - tenLog;
                            g.DrawLine(gridPen, xOffs + 0, Round(py), xOffs + width, Round(py));

                            for (
                                int counterj = 2;
                                counterj <= (int)Math.Floor(GetNormalizedValue(yRangeEnd));
                                ++counterj)
                            {
                                py -= (Math.Log10(counterj) - Math.Log10(counterj - 1)) * spacing;
                                g.DrawLine(gridPen, xOffs + 0, Round(py), xOffs + width, Round(py));
                            }
                        }
                    }
                }
            }
            else
            {
                // Even division of the height. For example, 400 pixels and 10 divisions give a
                // line every 40 pixels, 9 lines in all, since the frame supplies the outer edges.
                // Zero or one division draws none.
                double pySpacing = (double)height / (double)numberOfYAxisDiv;
                int offsXplusWidth = xOffs + width;
                for (int counteri = 1; counteri < numberOfYAxisDiv; ++counteri)
                {
                    int pyMax = Round(yOffs + counteri * pySpacing);
                    g.DrawLine(gridPen, xOffs, pyMax, offsXplusWidth, pyMax);
                }
            }

        }


        /// <summary>
        /// Draws the frame and the grid lines of the graticule.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="gridPen">pen for the drawing the frame grid of the graph</param>
        /// <param name="frameWidth">line width used to draw the overall frame</param>
        /// <param name="gridWidth">the line width used for the grid lines</param>
        /// <param name="width">total width of the graph in pixels</param>
        /// <param name="height">total height of the graph in pixels</param>
        /// <param name="xOffs">left margin, where to draw grid</param>
        /// <param name="yOffs">begining height off the top margin, where to draw grid. this is not used with </param>
        /// <param name="xRangeBegin">the x min value</param>
        /// <param name="xRangeEnd">the x max value</param>
        /// <param name="yRangeBegin"></param>
        /// <param name="yRangeEnd"></param>
        /// <param name="numberOfYAxisDiv">the number of grid lines to use</param>
        /// <param name="xLog">indicates whether horzontal (x axis) grid lines should be drawn logarithmically or not.</param>
        /// <param name="yLog">indicates whether horizontal grid lines should be drawn logarithmically or not.</param>
        /// <param name="xRangeDecadeUnitIsLog">Indicates that the values for xRangeBegin and xRangeEnd are log unit decades</param>
        /// <param name="gridTopPerimeterPercentage">Percentage that the height of the bounding rectangle that this function should subtract. This is
        /// relative to the drawing area, i.e. the width of the draw area plus this should not exceed the height.
        /// The new draw routines need to do their own calculations when passing in the percentage, for example, based on a font height. 
        /// The function will return the vertical offset, i.e. the portion of the height not used, to the calling function, and is located at the end of the dimensions list,
        /// for setting the draw areas for other drawing regions.
        /// The percentage is a pre-calculated value placed here for posterity in case it is desired. 
        /// The calling function can do their own calculations
        /// if not desired.
        /// If set to zero, the draw area is setup to use the full area given (no reserve). Exceptions may exist.
        /// in the lower right corner
        /// </param>
        public static void DrawGraticuleGrid(Graphics g, Pen gridPen, int frameWidth, int gridWidth, int width, int height, int xOffs, int yOffs,
            double xRangeBegin, double xRangeEnd, double yRangeBegin = 0, double yRangeEnd = 10, int numberOfYAxisDiv = 10, bool xLog = true, 
            bool yLog = false, bool xRangeDecadeUnitIsLog = false, Double gridTopPerimeterPercentage = 0)
        {
            int pixHeightToRemove;
            // Same top reserve as DrawFrame, so the frame and grid lines share the reduced area.
            pixHeightToRemove = CalcYOffsAndHeight(gridTopPerimeterPercentage, height);

            if (pixHeightToRemove != 0)
            {
                yOffs += pixHeightToRemove;
                height -= pixHeightToRemove;
            }


            // The frame is drawn before the width changes to gridWidth. The caller's pen is left
            // at gridWidth afterward.
            gridPen.Width = frameWidth;
            g.DrawRectangle(gridPen, xOffs, yOffs, width, height);

            gridPen.Width = gridWidth;

            // Grid lines are drawn after the frame, so they paint over it where they meet.
            DrawYGridLines(g, gridPen, width, height, xOffs, yOffs, xRangeBegin, xRangeEnd, yRangeBegin, yRangeEnd, numberOfYAxisDiv, yLog, xRangeDecadeUnitIsLog);
            DrawXGridLines(g, gridPen, width, height, xOffs, yOffs, xRangeBegin, xRangeEnd, xLog, xRangeDecadeUnitIsLog);
        }

        /// <summary>
        /// Draws grid lines on the X axis, either logarithmically (if xLog is true) or linearly (if xLog is false)
        /// </summary>
        /// <param name="g">the Graphics object to draw on</param>
        /// <param name="gridPen">pen for the drawing the frame grid of the graph</param>
        /// <param name="width">total width of the graph in pixels</param>
        /// <param name="height">total height of the graph in pixels</param>
        /// <param name="xOffs">left margin, where to draw grid</param>
        /// <param name="yOffs">begining height off the top margin, where to draw grid. this is not used with </param>
        /// <param name="xRangeBegin">the x range begin value</param>
        /// <param name="xRangeEnd">the x range end value</param>
        /// <param name="xLog">indicates whether horzontal (x axis) grid lines should be drawn logarithmically or not.</param>
        /// <param name="xRangeDecadeUnitIsLog">Indicates that the values for xRangeBegin and xRangeEnd are log unit decades</param>
        private static void DrawXGridLines(Graphics g, Pen gridPen, int width, int height, int xOffs, int yOffs,
            double xRangeBegin, double xRangeEnd, bool xLog, bool xRangeDecadeUnitIsLog)
        {
            // x-axis is logarithmic
            if (xLog)
            {
                double rangeStart, rangeEnd;
                // Values already in decades are used directly, with no Log10.
                if (xRangeDecadeUnitIsLog)
                {
                    rangeStart = xRangeBegin;
                    rangeEnd = xRangeEnd;
                }
                else
                {
                    // A zero end would give an infinite log, so no log grid is drawn.
                    if ((xRangeBegin == 0) || (xRangeEnd == 0))
                    {
                        return;
                    }
                    // A negative start becomes 1 (log 0), so the grid starts at the first decade.
                    if (xRangeBegin < 0)
                    {
                        xRangeBegin = 1;
                    }

                    rangeStart = Math.Log10(xRangeBegin);
                    rangeEnd = Math.Log10(xRangeEnd);
                }

                double logRangeDiff = rangeEnd - rangeStart;

                // Pixels per decade. For example, 600 pixels over 10 to 10000 spans 3 decades,
                // giving 200 each.
                double spacing = width / logRangeDiff;

                double rangeStartFloor = Math.Floor(rangeStart);
                double beginLogFracDiff = rangeStart - rangeStartFloor;

                double rangeEndFloor = Math.Floor(rangeEnd);
                double endLogFracDiff = rangeEnd - rangeEndFloor;

                double tenLog = 0;
                double px = 0;
                // The leading digit of each end. For example, 250 becomes 2.5, then 2.
                double startNormalized = (int)Math.Floor(GetNormalizedValue(xRangeBegin, xRangeDecadeUnitIsLog));
                double endNormalized = (int)Math.Floor(GetNormalizedValue(xRangeEnd, xRangeDecadeUnitIsLog));

                // Log Domain Start
                // if range does not span log domain
                if (rangeStartFloor == rangeEndFloor)
                {
                    // If the start normalized value is the same as the end, the grid
                    // lines are not drawn.
                    // That is, if the range is 8 to 9, no grid lines.
                    if (endNormalized == startNormalized)
                    {
                        return;
                    }
                }
                // Log Domain End

                if (beginLogFracDiff != 0)
                {
                    // Decades from the start to the next whole mantissa. For example, 250 gives
                    // log10(3) - log10(2.5), about 0.079, times the spacing in pixels.
                    tenLog = Math.Log10(Math.Ceiling(GetNormalizedValue(xRangeBegin, xRangeDecadeUnitIsLog))) - Math.Log10(GetNormalizedValue(xRangeBegin, xRangeDecadeUnitIsLog));
                    // Screen x grows to the right, so lines are placed by adding.
                    px = xOffs + 0;

                    if (tenLog != 0)
                    {
                        px += tenLog * spacing;
                        g.DrawLine(gridPen, Round(px), yOffs, Round(px), yOffs + height);
                    }

                    int lastNormalizedValueForLoop;
                    // if range does not span log domain
                    if (rangeStartFloor == rangeEndFloor)
                    {
                        // Within one decade, stop below the end's rounded-up mantissa. For
                        // example, 250 to 780 draws 3 from tenLog, then 4 through 7 in the loop.
                        lastNormalizedValueForLoop = (int)Math.Ceiling(GetNormalizedValue(xRangeEnd, xRangeDecadeUnitIsLog));
                    }
                    else
                    {
                        // When the range spans decades, finish the first decade up to mantissa 9.
                        lastNormalizedValueForLoop = 10;
                    }
                    int firstNormalizedValueForLoop = (int)Math.Ceiling(GetNormalizedValue(xRangeBegin, xRangeDecadeUnitIsLog)) + 1;
                    for (int counterj = firstNormalizedValueForLoop; counterj < lastNormalizedValueForLoop; ++counterj)
                    {
                        px += (Math.Log10(counterj) - Math.Log10(counterj - 1)) * spacing;
                        g.DrawLine(gridPen, Round(px), yOffs, Round(px), yOffs + height);
                    }
                    // From here tenLog holds the pixel offset of the first whole power of ten.
                    rangeStartFloor++;
                    tenLog = (1 - beginLogFracDiff) * spacing;
                }

                // One pass per whole decade: the power of ten, then mantissas 2 through 9.
                for (int counterk = 0; counterk < (rangeEndFloor - rangeStartFloor); ++counterk)
                {
                    px = xOffs + (counterk) * spacing + tenLog;
                    g.DrawLine(gridPen, Round(px), yOffs, Round(px), yOffs + height);

                    for (int counterj = 2; counterj < 10; ++counterj)
                    {
                        px += (Math.Log10(counterj) - Math.Log10(counterj - 1)) * spacing;
                        g.DrawLine(gridPen, Round(px), yOffs, Round(px), yOffs + height);
                    }
                }

                // After the increment above, a single-decade range has the end floor below the
                // start floor, which keeps its lines from being drawn a second time here.
                if ((endLogFracDiff != 0) && (rangeEndFloor >= rangeStartFloor))
                {
                    // A line at the last power of ten, then mantissas up to the end's leading
                    // digit.
                    px = xOffs + (rangeEndFloor - rangeStartFloor) * spacing + tenLog;
                    g.DrawLine(gridPen, Round(px), yOffs, Round(px), yOffs + height);

                    for (
                        int counterj = 2;
                        counterj <= (int)Math.Floor(GetNormalizedValue(xRangeEnd, xRangeDecadeUnitIsLog));
                        ++counterj)
                    {
                        px += (Math.Log10(counterj) - Math.Log10(counterj - 1)) * spacing;
                        g.DrawLine(gridPen, Round(px), yOffs, Round(px), yOffs + height);
                    }
                }
            }
            else  // x-axis is linear
            {
                // The linear x grid always has 10 divisions (9 lines), whatever the range.
                double spacing = (double)width / 10;

                for (int counteri = 1; counteri < 10; ++counteri)
                {
                    int px = Round(xOffs + counteri * spacing);
                    g.DrawLine(gridPen, px, yOffs, px, yOffs + height);
                }
            }
        }



        /// <summary>
        /// Returns the mantissa in the range 1 to below 10. For example, 250 gives 2.5, and in log
        /// mode 2.4 gives 10^0.4, about 2.51. Outside log mode, val must be positive.
        /// </summary>
        private static double GetNormalizedValue(double val, bool rangeValueIsLog = false)
        {            
            double returnVal;
            if (rangeValueIsLog)
            {
                returnVal = Math.Pow(10, val);
                return returnVal / (Math.Pow(10, Math.Floor(val)));
            }
            return val / Math.Pow(10, Math.Floor(Math.Log10(val)));
        }


        private static int CalcYOffsAndHeight(double gridTopPerimeterPercentage, int height)
        {
            int pixHeightToRemove = 0; // Allow firmware that calls this to not change the height/offset. Set to zero 
            // if this is not needed.

            // Apply either graph bounding region grid offset or spreadsheets
            // Other graphs may not have this percentage defined yet.
            if (gridTopPerimeterPercentage != 0)
            {
                // The percentage is taken of the height that remains. For example, height 440 at
                // 10 gives 440*10/110 = 40, leaving 400, of which 40 is 10 percent.
                pixHeightToRemove = Round(height * gridTopPerimeterPercentage / (100 + gridTopPerimeterPercentage));
            }
            return pixHeightToRemove;
        }

        #region Math

        // This is used in calls where only points required are fetched.
        // We only need the points over a given range when the dispaly range becomes smaller than the full traces.
        /// <summary>
        /// Structure of return value of GetDecimationParameters
        /// </summary>
        public struct DecimationParameters
        {
            /// <summary>
            /// Gets or sets the actual number of points to retrieve
            /// </summary>
            public int ActualNumPoints { get; private set; }

            /// <summary>
            /// Gets or sets the first point to retrieve.
            /// </summary>
            public double DecimationOffset { get; private set; }

            /// <summary>
            /// Constructor for decimation parameter
            /// </summary>
            /// <param name="actualNumPoints">the number of points to retrieve </param>
            /// <param name="decimationOffset">decimation offset as calculated by GetDecimationParameters</param>
            public DecimationParameters(int actualNumPoints, double decimationOffset) : this()
            {
                ActualNumPoints = actualNumPoints;
                DecimationOffset = decimationOffset;
            }
        }

        /// <summary>
        /// Calculates the actual number of points and decimation offset if only a part of the visible range needs to be calculated.
        /// This function accepts negative as well as positive X values.
        /// </summary>
        /// <param name="xFirst">the first point in form of X value or offset</param>
        /// <param name="xDelta">X delta between two adjecent points </param>
        /// <param name="numPoints">the number of points</param> 
        /// <param name="xMin">the range's starting value in form of X value or offset</param>
        /// <param name="xRange">the range should be shown in for the given X value or offset in the view</param>
        /// <returns>a decimation parameter for X values that need to be calculated</returns>
        public static DecimationParameters GetDecimationParameters(double xFirst, double xDelta, int numPoints, double xMin, double xRange)
        {
            // The x value one step past the last point. For example, xFirst 0, delta 1 and 100
            // points give 100. xDelta must be nonzero: a zero delta makes the quotients infinite
            // or NaN, and Convert.ToInt32 then throws.
            double tFirst = xFirst + xDelta * numPoints;
            double tMin = xMin;
            double tRange = xRange;
            double tMax = xMin + tRange;
            int actNumPoints = numPoints;
            double decimOffset;

            // The view starts before the trace, so count from the trace start to the view end. For
            // example, trace from 10, view 0 to 50, delta 1 gives 40 points.
            if (tMin < xFirst)
            {
                double tActNumPoints = (tMax - xFirst) / xDelta;
                decimOffset = 0;
                if (tActNumPoints < 0)
                    tActNumPoints = 0;
                // Convert.ToInt32 rounds to the nearest value, with ties to even, rather than
                // truncating. The result never exceeds numPoints.
                actNumPoints = Math.Min(numPoints, Convert.ToInt32(tActNumPoints));
            }
            else if (tFirst < tMax) // tMin <= xFirst
            {
                // The trace ends inside the view, so count from the view start to the trace end.
                // For example, trace 0 to 100 and view 60 to 160 give 40 points at offset 60.
                double tActNumPoints = (tFirst - tMin) / xDelta;
                // The offset is a distance in x units from xFirst, not a point index.
                decimOffset = tMin - xFirst;
                if (tActNumPoints < 0)
                {
                    tActNumPoints = 0;
                    decimOffset = tFirst;
                }
                actNumPoints = Math.Min(numPoints, Convert.ToInt32(tActNumPoints));
            }
            else // (tMin >= xFirst))
            {
                // The view lies within the trace. For example, view 20 to 50 with delta 0.5 gives
                // 60 points at offset 20.
                decimOffset = tMin - xFirst;
                actNumPoints = Math.Min(numPoints, Convert.ToInt32(tRange / xDelta));
            }

            return new DecimationParameters(actNumPoints, decimOffset);
        }

        #endregion

        #region Log Printing

        /// <summary>
        /// Writes public int and double properties, field infos and type infos for reference types within a given instance
        /// of the type and returns an XML structured formatted string.
        /// </summary>
        /// <param name="target">object to retrieve all property information from</param>
        /// <returns>An XML structured string of public int and double properties</returns>
        public static string PropertiesToString(object target)
        {
            var document = new XmlDocument();
            // target must not be null. The root element is named after its runtime type.
            var root = document.CreateElement(target.GetType().Name);
            document.AppendChild(root);
            AppendProperties(target, document, root);
            using (var writer = new StringWriter())
            {
                document.Save(writer);
                return writer.ToString();
            }
        }

        private static void AppendProperties(object target, XmlDocument document, XmlNode node)
        {
            // Properties declared by types in namespaces starting with "System" are skipped, along
            // with their inherited framework members. Sorting by name keeps the output order
            // fixed.
            var properties = target.GetType()
                .GetProperties()
                .Where(property => !property.DeclaringType.FullName.StartsWith("System"))
                .OrderBy(property => property.Name);
            // Count is searched only among the kept properties, so a Count declared by a framework
            // base type is not found and its indexer is not listed.
            var count = properties.FirstOrDefault(property => property.Name == "Count");
            foreach (var property in properties)
            {
                if (property.CanRead)
                {
                    var indexParameters = property.GetIndexParameters();
                    if (indexParameters.Length == 0)
                    {
                        var child = document.CreateElement(property.Name);
                        node.AppendChild(child);
                        // An exception thrown by a getter reaches the caller wrapped in
                        // TargetInvocationException.
                        AppendProperty(property.GetValue(target), document, child);
                    }
                    else if ((indexParameters.Length == 1) &&
                             (indexParameters[0].ParameterType == typeof(int)) && (count != null) &&
                             (count.PropertyType == typeof(int)))
                    {
                        // An int indexer is read from 0 to Count - 1, with the items under one
                        // "Items" element.
                        var parent = document.CreateElement("Items");
                        node.AppendChild(parent);
                        var listCount = (int)count.GetValue(target);
                        for (var i = 0; i < listCount; i++)
                        {
                            var child = property.GetValue(target, new object[] { i });
                            // Null items get an element named "Null", since there is no type to
                            // name it after.
                            var element = document.CreateElement(child == null
                                ? "Null"
                                : child.GetType().Name);
                            parent.AppendChild(element);
                            AppendProperty(child, document, element);
                        }
                    }
                }
            }
        }

        private static void AppendProperty(object value, XmlDocument document, XmlNode node)
        {
            if (value == null)
            {
                node.InnerText = "(Null)";
                return;
            }

            var type = value.GetType();
            if (type.IsArray)
            {
                var array = value as Array;
                // Arrays with more than one dimension leave the element empty.
                if (array.Rank > 1)
                {
                    return;
                }

                const int maxSize = 100;
                // Arrays under 100 elements are joined with ';'. Larger ones write only
                // Array.ToString, which is the type name.
                if (array.Length < maxSize)
                {
                    node.InnerText = string.Join(";", array.OfType<object>().Select(element => ToString(element)));
                }
                else
                {
                    node.InnerText = array.ToString();
                }
            }
            else if (type.FullName.StartsWith("Agilent") && !type.IsEnum)
            {
                // Enums are written as text. Other matching types are expanded into child
                // elements.
                AppendProperties(value, document, node);
            }
            else
            {
                node.InnerText = ToString(value);
            }
        }

        private static string ToString(object value)
        {
            if (value == null)
            {
                return "(Null)";
            }

            var result = value.ToString();
            // An empty ToString result shows as "(Empty)", so it is told apart from "(Null)".
            return string.IsNullOrEmpty(result)
                ? "(Empty)"
                : result;
        }

        #endregion

        /// <summary>
        /// Rounding algorithm for spectrum calculation
        /// </summary>
        /// <returns></returns>
        private static int Round(double d)
        {
            // Math.Round rounds halves to even, so 2.5 gives 2 and 3.5 gives 4.
            return (int)Math.Round(d);
        }
    }
}
