/*
 * Wraps one of two graph draw engines, the Agilent Draw or its WPF counterpart, behind a single
 * type so callers can pass either one. The engine is held in a dynamic field, and implicit
 * conversions build a wrapper from either engine type or turn it back into one. Color palettes
 * pass through ColorArrayConverter instances cached one per palette. Setters load the cache from
 * any of three color array types and push it to the engine's property. Getters first reload the
 * cache from the engine, then convert it to the requested array type.
 */
using System;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.DrawEngine.Wpf;
using Xsa.Presentation.BaseColor;


namespace Xsa.Presentation.DrawEngineBase
{
	public partial class Draw
	{
        #region Member Variable
        /// <summary>
        /// Holds whichever engine was last passed to SetValue. It is declared dynamic, so
        /// properties such as AltColor and BarColors are bound by name at runtime, and an engine
        /// without one fails only when that property is used.
        /// </summary>
        protected dynamic m_drawEngineType;
        protected Xsa.Presentation.BaseColor.LineType[] m_lineTypes;
        protected GraphDrawType[] m_graphTypes;
        protected SymbolDrawType[] m_symTypes;

        protected ColorArrayConverter m_altcolors;
        protected ColorArrayConverter m_avgcolors;
        protected ColorArrayConverter m_barColors;
        protected ColorArrayConverter m_colors;
        protected ColorArrayConverter m_segColors;
        protected ColorArrayConverter m_symColors;
        protected ColorArrayConverter m_mgnColors;
#endregion

        #region Constructor
        public Draw(Object drawEngineType)
        {
            // Casting to dynamic defers overload choice to runtime, so the engine's actual type
            // picks the Win or WPF SetValue; an object of any other type fails binding here.
            SetValue((dynamic)drawEngineType);
        }
        #endregion

        #region GetValue
        public Agilent.SA.Graph.DrawEngine.Wpf.Draw GetWpfValue()
        {
           // Succeeds only when the wrapped engine is the WPF type; a Win engine makes this
           // conversion throw at runtime.
           return  ((Agilent.SA.Graph.DrawEngine.Wpf.Draw)(dynamic)m_drawEngineType);
        }
        public Agilent.SA.Graph.DrawEngine.Draw GetWinValue()
        {
            // Mirror of GetWpfValue: a wrapped WPF engine makes this conversion throw at runtime.
            return ((Agilent.SA.Graph.DrawEngine.Draw)(dynamic)m_drawEngineType);
        }
        #endregion

