/*
 * Holds a line type from either the WinForms or the WPF flavour of the graph draw engine and hands
 * it out as whichever flavour the caller asks for. The single dynamic field keeps the value in the
 * form it was given. Each getter checks its runtime type and casts it across only when it is the
 * other flavour. Implicit operators make the wrapper interchangeable with both flavours. The
 * static array helpers convert whole arrays through those operators and return null for a null
 * input.
 */
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.DrawEngine.Wpf;
using System;

namespace Xsa.Presentation.BaseColor
{
    /// <summary>
    /// Local Line Type class to handle conversions between 'Graph' LineTypes
    /// </summary>
    public class LineType
    {
        /// <summary>
        /// Holds whichever of the two flavours was last set. Because the field is dynamic, its type
        /// is only known at run time.
        /// </summary>
        protected dynamic m_drawEngineType;

        public LineType(dynamic drawEngineType)
        {
            // The argument is dynamic, so the SetValue overload is chosen at run time from the
            // value's actual type. A value of any other type fails at run time instead of at
            // compile time.
            SetValue(drawEngineType);
        }

        public Agilent.SA.Graph.DrawEngine.Wpf.LineType GetWpfValue()
        {
            // A WinForms value is converted and anything else is cast directly, so the stored
            // value's type decides which path runs on each call.
            return m_drawEngineType is Agilent.SA.Graph.DrawEngine.LineType ? ConvertToWpf(m_drawEngineType)
                                                                            : (Agilent.SA.Graph.DrawEngine.Wpf.LineType)m_drawEngineType;
        }
        public Agilent.SA.Graph.DrawEngine.LineType GetWinValue()
        {
            return m_drawEngineType is Agilent.SA.Graph.DrawEngine.Wpf.LineType ? ConvertToWinform(m_drawEngineType)
                                                                                : (Agilent.SA.Graph.DrawEngine.LineType)m_drawEngineType;
        }

        public void SetValue(Agilent.SA.Graph.DrawEngine.LineType drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }
        public void SetValue(Agilent.SA.Graph.DrawEngine.Wpf.LineType drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        /// <summary>
        /// A null wrapper makes these operators throw, so arrays given to the Winform and Wpf array
        /// helpers must hold no null elements.
        /// </summary>
        public static implicit operator Agilent.SA.Graph.DrawEngine.Wpf.LineType(LineType drawEngineType)
        {
            return drawEngineType.GetWpfValue();
        }
        public static implicit operator Agilent.SA.Graph.DrawEngine.LineType(LineType drawEngineType)
        {
            return drawEngineType.GetWinValue();
        }

        public static implicit operator LineType(Agilent.SA.Graph.DrawEngine.LineType drawEngineType)
        {
            return new LineType(drawEngineType);
        }
        public static implicit operator LineType(Agilent.SA.Graph.DrawEngine.Wpf.LineType drawEngineType)
        {
            return new LineType(drawEngineType);
        }

        public static Agilent.SA.Graph.DrawEngine.LineType ConvertToWinform(Agilent.SA.Graph.DrawEngine.Wpf.LineType drawEngineTypeWpf)
        {
            return (Agilent.SA.Graph.DrawEngine.LineType)drawEngineTypeWpf;
        }
        public static Agilent.SA.Graph.DrawEngine.Wpf.LineType ConvertToWpf(Agilent.SA.Graph.DrawEngine.LineType drawEngineTypeWf)
        {
            return (Agilent.SA.Graph.DrawEngine.Wpf.LineType)drawEngineTypeWf;
        }

        public static LineType[] ConvertToLineTypeArray(Agilent.SA.Graph.DrawEngine.LineType[] drawEngineType)
        {
            // A null input gives null and an empty array gives an empty array. Each element is
            // wrapped in a new LineType by the implicit operator.
            LineType[] ret = (drawEngineType != null) ? new LineType[drawEngineType.Length] : null;
            if (null != ret)
            {
                for (int i = 0; i < ret.Length; i++)
                {
                    ret[i] = drawEngineType[i];
                }
            }

            return ret;
        }
        public static LineType[] ConvertToLineTypeArray(Agilent.SA.Graph.DrawEngine.Wpf.LineType[] drawEngineType)
        {
            LineType[] ret = (drawEngineType != null) ? new LineType[drawEngineType.Length] : null;
            if (null != ret)
            {
                for (int i = 0; i < ret.Length; i++)
                {
                    ret[i] = drawEngineType[i];
                }
            }

            return ret;
        }

        public static Agilent.SA.Graph.DrawEngine.LineType[] ConvertToLineTypeWinformArray(LineType[] drawEngineType)
        {
            Agilent.SA.Graph.DrawEngine.LineType[] ret = (drawEngineType != null) ? new Agilent.SA.Graph.DrawEngine.LineType[drawEngineType.Length] : null;
            if (null != ret)
            {
                for (int i = 0; i < ret.Length; i++)
                {
                    // Each element is unwrapped through GetWinValue, which converts it only when
                    // it holds the WPF flavour.
                    ret[i] = drawEngineType[i];
                }
            }

            return ret;
        }
        public static Agilent.SA.Graph.DrawEngine.Wpf.LineType[] ConvertToLineTypeWpfArray(LineType[] drawEngineType)
        {
            Agilent.SA.Graph.DrawEngine.Wpf.LineType[] ret = (drawEngineType != null) ? new Agilent.SA.Graph.DrawEngine.Wpf.LineType[drawEngineType.Length] : null;
            if (null != ret)
            {
                for (int i = 0; i < ret.Length; i++)
                {
                    // Each element is unwrapped through GetWpfValue, which converts it only when
                    // it holds the WinForms flavour.
                    ret[i] = drawEngineType[i];
                }
            }

            return ret;
        }
    }
}
