namespace Xsa.Presentation.DrawEngineBase
{
    using Agilent.SA.Graph.DrawEngine.Wpf;

        /// <summary>Maps the Graph.DrawEngine.MapType to the Graph.DrawEngine.Wpf.MapType.  This class allows graph controls that are a class library (and therefore common to all platforms) to hold a MapType without compile references to the platform-specific draw engines.</summary>
        public class MapType
        {
            /// <summary>
            /// Holds either draw engine's enum value, boxed. It is never converted on storing, so
            /// reading back the same engine's type returns it unchanged.
            /// </summary>
            protected object m_drawEngineType = null;

            /// <summary>
            /// The dynamic cast makes the SetValue overload be chosen at run time from the
            /// argument's real type. An argument that is neither engine's enum, including null,
            /// fails in the runtime binder rather than at compile time.
            /// </summary>
            public MapType(object drawEngineType) { this.SetValue((dynamic)drawEngineType); }

            /// <summary>
            /// Converts only when the stored value belongs to the other engine. Otherwise it
            /// unboxes the stored WPF value directly.
            /// </summary>
            public Agilent.SA.Graph.DrawEngine.Wpf.MapType GetWpfValue() { return (Agilent.SA.Graph.DrawEngine.Wpf.MapType)((m_drawEngineType is Agilent.SA.Graph.DrawEngine.MapType) ? MapType.ConvertToWpf((Agilent.SA.Graph.DrawEngine.MapType)m_drawEngineType) : m_drawEngineType); }

            /// <summary>
            /// Mirror of GetWpfValue. A stored Winform value is returned as is, and a WPF value is
            /// converted through its integer.
            /// </summary>
            public Agilent.SA.Graph.DrawEngine.MapType GetWinValue() { return (Agilent.SA.Graph.DrawEngine.MapType)((m_drawEngineType is Agilent.SA.Graph.DrawEngine.Wpf.MapType) ? MapType.ConvertToWinform((Agilent.SA.Graph.DrawEngine.Wpf.MapType)m_drawEngineType) : m_drawEngineType); }

            public void SetValue(Agilent.SA.Graph.DrawEngine.MapType drawEngineType) { m_drawEngineType = drawEngineType; }

            public void SetValue(Agilent.SA.Graph.DrawEngine.Wpf.MapType drawEngineType) { m_drawEngineType = drawEngineType; }

            /// <summary>
            /// Calling this on a null MapType throws, because GetWpfValue is invoked on the
            /// reference.
            /// </summary>
            public static implicit operator Agilent.SA.Graph.DrawEngine.Wpf.MapType(MapType drawEngineType) { return drawEngineType.GetWpfValue(); }

            public static implicit operator Agilent.SA.Graph.DrawEngine.MapType(MapType drawEngineType) { return drawEngineType.GetWinValue(); }

            /// <summary>
            /// Each assignment from an enum creates a new wrapper, so assigning a value never
            /// changes a MapType shared elsewhere.
            /// </summary>
            public static implicit operator MapType(Agilent.SA.Graph.DrawEngine.MapType drawEngineType) { MapType retVal = new MapType(drawEngineType); return retVal; }

            public static implicit operator MapType(Agilent.SA.Graph.DrawEngine.Wpf.MapType drawEngineType) { MapType retVal = new MapType(drawEngineType); return retVal; }

            /// <summary>Converts the specified WPF-based draw engine maptype to a Winform-based draw engine maptype.</summary>
            /// <param name="drawEngineTypeWpf">The maptype of the WPF-based draw engine.</param>
            /// <returns>Winform-based maptype.</returns>
            public static Agilent.SA.Graph.DrawEngine.MapType ConvertToWinform(Agilent.SA.Graph.DrawEngine.Wpf.MapType drawEngineTypeWpf) { return (Agilent.SA.Graph.DrawEngine.MapType)(int)drawEngineTypeWpf; }

            /// <summary>Converts the specified Winform-based draw engine maptype to a WPF-based draw engine maptype.</summary>
            /// <param name="drawEngineTypeWf">The maptype of the Winform-based draw engine.</param>
            /// <returns>WPF-based maptype.</returns>
            public static Agilent.SA.Graph.DrawEngine.Wpf.MapType ConvertToWpf(Agilent.SA.Graph.DrawEngine.MapType drawEngineTypeWf) { return (Agilent.SA.Graph.DrawEngine.Wpf.MapType)(int)drawEngineTypeWf; }
        }

