#pragma warning disable 1591
namespace Xsa.Presentation.DrawEngineBase
{
    using System;


    /// <summary>
    /// This extends all the classes in the Graph Control Toolkit Library.  The naming convention is to
    /// copy the class name and sub 'DrawEngineBase'.  A generic Adapter class will do the work if the class
    /// is simple.  <see cref="IGTCDrawEngine"/>  To do so, the class needs to have a constructor with a single
    /// argument that has a signature of class name with postfix 'DrawEngine'.  There are two types of class
    /// instances, ones that have counted life cycle where the GTCDrawEngineAdapter is overridden to provide the
    /// necessary cloning and one that has the DrawEngine object as an member variable.
    /// </summary>
    public partial class GTCDrawEngineAdapter : IGTCDrawEngine, IDisposable
    {
        /// <summary>
        /// The index of the last data point to be drawn.
        /// </summary>
        public int LastScan
        {
            // The cast to dynamic defers member lookup to run time, so any engine type exposing a
            // LastScan property works without a shared interface. If the engine lacks the member
            // or it is not int-compatible, a RuntimeBinderException is thrown here rather than a
            // compile error.
            get { return ((dynamic)m_drawEngine).LastScan; }
            set { ((dynamic)m_drawEngine).LastScan = value; }
        }

        /// <summary>
        /// Sets the maximum possible scans to be drawn.
        /// </summary>
        public int MaxScans
        {
            // Same run-time binding as LastScan; the value passes straight through with no range
            // check here.
            get { return ((dynamic)m_drawEngine).MaxScans; }
            set { ((dynamic)m_drawEngine).MaxScans = value; }
        }
        
        /// <summary>
        /// Determines whether graph scales are fixed to initial values or whether they are adjusted to the bounding
        /// box of entire content.
        /// </summary>
        public bool IsHeightFixed
        {
            // Passed through unchanged; this adapter keeps no copy, so the engine's value is
            // always the current one.
            get { return ((dynamic)m_drawEngine).IsHeightFixed; }
            set { ((dynamic)m_drawEngine).IsHeightFixed = value; }
        }

        /// <summary>
        /// Determines whether scale adjustment is triggered by FirstScan or LastScan
        /// </summary>
        public bool IsFirstScanFixed
        {
            // Requires the engine to expose a settable bool IsFirstScanFixed; otherwise the setter
            // fails at run time.
            get { return ((dynamic)m_drawEngine).IsFirstScanFixed; }
            set { ((dynamic)m_drawEngine).IsFirstScanFixed = value; }
        }
    }
}
#pragma warning restore 1591
