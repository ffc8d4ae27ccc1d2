/*
 * Exposes the drawing settings of a wrapped draw engine, held in m_drawEngine, as typed properties
 * on the adapter. Each getter and setter forwards to the member of the same name on that engine
 * through a dynamic cast. The adapter keeps no copy of these values, so a read returns whatever
 * the engine holds at that moment. DrawMutex can only be read; every other property can be read
 * and written.
 */
using System;
using Xsa.Presentation.BaseColor;
using AgilentSAGraphDrawEngine = Agilent.SA.Graph.DrawEngine;

namespace Xsa.Presentation.DrawEngineBase
{
    public partial class GTCDrawEngineAdapter : IGTCDrawEngine, IDisposable
    {
        public string DebugName
        {
            get
            {
                #pragma warning disable CS0436 // Type conflicts with imported type
                // Casting to dynamic moves member lookup to run time. If the engine object has no
                // DebugName member, a RuntimeBinderException is thrown here instead of the build
                // failing.
                return ((dynamic)m_drawEngine).DebugName;
                #pragma warning restore CS0436
            }
            set
            {
                #pragma warning disable CS0436 // Type conflicts with imported type
                ((dynamic)m_drawEngine).DebugName = value;
                #pragma warning restore CS0436
            }
        }
        public Xsa.Presentation.BaseColor.Color DrawAltColor
        {
            get
            {
                #pragma warning disable CS0436 // Type conflicts with imported type
                // The runtime result is converted to Xsa.Presentation.BaseColor.Color on return.
                // If the engine yields a type with no implicit conversion to it, the binder throws
                // at this point.
                return ((dynamic)m_drawEngine).DrawAltColor;
                #pragma warning restore CS0436
            }
            // The value is written straight through, so anything else reading the engine's
            // DrawAltColor sees it at once.
            set
            {
                #pragma warning disable CS0436 // Type conflicts with imported type
                ((dynamic)m_drawEngine).DrawAltColor = value;
                #pragma warning restore CS0436
            }
        }
        public BarDrawType DrawBarType
        {
            get
            {
                #pragma warning disable CS0436 // Type conflicts with imported type
                // The engine's value must convert implicitly to BarDrawType at run time, or the
                // binder throws.
                return ((dynamic)m_drawEngine).DrawBarType;
                #pragma warning restore CS0436
            }
            set
            {
                #pragma warning disable CS0436 // Type conflicts with imported type
                ((dynamic)m_drawEngine).DrawBarType = value;
                #pragma warning restore CS0436
            }
        }
        /// <summary>
        /// Like DrawAltColor, this is a plain pass-through; the adapter does no validation of its
        /// own.
        /// </summary>
        public Xsa.Presentation.BaseColor.Color DrawColor
        {
            get
            {
                #pragma warning disable CS0436 // Type conflicts with imported type
                return ((dynamic)m_drawEngine).DrawColor;
                #pragma warning restore CS0436
            }
            set
            {
                #pragma warning disable CS0436 // Type conflicts with imported type
                ((dynamic)m_drawEngine).DrawColor = value;
                #pragma warning restore CS0436
            }
        }
        public GraphDrawType DrawGraphType
        {
            get
            {
                #pragma warning disable CS0436 // Type conflicts with imported type
                // The returned value is bound and converted to GraphDrawType only when the getter
                // runs.
                return ((dynamic)m_drawEngine).DrawGraphType;
                #pragma warning restore CS0436
            }
            set
            {
                #pragma warning disable CS0436 // Type conflicts with imported type
                ((dynamic)m_drawEngine).DrawGraphType = value;
                #pragma warning restore CS0436
            }
        }
        public DrawLimitType DrawLimit
        {
            get
            {
                #pragma warning disable CS0436 // Type conflicts with imported type
                // The engine's value must convert implicitly to DrawLimitType at run time.
                return ((dynamic)m_drawEngine).DrawLimit;
                #pragma warning restore CS0436
            }
            set
            {
                #pragma warning disable CS0436 // Type conflicts with imported type
                ((dynamic)m_drawEngine).DrawLimit = value;
                #pragma warning restore CS0436
            }
        }
        public float DrawLineWidth
        {
            get
            {
                #pragma warning disable CS0436 // Type conflicts with imported type
                // Only implicit conversions are applied at run time. An int 2 from the engine
                // becomes 2.0f, but a double is rejected by the binder because double to float
                // needs an explicit cast.
                return ((dynamic)m_drawEngine).DrawLineWidth;
                #pragma warning restore CS0436
            }
            // There is no range check here, so any float, including zero or a negative width,
            // reaches the engine unchanged.
            set
            {
                #pragma warning disable CS0436 // Type conflicts with imported type
                ((dynamic)m_drawEngine).DrawLineWidth = value;
                #pragma warning restore CS0436
            }
        }
        /// <summary>
        /// With no setter, callers can read the engine's DrawMutex value through the adapter but
        /// cannot assign it.
        /// </summary>
        public int DrawMutex
        {
            get
            {
                #pragma warning disable CS0436 // Type conflicts with imported type
                return ((dynamic)m_drawEngine).DrawMutex;
                #pragma warning restore CS0436
            }
        }
        public PointDrawType DrawPointType
        {
            get
            {
                #pragma warning disable CS0436 // Type conflicts with imported type
                // The engine's value is converted to PointDrawType when the getter runs.
                return ((dynamic)m_drawEngine).DrawPointType;
                #pragma warning restore CS0436
            }
            set
            {
                #pragma warning disable CS0436 // Type conflicts with imported type
                ((dynamic)m_drawEngine).DrawPointType = value;
                #pragma warning restore CS0436
            }
        }
        public int DrawShapeSize
        {

            get
            {
                #pragma warning disable CS0436 // Type conflicts with imported type
                return ((dynamic)m_drawEngine).DrawShapeSize;
                #pragma warning restore CS0436
            }
            // Any int, including zero or a negative size, is passed to the engine unchanged.
            set
            {
                #pragma warning disable CS0436 // Type conflicts with imported type
                ((dynamic)m_drawEngine).DrawShapeSize = value;
                #pragma warning restore CS0436
            }
        }
    }
}