        /// <summary>Maps the Graph.DrawEngine.MapColorType to the Graph.DrawEngine.Wpf.MapColorType.  This class allows graph controls that are a class library (and therefore common to all platforms) to hold a MapColorType without compile references to the platform-specific draw engines.</summary>
        public class MapColorType
        {
            protected object m_drawEngineType = null;

            /// <summary>
            /// Same run-time overload dispatch as MapType. Arguments other than the two
            /// MapColorType enums fail in the binder.
            /// </summary>
            public MapColorType(object drawEngineType) { this.SetValue((dynamic)drawEngineType); }

            /// <summary>
            /// Converts only a stored Winform value. A stored WPF value is unboxed directly.
            /// </summary>
            public Agilent.SA.Graph.DrawEngine.Wpf.MapColorType GetWpfValue() { return (Agilent.SA.Graph.DrawEngine.Wpf.MapColorType)((m_drawEngineType is Agilent.SA.Graph.DrawEngine.MapColorType) ? MapColorType.ConvertToWpf((Agilent.SA.Graph.DrawEngine.MapColorType)m_drawEngineType) : m_drawEngineType); }

            public Agilent.SA.Graph.DrawEngine.MapColorType GetWinValue() { return (Agilent.SA.Graph.DrawEngine.MapColorType)((m_drawEngineType is Agilent.SA.Graph.DrawEngine.Wpf.MapColorType) ? MapColorType.ConvertToWinform((Agilent.SA.Graph.DrawEngine.Wpf.MapColorType)m_drawEngineType) : m_drawEngineType); }

            public void SetValue(Agilent.SA.Graph.DrawEngine.MapColorType drawEngineType) { m_drawEngineType = drawEngineType; }

            public void SetValue(Agilent.SA.Graph.DrawEngine.Wpf.MapColorType drawEngineType) { m_drawEngineType = drawEngineType; }

            /// <summary>
            /// A null MapColorType throws here, because GetWpfValue is called on it.
            /// </summary>
            public static implicit operator Agilent.SA.Graph.DrawEngine.Wpf.MapColorType(MapColorType drawEngineType) { return drawEngineType.GetWpfValue(); }

            public static implicit operator Agilent.SA.Graph.DrawEngine.MapColorType(MapColorType drawEngineType) { return drawEngineType.GetWinValue(); }

            public static implicit operator MapColorType(Agilent.SA.Graph.DrawEngine.MapColorType drawEngineType) { MapColorType retVal = new MapColorType(drawEngineType); return retVal; }

            public static implicit operator MapColorType(Agilent.SA.Graph.DrawEngine.Wpf.MapColorType drawEngineType) { MapColorType retVal = new MapColorType(drawEngineType); return retVal; }

            /// <summary>Converts the specified WPF-based draw engine MapColorType to a Winform-based draw engine MapColorType.</summary>
            /// <param name="drawEngineTypeWpf">The MapColorType of the WPF-based draw engine.</param>
            /// <returns>Winform-based MapColorType.</returns>
            public static Agilent.SA.Graph.DrawEngine.MapColorType ConvertToWinform(Agilent.SA.Graph.DrawEngine.Wpf.MapColorType drawEngineTypeWpf) { return (Agilent.SA.Graph.DrawEngine.MapColorType)(int)drawEngineTypeWpf; }

            /// <summary>Converts the specified Winform-based draw engine MapColorType to a WPF-based draw engine MapColorType.</summary>
            /// <param name="drawEngineTypeWf">The MapColorType of the Winform-based draw engine.</param>
            /// <returns>WPF-based MapColorType.</returns>
            public static Agilent.SA.Graph.DrawEngine.Wpf.MapColorType ConvertToWpf(Agilent.SA.Graph.DrawEngine.MapColorType drawEngineTypeWf) { return (Agilent.SA.Graph.DrawEngine.Wpf.MapColorType)(int)drawEngineTypeWf; }
        }
    }
