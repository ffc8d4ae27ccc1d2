/*
 * Wraps a value of either the WinForms or the WPF variant of the draw engine's StateType,
 * SymbolDrawType and GridDrawType, so that callers can pass one object to code written for either
 * variant. Each wrapper stores whichever variant it was given, unconverted, in one object field.
 * It converts to the other variant only when a getter or implicit conversion asks for it, and the
 * static ConvertToWinform and ConvertToWpf methods do that by casting. The implicit operators run
 * in both directions, so a variant value can be assigned to a wrapper and a wrapper to either
 * variant without a visible call. SymbolDrawType adds helpers that apply these conversions element
 * by element to arrays.
 */
using System;


namespace Xsa.Presentation.DrawEngineBase
{
    /// <summary>
    /// Class for managing DrawEngine state type both in Winform and WPF implmentation.
    /// </summary>
    public class StateType
    {
        /// <summary>
        /// Holds exactly what the last SetValue received, boxed, with no conversion, so the getters
        /// below can tell which variant it is by a type test. The SetValue overloads are its only
        /// writers, so it holds one of the two StateType variants.
        /// </summary>
        protected Object m_drawEngineType;   
        
        public StateType(Object drawEngineType)
        {
            // The dynamic cast makes the SetValue overload be chosen at run time from the
            // argument's actual type. An argument that is neither variant finds no matching
            // overload, and the runtime binder throws instead of storing it.
            SetValue((dynamic)drawEngineType);
        }

        public Agilent.SA.Graph.DrawEngine.Wpf.StateType GetWpfValue()
        {
            dynamic drawEngineType = m_drawEngineType;
            // A stored WinForms value is converted here; any other stored value is taken to be the
            // WPF variant already, and the cast on the return line applies to it directly.
            if(m_drawEngineType is Agilent.SA.Graph.DrawEngine.StateType)
                drawEngineType = ConvertToWpf((dynamic)m_drawEngineType);

            // If the stored object is of some other type, this cast fails at run time rather than
            // returning a default.
            return (Agilent.SA.Graph.DrawEngine.Wpf.StateType)drawEngineType;
        }

        /// <summary>
        /// Mirrors GetWpfValue: converts only when the stored value is the WPF variant, otherwise
        /// casts the stored value as it is.
        /// </summary>
        public Agilent.SA.Graph.DrawEngine.StateType GetWinValue()
        {
            dynamic drawEngineType = m_drawEngineType;
            if(m_drawEngineType is Agilent.SA.Graph.DrawEngine.Wpf.StateType)
                drawEngineType = ConvertToWinform((dynamic)m_drawEngineType);

            return (Agilent.SA.Graph.DrawEngine.StateType)drawEngineType;
        }

