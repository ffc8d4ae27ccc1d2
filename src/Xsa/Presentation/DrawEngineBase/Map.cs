/*
 * Wraps a draw-engine map that is either an Agilent.SA.Graph.DrawEngine.Map or a WPF map, held as
 * dynamic, and forwards the map's settings to it through runtime binding. Its two color arrays go
 * through two cached ColorArrayConverter fields, one for Colors and one for UserColors, so callers
 * can read or write them as System.Drawing, WPF or BaseColor colors. Implicit conversions move
 * between this wrapper and either engine map, copying color arrays on the way in and out. Every
 * member call reaches the stored object at run time, so a member the stored object lacks fails
 * only when it is called.
 */
using System.Drawing;
using Xsa.Presentation.BaseColor;
using WinMapType = Agilent.SA.Graph.DrawEngine.MapType;
using WinMapColorType = Agilent.SA.Graph.DrawEngine.MapColorType;
using WpfMap = Agilent.SA.Graph.DrawEngine.Wpf.Map;
using WpfColors = System.Windows.Media.Colors;
using System.Windows.Media;
using System.Runtime.CompilerServices;
using Agilent.SA.Graph.DrawEngine;

namespace Xsa.Presentation.DrawEngineBase
{
    public class Map
    {
        /// <summary>
        /// Stored as dynamic so that both map types fit one field; GetWpfValue and GetWinValue
        /// convert it at run time, which throws if the stored object is the other map type.
        /// </summary>
        protected dynamic m_drawEngineType;
        /// <summary>
        /// Converter for the main color array, created by the first SetColors or GetColors call and
        /// then reloaded in place by later calls.
        /// </summary>
        protected ColorArrayConverter m_colors;
        /// <summary>
        /// Converter for the user color array, created by the first SetUserColors or GetUserColors
        /// call and then reloaded in place by later calls.
        /// </summary>
        protected ColorArrayConverter m_userColors;

        /// <summary>
        /// Because the parameter is dynamic, SetValue is bound at run time to the overload that
        /// matches the argument's actual type; an object of neither map type fails there.
        /// </summary>
        public Map(dynamic drawEngineType)
        {
            SetValue(drawEngineType);
        }

        public WpfMap GetWpfValue()
        {
            return m_drawEngineType;
        }

        public Agilent.SA.Graph.DrawEngine.Map GetWinValue()
        {
            return m_drawEngineType;
        }

