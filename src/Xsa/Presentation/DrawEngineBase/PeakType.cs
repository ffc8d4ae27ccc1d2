using Agilent.SA.Graph.DrawEngine;
using PeakTypeWpf = Agilent.SA.Graph.DrawEngine.Wpf.PeakType;
using PeakTypeWinform = Agilent.SA.Graph.DrawEngine.PeakType;

namespace Xsa.Presentation.DrawEngineBase
{
	/// <summary>
	/// DrawEngineBase base class.
	/// </summary>
	public class PeakType
	{
		///<summary>Draw Engine Type </summary>
		///<remarks>Generic type allows to hold both, WPF and WinForm, types</remarks>
		protected object m_drawEngineType;

		/// <summary>
		/// This is the constructor
		/// </summary>
		/// <param name="drawEngineType">Draw Engine Type used to initialize the Draw type</param>
		public PeakType(dynamic drawEngineType)
		{
			// Binding happens at run time, so only a PeakType of either form is accepted. Any
			// other argument, or null, throws when the call is bound.
			SetValue(drawEngineType);
		}


		/// <summary>
		/// Gets the value as the WPF type.
		/// </summary>
		public PeakTypeWpf GetWpfValue()
		{
			// If the stored value is WinForms, it is converted by number. Otherwise it is already
			// the WPF type, and the dynamic result is cast back to it.
			return m_drawEngineType is PeakTypeWinform ? ConvertToWpf((dynamic)m_drawEngineType) : (dynamic)m_drawEngineType;
		}


		/// <summary>
		/// Gets the value as the Winform type.
		/// </summary>
		public PeakTypeWinform GetWinValue()
		{
			// A WPF value is converted by number, and a WinForms value is returned unchanged.
			return m_drawEngineType is PeakTypeWpf ? ConvertToWinform((dynamic)m_drawEngineType) : (dynamic)m_drawEngineType;
		}


		/// <summary>Set the DrawEngine value. 
		/// </summary>
		/// <param name="drawEngineType">The draw engine type. </param>
		public void SetValue(PeakTypeWinform drawEngineType)
		{
			// The same field holds either form. The getters test its runtime type to decide
			// whether to convert.
			m_drawEngineType = drawEngineType;
		}

		/// <summary>
		/// Set the DrawEngine value.
		/// </summary>
		/// <param name="drawEngineType">The draw engine type. </param>
		public void SetValue(PeakTypeWpf drawEngineType)
		{
			m_drawEngineType = drawEngineType;
		}

		/// <summary>
		/// This function implicitly sets the value. It also allows "=" operation between 'WPF Host: DrawEngineTypeBase' and 'PeakTypeWpf'.
		/// </summary>
		/// <param name="drawEngineType">Draw engine object associated with the Host type. </param>
		public static implicit operator PeakTypeWpf(PeakType drawEngineType)
		{
			// Converting a null wrapper throws NullReferenceException because the getter is called
			// without a check.
			return drawEngineType.GetWpfValue();
		}

		/// <summary>
		/// This function implicitly sets the value. It also allows "=" operation between 'Winform Host: DrawEngineTypeBase' and 'PeakTypeBase'.
		/// </summary>
		/// <param name="drawEngineType">Draw engine object associated with the Host type. </param>
		public static implicit operator PeakTypeWinform(PeakType drawEngineType)
		{
			return drawEngineType.GetWinValue();
		}

		/// <summary>
		/// This function implicitly sets the value. It also allows "=" operation between ' DrawEngineTypeBase' and 'PeakTypeBase'.
		/// </summary>
		/// <param name="drawEngineType">Draw engine object associated with the Host type. </param>
		public static implicit operator PeakType(PeakTypeWinform drawEngineType)
		{
			// A new wrapper is made for every implicit conversion from an enum value.
			return new PeakType(drawEngineType);
		}

		/// <summary>
		/// This function implicitly sets the value. It also allows "=" operation between ' DrawEngineTypeBase' and 'PeakTypeBase'.
		/// </summary>
		/// <param name="drawEngineType">Draw engine object associated with the Host type. </param>
		public static implicit operator PeakType(PeakTypeWpf drawEngineType)
		{
			return new PeakType(drawEngineType);
		}

		/// <summary>
		/// Convert the var to Winform version
		/// </summary>
		/// <returns>Winform value with the same number.</returns>
		public static PeakTypeWinform ConvertToWinform(PeakTypeWpf drawEngineTypeWpf)
		{
			// The mapping goes through int, so WPF value 1 becomes WinForms value 1 regardless of
			// member names. An undefined number is kept as it is.
			return (PeakTypeWinform)(int)drawEngineTypeWpf;
		}


		/// <summary>
		/// Convert the var to WPF version
		/// </summary>
		/// <returns>WPF value with the same number.</returns>
		public static PeakTypeWpf ConvertToWpf(PeakTypeWinform drawEngineTypeWf)
		{
			// This is the reverse mapping by number. If either enum is renumbered, values silently
			// change meaning across the two forms.
			return (PeakTypeWpf)(int)drawEngineTypeWf;
		}


	}// Class PeakType
}// Namespace