        /// <summary>
        /// Replaces the stored value without keeping the earlier variant, so the next getter sees
        /// only this one.
        /// </summary>
        public void SetValue(Agilent.SA.Graph.DrawEngine.StateType drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        public void SetValue(Agilent.SA.Graph.DrawEngine.Wpf.StateType drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        /// <summary>
        /// Lets a wrapper be passed wherever a WPF StateType is expected; a null wrapper throws
        /// NullReferenceException because GetWpfValue is called on it.
        /// </summary>
        public static implicit operator Agilent.SA.Graph.DrawEngine.Wpf.StateType(StateType drawEngineType)
        {
            return drawEngineType.GetWpfValue();
        }

        public static implicit operator Agilent.SA.Graph.DrawEngine.StateType(StateType drawEngineType)
        {
            return drawEngineType.GetWinValue();
        }

        /// <summary>
        /// Each implicit conversion from a variant builds a new wrapper, so two wrappers made from
        /// the same value are separate objects.
        /// </summary>
        public static implicit operator StateType(Agilent.SA.Graph.DrawEngine.StateType drawEngineType)
        {
            return new StateType(drawEngineType);
        }

        public static implicit operator StateType(Agilent.SA.Graph.DrawEngine.Wpf.StateType drawEngineType)
        {
            return new StateType(drawEngineType);
        }

        /// <summary>
        /// The whole conversion is this cast between the two types; nothing here checks that the
        /// value has a matching member in the target type.
        /// </summary>
        public static Agilent.SA.Graph.DrawEngine.StateType ConvertToWinform(Agilent.SA.Graph.DrawEngine.Wpf.StateType drawEngineTypeWpf)
        {
            return (Agilent.SA.Graph.DrawEngine.StateType)drawEngineTypeWpf;
        }

        public static Agilent.SA.Graph.DrawEngine.Wpf.StateType ConvertToWpf(Agilent.SA.Graph.DrawEngine.StateType drawEngineTypeWf)
        {
            return (Agilent.SA.Graph.DrawEngine.Wpf.StateType)drawEngineTypeWf;
        }
    }//End of class StateType


    /// <summary>
    /// Class for managing DrawEngine symbol draw type both in Winform and WPF implmentation.
    /// </summary>
    public class SymbolDrawType
    {
        /// <summary>
        /// Same storage rule as in StateType: the value passed to the last SetValue, kept as its
        /// own variant.
        /// </summary>
        protected Object m_drawEngineType;   
        
        public SymbolDrawType(Object drawEngineType)
        {
            // Picks the SetValue overload from the runtime type, so only the two SymbolDrawType
            // variants are accepted.
            SetValue((dynamic)drawEngineType);
        }

        public Agilent.SA.Graph.DrawEngine.Wpf.SymbolDrawType GetWpfValue()
        {
            dynamic drawEngineType = m_drawEngineType;
            // Only the WinForms variant is converted; anything else goes straight to the cast
            // below.
            if(m_drawEngineType is Agilent.SA.Graph.DrawEngine.SymbolDrawType)
                drawEngineType = ConvertToWpf((dynamic)m_drawEngineType);
            return (Agilent.SA.Graph.DrawEngine.Wpf.SymbolDrawType)drawEngineType;
        }

        public Agilent.SA.Graph.DrawEngine.SymbolDrawType GetWinValue()
        {
            dynamic drawEngineType = m_drawEngineType;
            // Only a stored WPF value is converted; a stored WinForms value is returned through
            // the cast unchanged.
            if (m_drawEngineType is Agilent.SA.Graph.DrawEngine.Wpf.SymbolDrawType)
                drawEngineType = ConvertToWinform((dynamic)m_drawEngineType);
            return (Agilent.SA.Graph.DrawEngine.SymbolDrawType)drawEngineType;
        }

        public void SetValue(Agilent.SA.Graph.DrawEngine.SymbolDrawType drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        public void SetValue(Agilent.SA.Graph.DrawEngine.Wpf.SymbolDrawType drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        /// <summary>
        /// These two operators let one wrapper be passed to WinForms and WPF signatures in turn,
        /// and each use converts again from the stored variant.
        /// </summary>
        public static implicit operator Agilent.SA.Graph.DrawEngine.Wpf.SymbolDrawType(SymbolDrawType drawEngineType)
        {
            return drawEngineType.GetWpfValue();
        }

        public static implicit operator Agilent.SA.Graph.DrawEngine.SymbolDrawType(SymbolDrawType drawEngineType)
        {
            return drawEngineType.GetWinValue();
        }

        /// <summary>
        /// Used by the array helpers below when they cast each element to the wrapper type.
        /// </summary>
        public static implicit operator SymbolDrawType(Agilent.SA.Graph.DrawEngine.SymbolDrawType drawEngineType)
        {
            return new SymbolDrawType(drawEngineType);
        }

        public static implicit operator SymbolDrawType(Agilent.SA.Graph.DrawEngine.Wpf.SymbolDrawType drawEngineType)
        {
            return new SymbolDrawType(drawEngineType);
        }

        public static Agilent.SA.Graph.DrawEngine.SymbolDrawType ConvertToWinform(Agilent.SA.Graph.DrawEngine.Wpf.SymbolDrawType drawEngineTypeWpf)
        {
            return (Agilent.SA.Graph.DrawEngine.SymbolDrawType)drawEngineTypeWpf;
        }

        public static Agilent.SA.Graph.DrawEngine.Wpf.SymbolDrawType ConvertToWpf(Agilent.SA.Graph.DrawEngine.SymbolDrawType drawEngineTypeWf)
        {
            return (Agilent.SA.Graph.DrawEngine.Wpf.SymbolDrawType)drawEngineTypeWf;
        }

        /// <summary>
        /// Convert DrawEngine.SymbolType array to SymbolDrawType array.
        /// </summary>
        /// <param name="drawEngineType">DrawEngine.SymbolType array</param>
        /// <returns>SymbolDrawType array</returns>
        public static SymbolDrawType[] ConvertToSymbolDrawTypeArray(Agilent.SA.Graph.DrawEngine.SymbolDrawType[] drawEngineType)
        {
            // A null input array gives a null result rather than an empty array, and an empty
            // input gives an empty array of length zero.
            SymbolDrawType[] drawEngine = (drawEngineType != null) ? new SymbolDrawType[drawEngineType.Length] : null;
            if(drawEngine != null)
            {
                // Each element becomes its own new wrapper through the implicit operator, in the
                // same order as the input.
                for(int i=0; i<drawEngineType.Length; i++)
                    drawEngine[i] = (SymbolDrawType)drawEngineType[i];
            }
            return drawEngine;
        }

        /// <summary>
        /// Convert DrawEngine.Wpf.SymbolType array to SymbolDrawType array.
        /// </summary>
        /// <param name="drawEngineType">DrawEngine.Wpf.SymbolType array</param>
        /// <returns>SymbolDrawType array</returns>
        public static SymbolDrawType[] ConvertToSymbolDrawTypeArray(Agilent.SA.Graph.DrawEngine.Wpf.SymbolDrawType[] drawEngineType)
        {
            // Same null and length rules as the WinForms overload; only the element type differs.
            SymbolDrawType[] drawEngine = (drawEngineType != null) ? new SymbolDrawType[drawEngineType.Length] : null;
            if(drawEngine != null)
            {
                for(int i=0; i<drawEngineType.Length; i++)
                    drawEngine[i] = (SymbolDrawType)drawEngineType[i];
            }
            return drawEngine;
        }

        /// <summary>
        /// Convert SymbolDrawType array to DrawEngine.SymbolType array.
        /// </summary>
        /// <param name="drawEngineType">SymbolDrawType array</param>
        /// <returns>DrawEngine.SymbolType array</returns>
        public static Agilent.SA.Graph.DrawEngine.SymbolDrawType[] ConvertToSymbolDrawTypeWinformArray(SymbolDrawType[] drawEngineType)
        {
            // The output keeps the input's length and gives null for a null input.
            Agilent.SA.Graph.DrawEngine.SymbolDrawType[] drawEngine = (drawEngineType != null) ? new Agilent.SA.Graph.DrawEngine.SymbolDrawType[drawEngineType.Length] : null;
            if(drawEngine != null)
            {
                // Each assignment runs the implicit conversion to the WinForms type, which calls
                // GetWinValue, so a null element throws NullReferenceException.
                for(int i=0; i<drawEngineType.Length; i++)
                    drawEngine[i] = drawEngineType[i];
            }
            return drawEngine;
        }

        /// <summary>
        /// Convert SymbolDrawType array to DrawEngine.Wpf.SymbolType array.
        /// </summary>
        /// <param name="drawEngineType">SymbolDrawType array</param>
        /// <returns>DrawEngine.Wpf.SymbolType array</returns>
        public static Agilent.SA.Graph.DrawEngine.Wpf.SymbolDrawType[] ConvertToSymbolDrawTypeWpfArray(SymbolDrawType[] drawEngineType)
        {
            // Same length and null rules as the WinForms version, producing WPF values.
            Agilent.SA.Graph.DrawEngine.Wpf.SymbolDrawType[] drawEngine = (drawEngineType != null) ? new Agilent.SA.Graph.DrawEngine.Wpf.SymbolDrawType[drawEngineType.Length] : null;
            if(drawEngine != null)
            {
                // The implicit conversion to the WPF type calls GetWpfValue on each wrapper,
                // converting elements that were stored as the WinForms variant.
                for(int i=0; i<drawEngineType.Length; i++)
                    drawEngine[i] = drawEngineType[i];
            }
            return drawEngine;
        }
    }//End of class SymbolDrawType


    /// <summary>
    /// Class for managing DrawEngine grid draw type both in Winform and WPF implmentation.
    /// </summary>
    public class GridDrawType
    {
        /// <summary>
        /// Holds the GridDrawType variant given last, in the same way as the other wrappers.
        /// </summary>
        protected Object m_drawEngineType;   
        
        public GridDrawType(Object drawEngineType)
        {
            // The runtime overload choice limits accepted values to the two GridDrawType variants.
            SetValue((dynamic)drawEngineType);
        }

        public Agilent.SA.Graph.DrawEngine.Wpf.GridDrawType GetWpfValue()
        {
            dynamic drawEngineType = m_drawEngineType;
            // Converts a stored WinForms value; a stored WPF value passes straight to the cast.
            if (m_drawEngineType is Agilent.SA.Graph.DrawEngine.GridDrawType)
                drawEngineType = ConvertToWpf((dynamic)m_drawEngineType);

            return (Agilent.SA.Graph.DrawEngine.Wpf.GridDrawType)drawEngineType;
        }

        public Agilent.SA.Graph.DrawEngine.GridDrawType GetWinValue()
        {
            dynamic drawEngineType = m_drawEngineType;
            // Converts only a stored WPF value before casting to the WinForms type.
            if (m_drawEngineType is Agilent.SA.Graph.DrawEngine.Wpf.GridDrawType)
                drawEngineType = ConvertToWinform((dynamic)m_drawEngineType);
            return (Agilent.SA.Graph.DrawEngine.GridDrawType)drawEngineType;
        }

        public void SetValue(Agilent.SA.Graph.DrawEngine.GridDrawType drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        public void SetValue(Agilent.SA.Graph.DrawEngine.Wpf.GridDrawType drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        /// <summary>
        /// A null wrapper here throws NullReferenceException, as with the other wrapper
        /// conversions.
        /// </summary>
        public static implicit operator Agilent.SA.Graph.DrawEngine.Wpf.GridDrawType(GridDrawType drawEngineType)
        {
            return drawEngineType.GetWpfValue();
        }

        public static implicit operator Agilent.SA.Graph.DrawEngine.GridDrawType(GridDrawType drawEngineType)
        {
            return drawEngineType.GetWinValue();
        }

        /// <summary>
        /// Assigning either GridDrawType variant to a wrapper variable creates a new wrapper
        /// through these operators.
        /// </summary>
        public static implicit operator GridDrawType(Agilent.SA.Graph.DrawEngine.GridDrawType drawEngineType)
        {
            return new GridDrawType(drawEngineType);
        }

        public static implicit operator GridDrawType(Agilent.SA.Graph.DrawEngine.Wpf.GridDrawType drawEngineType)
        {
            return new GridDrawType(drawEngineType);
        }

        /// <summary>
        /// Conversion in both directions is a plain cast, with no lookup table or range check.
        /// </summary>
        public static Agilent.SA.Graph.DrawEngine.GridDrawType ConvertToWinform(Agilent.SA.Graph.DrawEngine.Wpf.GridDrawType drawEngineTypeWpf)
        {
            return (Agilent.SA.Graph.DrawEngine.GridDrawType)drawEngineTypeWpf;
        }

        public static Agilent.SA.Graph.DrawEngine.Wpf.GridDrawType ConvertToWpf(Agilent.SA.Graph.DrawEngine.GridDrawType drawEngineTypeWf)
        {
            return (Agilent.SA.Graph.DrawEngine.Wpf.GridDrawType)drawEngineTypeWf;
        }
    }//End of class GridDrawType   
}//End of namespace