        public void SetValue(Agilent.SA.Graph.DrawEngine.Map drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        public void SetValue(WpfMap drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        /// <summary>
        /// Both Get calls first refresh the cached converters from the engine map's current arrays,
        /// and the user colors are then assigned back onto the returned WPF map.
        /// </summary>
        public static implicit operator WpfMap(Map drawEngineType)
        {
            WpfMap wpfMap = drawEngineType.GetWpfValue();
            System.Windows.Media.Color[] userColors, colors;
            drawEngineType.GetColors(out colors);
            drawEngineType.GetUserColors(out userColors);
            wpfMap.UserColors = userColors;
            return wpfMap;
        }

        /// <summary>
        /// Same steps as the WPF conversion, but the arrays are read as System.Drawing colors
        /// before the user colors are assigned back.
        /// </summary>
        public static implicit operator Agilent.SA.Graph.DrawEngine.Map(Map drawEngineType)
        {
            Agilent.SA.Graph.DrawEngine.Map winMap = drawEngineType.GetWinValue();
            System.Drawing.Color[] userColors, colors;
            drawEngineType.GetColors(out colors);
            drawEngineType.GetUserColors(out userColors);
            winMap.UserColors = userColors;
            return winMap;
        }

        /// <summary>
        /// The constructor stores the engine map, then its user colors and colors, in that order,
        /// are loaded into new converters and assigned back to the same map, so the wrapper's
        /// converters start out matching it.
        /// </summary>
        public static implicit operator Map(Agilent.SA.Graph.DrawEngine.Map drawEngineType)
        {
            Map map = new Map(drawEngineType);
            map.SetUserColors(drawEngineType.UserColors);
            map.SetColors(drawEngineType.Colors);
            return map;
        }

        /// <summary>
        /// Same steps as the conversion from the other engine map type, using the WPF map's color
        /// arrays.
        /// </summary>
        public static implicit operator Map(WpfMap drawEngineType)
        {
            Map map = new Map(drawEngineType);
            map.SetUserColors(drawEngineType.UserColors);
            map.SetColors(drawEngineType.Colors);
            return map;
        }

        /// <summary>
        /// This and the scalar properties below pass straight through to the engine map; the result
        /// is converted at run time to the declared type, here MapType.
        /// </summary>
        public MapType Appearance
        {
            get { return m_drawEngineType.Appearance; }
            set { m_drawEngineType.Appearance = value; }
        }

        /// <summary>
        /// Each read refreshes the cached converter from the engine's Colors first, so it returns
        /// the engine's current colors as BaseColor values.
        /// </summary>
        public BaseColor.Color[] Colors
        {
            get
            {
                BaseColor.Color[] outputColor;
                GetColors(out outputColor);
                return outputColor;
            }
        }

        public MapColorType ColorType
        {
            get { return m_drawEngineType.ColorType; }
            set { m_drawEngineType.ColorType = value; }
        }

        public int FirstScan
        {
            get { return m_drawEngineType.FirstScan; }
            set { m_drawEngineType.FirstScan = value; }
        }

        public bool IsFirstScanFixed
        {
            get { return m_drawEngineType.IsFirstScanFixed; }
            set { m_drawEngineType.IsFirstScanFixed = value; }
        }

        public bool IsHeightFixed
        {
            get { return m_drawEngineType.IsHeightFixed; }
            set { m_drawEngineType.IsHeightFixed = value; }
        }

        public bool IsSumContinuous
        {
            get { return m_drawEngineType.IsSumContinuous; }
            set { m_drawEngineType.IsSumContinuous = value; }
        }

        public bool IsSumScaleAuto
        {
            get { return m_drawEngineType.IsSumScaleAuto; }
            set { m_drawEngineType.IsSumScaleAuto = value; }
        }

        public short SumDataBytes
        {
            get { return m_drawEngineType.SumDataBytes; }
            set { m_drawEngineType.SumDataBytes = value; }
        }

        public int SumScaleMax
        {
            get { return m_drawEngineType.SumScaleMax; }
            set { m_drawEngineType.SumScaleMax = value; }
        }

        public int SumScaleMin
        {
            get { return m_drawEngineType.SumScaleMin; }
            set { m_drawEngineType.SumScaleMin = value; }
        }

        public double Threshold
        {
            get { return m_drawEngineType.Threshold; }
            set { m_drawEngineType.Threshold = value; }
        }

        /// <summary>
        /// Each read refreshes the cached user-color converter from the engine's UserColors before
        /// converting, as Colors does for the main array.
        /// </summary>
        public BaseColor.Color[] UserColors
        {
            get
            {
                BaseColor.Color[] outputColor;
                GetUserColors(out outputColor);
                return outputColor;
            }
        }

        /// <summary>
        /// The first call builds the converter from the input, and later calls reload the existing
        /// one; the converter itself is then assigned to the engine's UserColors, which relies on a
        /// conversion to the engine's color type that is resolved at run time.
        /// </summary>
        public void SetUserColors(System.Drawing.Color[] inputColor)
        {
            if (null == m_userColors)
            {
                m_userColors = new ColorArrayConverter(inputColor);
            }
            else
            {
                m_userColors.SetColors(inputColor);
            }
            if (null != m_userColors)
            {
                m_drawEngineType.UserColors = m_userColors;
            }
        }

        /// <summary>
        /// Same steps as the System.Drawing overload; only the input color type differs.
        /// </summary>
        public void SetUserColors(System.Windows.Media.Color[] inputColor)
        {
            if (null == m_userColors)
            {
                m_userColors = new ColorArrayConverter(inputColor);
            }
            else
            {
                m_userColors.SetColors(inputColor);
            }
            if (null != m_userColors)
            {
                m_drawEngineType.UserColors = m_userColors;
            }
        }

        /// <summary>
        /// Same steps again, taking BaseColor colors as input.
        /// </summary>
        public void SetUserColors(BaseColor.Color[] inputColor)
        {
            if (null == m_userColors)
            {
                m_userColors = new ColorArrayConverter(inputColor);
            }
            else
            {
                m_userColors.SetColors(inputColor);
            }
            if (null != m_userColors)
            {
                m_drawEngineType.UserColors = m_userColors;
            }
        }

        /// <summary>
        /// Counterpart of SetUserColors for the main array: it fills m_colors and assigns it to the
        /// engine's Colors.
        /// </summary>
        public void SetColors(System.Drawing.Color[] inputColor)
        {
            if (null == m_colors)
            {
                m_colors = new ColorArrayConverter(inputColor);
            }
            else
            {
                m_colors.SetColors(inputColor);
            }
            if (null != m_colors)
            {
                m_drawEngineType.Colors = m_colors;
            }
        }

        /// <summary>
        /// Same steps as the System.Drawing overload, taking WPF colors.
        /// </summary>
        public void SetColors(System.Windows.Media.Color[] inputColor)
        {
            if (null == m_colors)
            {
                m_colors = new ColorArrayConverter(inputColor);
            }
            else
            {
                m_colors.SetColors(inputColor);
            }
            if (null != m_colors)
            {
                m_drawEngineType.Colors = m_colors;
            }
        }

        /// <summary>
        /// Same steps, taking BaseColor colors.
        /// </summary>
        public void SetColors(BaseColor.Color[] inputColor)
        {
            if (null == m_colors)
            {
                m_colors = new ColorArrayConverter(inputColor);
            }
            else
            {
                m_colors.SetColors(inputColor);
            }
            if (null != m_colors)
            {
                m_drawEngineType.Colors = m_colors;
            }
        }

        /// <summary>
        /// The engine's current UserColors are loaded into the cached converter, which is created
        /// on first use, and the converter is then cast to the requested array type. The result
        /// therefore follows the engine map, including changes made to it outside this wrapper.
        /// </summary>
        public void GetUserColors(out System.Drawing.Color[] outputColor)
        {
            if (null == m_userColors)
            {
                m_userColors = new ColorArrayConverter(m_drawEngineType.UserColors);
            }
            else
            {
                m_userColors.SetColors(m_drawEngineType.UserColors);
            }
            outputColor = (System.Drawing.Color[])m_userColors;
        }

        /// <summary>
        /// Same refresh as the System.Drawing overload, with the result cast to WPF colors.
        /// </summary>
        public void GetUserColors(out System.Windows.Media.Color[] outputColor)
        {
            if (null == m_userColors)
            {
                m_userColors = new ColorArrayConverter(m_drawEngineType.UserColors);
            }
            else
            {
                m_userColors.SetColors(m_drawEngineType.UserColors);
            }
            outputColor = (System.Windows.Media.Color[])m_userColors;
        }

        /// <summary>
        /// Same refresh, with the result cast to BaseColor colors.
        /// </summary>
        public void GetUserColors(out BaseColor.Color[] outputColor)
        {
            if (null == m_userColors)
            {
                m_userColors = new ColorArrayConverter(m_drawEngineType.UserColors);
            }
            else
            {
                m_userColors.SetColors(m_drawEngineType.UserColors);
            }
            outputColor = (BaseColor.Color[])m_userColors;
        }

        /// <summary>
        /// Counterpart of GetUserColors for the main array: it refreshes m_colors from the engine's
        /// Colors before the cast.
        /// </summary>
        public void GetColors(out System.Drawing.Color[] outputColor)
        {
            if (null == m_colors)
            {
                m_colors = new ColorArrayConverter(m_drawEngineType.Colors);
            }
            else
            {
                m_colors.SetColors(m_drawEngineType.Colors);
            }
            outputColor = (System.Drawing.Color[])m_colors;
        }

        /// <summary>
        /// Same refresh as the System.Drawing overload, with the result cast to WPF colors.
        /// </summary>
        public void GetColors(out System.Windows.Media.Color[] outputColor)
        {
            if (null == m_colors)
            {
                m_colors = new ColorArrayConverter(m_drawEngineType.Colors);
            }
            else
            {
                m_colors.SetColors(m_drawEngineType.Colors);
            }
            outputColor = (System.Windows.Media.Color[])m_colors;
        }

        /// <summary>
        /// Same refresh, with the result cast to BaseColor colors.
        /// </summary>
        public void GetColors(out BaseColor.Color[] outputColor)
        {
            if (null == m_colors)
            {
                m_colors = new ColorArrayConverter(m_drawEngineType.Colors);
            }
            else
            {
                m_colors.SetColors(m_drawEngineType.Colors);
            }
            outputColor = (BaseColor.Color[])m_colors;
        }

        /// <summary>
        /// Only the engine map is cleared here and the cached converters are left as they are, but
        /// the next Get call reloads them from the engine.
        /// </summary>
        public void Clear()
        {
            m_drawEngineType.Clear();
        }
    }
}
