using Agilent.SA.Graph.DrawEngine;
using ScaleLimitTypeWpf = Agilent.SA.Graph.DrawEngine.Wpf.ScaleLimitType;
using ScaleLimitTypeWinform = Agilent.SA.Graph.DrawEngine.ScaleLimitType;

namespace Xsa.Presentation.DrawEngineBase
{
	/// <summary>
	/// DrawEngineBase base class.
	/// </summary>
	public class ScaleLimitType
	{
		///<summary>Draw Engine Type </summary>
		///<remarks>Generic type allows to hold both, WPF and WinForm, types</remarks>
		protected object m_drawEngineType;

		/// <summary>
		/// This is the constructor
		/// </summary>
		/// <param name="drawEngineType">Draw Engine Type used to initialize the Draw type</param>
		public ScaleLimitType(dynamic drawEngineType)
		{
			// The argument is dynamic, so the matching SetValue overload is picked at run time
			// from the actual enum type. An argument of neither enum type, including null, fails
			// at run time rather than at compile time.
			SetValue(drawEngineType);
		}


		/// <summary>
		/// Gets the value as the WPF type.
		/// </summary>
		public ScaleLimitTypeWpf GetWpfValue()
		{
			// The stored value is only ever one of the two enum types, so anything that is not
			// WinForms is already WPF and is returned as is. A WinForms value is first converted
			// by number.
			return m_drawEngineType is ScaleLimitTypeWinform ? ConvertToWpf((dynamic)m_drawEngineType) : (dynamic)m_drawEngineType;
		}


		/// <summary>
		/// Gets the value as the Winform type.
		/// </summary>
		public ScaleLimitTypeWinform GetWinValue()
		{
			// This mirrors GetWpfValue. A WPF value is converted by number, and a WinForms value
			// is returned unchanged.
			return m_drawEngineType is ScaleLimitTypeWpf ? ConvertToWinform((dynamic)m_drawEngineType) : (dynamic)m_drawEngineType;
		}


		/// <summary>
		/// Set the DrawEngine value
		/// </summary>
		/// <param name="drawEngineType">The draw engine type. </param>
		public void SetValue(ScaleLimitTypeWinform drawEngineType)
		{
			// The enum is boxed into the shared field. Whichever form was set last decides which
			// getter has to convert.
			m_drawEngineType = drawEngineType;
		}

		/// <summary>Set the DrawEngine value.
		/// </summary>
		/// <param name="drawEngineType">The draw engine type. </param>
		public void SetValue(ScaleLimitTypeWpf drawEngineType)
		{
			m_drawEngineType = drawEngineType;
		}

		/// <summary>
		/// This function implicitly sets the value. It also allows "=" operation between 'WPF Host: DrawEngineTypeBase' and 'ScaleLimitTypeWpf'.
		/// </summary>
		/// <param name="drawEngineType">Draw engine object associated with the Host type. </param>
		public static implicit operator ScaleLimitTypeWpf(ScaleLimitType drawEngineType)
		{
			// A null wrapper throws NullReferenceException here because no null check is made.
			return drawEngineType.GetWpfValue();
		}

		/// <summary>
		/// This function implicitly sets the value. It also allows "=" operation between 'Winform Host: DrawEngineTypeBase' and 'ScaleLimitTypeBase'.
		/// </summary>
		/// <param name="drawEngineType">Draw engine object associated with the Host type. </param>
		public static implicit operator ScaleLimitTypeWinform(ScaleLimitType drawEngineType)
		{
			return drawEngineType.GetWinValue();
		}

		/// <summary>
		/// This function implicitly sets the value. It also allows "=" operation between ' DrawEngineTypeBase' and 'ScaleLimitTypeBase'.
		/// </summary>
		/// <param name="drawEngineType">Draw engine object associated with the Host type. </param>
		public static implicit operator ScaleLimitType(ScaleLimitTypeWinform drawEngineType)
		{
			// Each conversion creates a new wrapper, so changing the result never affects the
			// wrapper the value came from.
			return new ScaleLimitType(drawEngineType);
		}

		/// <summary>
		/// This function implicitly sets the value. It also allows "=" operation between ' DrawEngineTypeBase' and 'ScaleLimitTypeBase'.
		/// </summary>
		/// <param name="drawEngineType">Draw engine object associated with the Host type. </param>
		public static implicit operator ScaleLimitType(ScaleLimitTypeWpf drawEngineType)
		{
			return new ScaleLimitType(drawEngineType);
		}

		/// <summary>
		/// Convert the var to Winform version
		/// </summary>
		/// <returns>Winform value with the same number.</returns>
		public static ScaleLimitTypeWinform ConvertToWinform(ScaleLimitTypeWpf drawEngineTypeWpf)
		{
			// The cast goes through int, so the mapping is by number, not by name. For example,
			// WPF value 2 becomes WinForms value 2 even if the names differ. A number with no
			// matching member passes through without any check.
			return (ScaleLimitTypeWinform)(int)drawEngineTypeWpf;
		}


		/// <summary>
		/// Convert the var to WPF version
		/// </summary>
		/// <returns>WPF value with the same number.</returns>
		public static ScaleLimitTypeWpf ConvertToWpf(ScaleLimitTypeWinform drawEngineTypeWf)
		{
			// This is the reverse of ConvertToWinform. For example, WinForms value 3 becomes WPF
			// value 3, so both enums must keep the same numbering for the meaning to survive.
			return (ScaleLimitTypeWpf)(int)drawEngineTypeWf;
		}


	}// Class ScaleLimitType
}// Namespace
