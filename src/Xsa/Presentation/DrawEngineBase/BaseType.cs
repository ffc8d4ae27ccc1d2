using Agilent.SA.Graph.DrawEngine;
using BaseTypeWpf = Agilent.SA.Graph.DrawEngine.Wpf.BaseType;
using BaseTypeWinform = Agilent.SA.Graph.DrawEngine.BaseType;

namespace Xsa.Presentation.DrawEngineBase
{
	/// <summary>
	/// DrawEngineBase base class.
	/// </summary>
	/// <remarks>Generic type allows to hold both, WPF and WinForm, types</remarks>
	public class BaseType
	{
		///<summary>Draw Engine Type </summary>
		protected object m_drawEngineType;

		/// <summary>
		/// This is the constructor
		/// </summary>
		/// <param name="drawEngineType">Draw Engine Type used to initialize the Draw type</param>
		public BaseType(dynamic drawEngineType)
		{
			// The SetValue overload is resolved at run time. Only a BaseType of either form binds,
			// and anything else, including null, throws at run time.
			SetValue(drawEngineType);
		}


		/// <summary>
		/// Gets the value as the WPF type.
		/// </summary>
		public BaseTypeWpf GetWpfValue()
		{
			// A stored WinForms value is converted by number. A WPF value is returned through the
			// dynamic cast unchanged.
			return m_drawEngineType is BaseTypeWinform ? ConvertToWpf((dynamic)m_drawEngineType) : (dynamic)m_drawEngineType;
		}


		/// <summary>
		/// Gets the value as the Winform type.
		/// </summary>
		public BaseTypeWinform GetWinValue()
		{
			// A stored WPF value is converted by number. A WinForms value is returned as is.
			return m_drawEngineType is BaseTypeWpf ? ConvertToWinform((dynamic)m_drawEngineType) : (dynamic)m_drawEngineType;
		}


		/// <summary>
		/// Set the DrawEngine value
		/// </summary>
		/// <param name="drawEngineType">The draw engine type. </param>
		public void SetValue(BaseTypeWinform drawEngineType)
		{
			// Setting a value replaces the stored form. The getters convert on every read instead
			// of caching the other form.
			m_drawEngineType = drawEngineType;
		}

		/// <summary>
		/// Set the DrawEngine value.
		/// </summary>
		/// <param name="drawEngineType">The draw engine type. </param>
		public void SetValue(BaseTypeWpf drawEngineType)
		{
			m_drawEngineType = drawEngineType;
		}

		/// <summary>
		/// This function implicitly sets the value. It also allows "=" operation between 'WPF Host: DrawEngineTypeBase' and 'BaseTypeWpf'.
		/// </summary>
		/// <param name="drawEngineType">Draw engine object associated with the Host type. </param>
		public static implicit operator BaseTypeWpf(BaseType drawEngineType)
		{
			// A null wrapper throws NullReferenceException on conversion.
			return drawEngineType.GetWpfValue();
		}

		/// <summary>
		/// This function implicitly sets the value. It also allows "=" operation between 'Winform Host: DrawEngineTypeBase' and 'BaseTypeBase'.
		/// </summary>
		/// <param name="drawEngineType">Draw engine object associated with the Host type. </param>
		public static implicit operator BaseTypeWinform(BaseType drawEngineType)
		{
			return drawEngineType.GetWinValue();
		}

		/// <summary>
		/// This function implicitly sets the value. It also allows "=" operation between ' DrawEngineTypeBase' and 'BaseTypeBase'.
		/// </summary>
		/// <param name="drawEngineType">Draw engine object associated with the Host type. </param>
		public static implicit operator BaseType(BaseTypeWinform drawEngineType)
		{
			// Every conversion from an enum allocates a fresh wrapper holding that form.
			return new BaseType(drawEngineType);
		}

		/// <summary>
		/// This function implicitly sets the value. It also allows "=" operation between ' DrawEngineTypeBase' and 'BaseTypeBase'.
		/// </summary>
		/// <param name="drawEngineType">Draw engine object associated with the Host type. </param>
		public static implicit operator BaseType(BaseTypeWpf drawEngineType)
		{
			return new BaseType(drawEngineType);
		}

		/// <summary>
		/// Convert the var to Winform version
		/// </summary>
		/// <returns>Winform value with the same number.</returns>
		public static BaseTypeWinform ConvertToWinform(BaseTypeWpf drawEngineTypeWpf)
		{
			// The value is mapped by its number through int. For example, WPF value 0 becomes
			// WinForms value 0, and a number outside the defined members is not rejected.
			return (BaseTypeWinform)(int)drawEngineTypeWpf;
		}


		/// <summary>
		/// Convert the var to WPF version
		/// </summary>
		/// <returns>WPF value with the same number.</returns>
		public static BaseTypeWpf ConvertToWpf(BaseTypeWinform drawEngineTypeWf)
		{
			// This is the reverse mapping by number, so both enums must share numbering for names
			// to line up.
			return (BaseTypeWpf)(int)drawEngineTypeWf;
		}

	}// Class BaseType
}// Namespace
