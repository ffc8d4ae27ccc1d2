/*
 * Declares twelve delegate types nested in the GTCDrawEngineAdapter partial class, one for each
 * drawing stage the engine reports: before and after background, data, data trace, marker and
 * marker index, plus custom-marker drawing and marker-index moves. Nothing in this part of the
 * class raises or subscribes to them.
 */
using Agilent.SA.Graph.DrawEngine;
using System;
using System.Windows;

using Xsa.Presentation.BaseColor;

namespace Xsa.Presentation.DrawEngineBase
{
    public partial class GTCDrawEngineAdapter : IGTCDrawEngine

    {
        #region "Delegate Definition"

        /// <summary>
        /// Every delegate here has the standard (object sender, EventArgs e) shape, so any
        /// EventHandler-compatible method fits each of them; they differ only by type name.
        /// </summary>
        public delegate void DrawBeforeBackgroundEventHandler(object sender, System.EventArgs e);
        public delegate void DrawAfterBackgroundEventHandler(object sender, System.EventArgs e);
        public delegate void DrawBeforeDataEventHandler(object sender, System.EventArgs e);
        public delegate void DrawAfterDataEventHandler(object sender, System.EventArgs e);

        public delegate void DrawBeforeDataTraceEventHandler(object sender, System.EventArgs e);
        public delegate void DrawAfterDataTraceEventHandler(object sender, System.EventArgs e);

        public delegate void DrawBeforeMarkerEventHandler(object sender, System.EventArgs e);
        public delegate void DrawAfterMarkerEventHandler(object sender, System.EventArgs e);

        public delegate void DrawBeforeMarkerInxEventHandler(object sender, System.EventArgs e);
        public delegate void DrawAfterMarkerInxEventHandler(object sender, System.EventArgs e);

        public delegate void DrawCustomMarkerEventHandler(object sender, System.EventArgs e);
        public delegate void DrawMoveMarkerInxEventHandler(object sender, System.EventArgs e);
        #endregion
    }

}