        #region SetValue
        public void SetValue(Agilent.SA.Graph.DrawEngine.Draw drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        public void SetValue(Agilent.SA.Graph.DrawEngine.Wpf.Draw drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }
        #endregion

        #region OperatorOverride
        /// <summary>
        /// Lets a Draw be passed where either engine type is expected; converting to the type that
        /// is not wrapped throws, as in GetWpfValue and GetWinValue.
        /// </summary>
        static public implicit operator Agilent.SA.Graph.DrawEngine.Wpf.Draw(Draw drawEngineType)
        {
            return (drawEngineType.GetWpfValue());
        }

        static public implicit operator Agilent.SA.Graph.DrawEngine.Draw(Draw drawEngineType)
        {
            return (drawEngineType.GetWinValue());
        }

        /// <summary>
        /// Each conversion into Draw builds a new wrapper, so converters cached on an earlier
        /// wrapper of the same engine are not reused.
        /// </summary>
        static public implicit operator Draw(Agilent.SA.Graph.DrawEngine.Draw drawEngineType)
        {
            return new Draw(drawEngineType);
        }

        static public implicit operator Draw(Agilent.SA.Graph.DrawEngine.Wpf.Draw drawEngineType)
        {
            return new Draw(drawEngineType);
        }
        #endregion

        #region pre-define Color
        #region Set
        /// <summary>
        /// The first call creates the cached converter, and later calls refill that same instance
        /// through SetColors. Either way the converter is then assigned to the engine's AltColor,
        /// so the engine is updated on every call.
        /// </summary>
        public void SetAltColors(System.Drawing.Color[] inputColor)
        {
            if (m_altcolors == null)
            {
                m_altcolors = new ColorArrayConverter(inputColor);
            }
            else
            {
                m_altcolors.SetColors(inputColor);
            }
            ((dynamic)m_drawEngineType).AltColor = m_altcolors;
        }

        /// <summary>
        /// Same flow as the System.Drawing overload, taking WPF media colors.
        /// </summary>
        public void SetAltColors(System.Windows.Media.Color[] inputColor)
        {
            if (m_altcolors == null)
            {
                m_altcolors = new ColorArrayConverter(inputColor);
            }
            else
            {
                m_altcolors.SetColors(inputColor);
            }
            ((dynamic)m_drawEngineType).AltColor = m_altcolors;
        }

        /// <summary>
        /// Same flow for the Color type brought in by the using directives.
        /// </summary>
        public void SetAltColors(Color[] inputColor)
        {
            if (m_altcolors == null)
            {
                m_altcolors = new ColorArrayConverter(inputColor);
            }
            else
            {
                m_altcolors.SetColors(inputColor);
            }
            ((dynamic)m_drawEngineType).AltColor = m_altcolors;
        }
        #endregion

        #region Get
        /// <summary>
        /// The cache is reloaded from the engine's AltColor on every call, so colors set directly
        /// on the engine, not through SetAltColors, are returned too.
        /// </summary>
        public void GetAltColors(out System.Drawing.Color[] outputColor)
        {
            if (m_altcolors == null)
            {
                m_altcolors = new ColorArrayConverter(((dynamic)m_drawEngineType).AltColor);
            }
            else
            {
                m_altcolors.SetColors(((dynamic)m_drawEngineType).AltColor);
            }
            // Assigning the converter to the array relies on a conversion that ColorArrayConverter
            // defines for this color type.
            outputColor = m_altcolors;
        }

        public void GetAltColors(out System.Windows.Media.Color[] outputColor)
        {
            if (m_altcolors == null)
            {
                m_altcolors = new ColorArrayConverter(((dynamic)m_drawEngineType).AltColor);
            }
            else
            {
                m_altcolors.SetColors(((dynamic)m_drawEngineType).AltColor);
            }
            outputColor = m_altcolors;
        }

        public void GetAltColors(out Color[] outputColor)
        {
            if (m_altcolors == null)
            {
                m_altcolors = new ColorArrayConverter(((dynamic)m_drawEngineType).AltColor);
            }
            else
            {
                m_altcolors.SetColors(((dynamic)m_drawEngineType).AltColor);
            }
            outputColor = m_altcolors;
        }
        #endregion

        #endregion

        #region pre-define Color
        #region Set
        /// <summary>
        /// Same create-or-refill flow as SetAltColors, but for the bar palette, written to the
        /// engine's BarColors property.
        /// </summary>
        public void SetBarColors(System.Drawing.Color[] inputColor)
        {
            if (m_barColors == null)
            {
                m_barColors = new ColorArrayConverter(inputColor);
            }
            else
            {
                m_barColors.SetColors(inputColor);
            }
            ((dynamic)m_drawEngineType).BarColors = m_barColors;
        }

        public void SetBarColors(System.Windows.Media.Color[] inputColor)
        {
            if (m_barColors == null)
            {
                m_barColors = new ColorArrayConverter(inputColor);
            }
            else
            {
                m_barColors.SetColors(inputColor);
            }
            ((dynamic)m_drawEngineType).BarColors = m_barColors;
        }

        public void SetBarColors(Color[] inputColor)
        {
            if (m_barColors == null)
            {
                m_barColors = new ColorArrayConverter(inputColor);
            }
            else
            {
                m_barColors.SetColors(inputColor);
            }
            ((dynamic)m_drawEngineType).BarColors = m_barColors;
        }
        #endregion
        #endregion

    }
}
