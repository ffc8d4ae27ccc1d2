namespace Xsa.Presentation.DrawEngineBase
{
    using System;

    /// <summary>
    /// This class allows for using canonical drawing engine enums in common programming code.
    /// A new DrawEngine enum has been created or a new WPF type has been created that are identical but separate.
    /// 共通プログラミング コードではキャノニカル描画エンジン 列挙型を使用することができます。
    /// 新しい DrawEngine 列挙型が作成されたか、または一致する別のものの WPF 型が作成されました。
    /// </summary>
    public class PointDrawType
    {
        /// <summary>
        /// The m_drawEngineType
        /// </summary>
        protected object m_drawEngineType;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="drawEngineType">The draw engine type.</param>
        public PointDrawType(object drawEngineType)
        {
            // Dynamic dispatch selects the Winform or WPF SetValue from the runtime type of the
            // argument. Any other type, including null, throws at binding, so the field only ever
            // holds one of the two point enums.
            SetValue((dynamic)drawEngineType);
        }

        /// <summary>
        /// Returns the stored value as the WPF type.
        /// </summary>
        /// <returns>ポイント描画</returns>
        public Agilent.SA.Graph.DrawEngine.Wpf.PointDrawType GetWpfValue()
        {
            // Converts only when the stored value is the Winform enum. A stored WPF value is
            // returned through the dynamic expression and unboxed to the return type at run time.
            return m_drawEngineType as Agilent.SA.Graph.DrawEngine.PointDrawType? != null ? ConvertToWpf((dynamic)m_drawEngineType) : m_drawEngineType;
        }

        /// <summary>
        /// Returns the stored value as the Winform type.
        /// </summary>
        /// <returns>ポイント描画</returns>
        public Agilent.SA.Graph.DrawEngine.PointDrawType GetWinValue()
        {
            // Converts only when the stored value is the WPF enum. A stored Winform value is
            // unboxed directly at run time.
            return m_drawEngineType as Agilent.SA.Graph.DrawEngine.Wpf.PointDrawType? != null ? ConvertToWinform((dynamic)m_drawEngineType) : m_drawEngineType;
        }

        /// <summary>
        /// Stores the underlying type.
        /// Objects can be stored.
        /// 
        /// Sets the value.
        /// </summary>
        /// <param name="drawEngineType">The draw engine type.</param>
        public void SetValue(Agilent.SA.Graph.DrawEngine.PointDrawType drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        /// <summary>
        /// Stores the underlying type.
        /// Objects can be stored.
        /// 
        /// Sets the value.
        /// </summary>
        /// <param name="drawEngineType">The draw engine type.</param>
        public void SetValue(Agilent.SA.Graph.DrawEngine.Wpf.PointDrawType drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        /// <summary>
        /// Implicate conversion to API type.
        /// API タイプを暗黙指定する変換。
        /// </summary>
        /// <param name="drawEngineType">Type of the draw engine.API のタイプ。</param>
        public static implicit operator Agilent.SA.Graph.DrawEngine.Wpf.PointDrawType(PointDrawType drawEngineType)
        {
            // Calling this on a null wrapper throws, because GetWpfValue is invoked without a null
            // check.
            return drawEngineType.GetWpfValue();
        }

        /// <summary>
        /// Implicate conversion to API type.
        /// API タイプを暗黙指定する変換。
        /// </summary>
        /// <param name="drawEngineType">Type of the draw engine.API のタイプ。</param>
        public static implicit operator Agilent.SA.Graph.DrawEngine.PointDrawType(PointDrawType drawEngineType)
        {
            return drawEngineType.GetWinValue();
        }

        /// <summary>
        /// Implicate conversion from dependency to object.
        /// 依存から暗黙的なオブジェクトへの変換。
        /// </summary>
        /// <param name="drawEngineType">符号描画エンジン型</param>
        public static implicit operator PointDrawType(Agilent.SA.Graph.DrawEngine.PointDrawType drawEngineType)
        {
            // This always allocates a new wrapper around the given Winform value.
            return new PointDrawType(drawEngineType);
        }

        /// <summary>
        /// Implicate conversion from dependency to object.
        /// 依存から暗黙的なオブジェクトへの変換。
        /// </summary>
        /// <param name="drawEngineType">符号描画エンジン型</param>
        public static implicit operator PointDrawType(Agilent.SA.Graph.DrawEngine.Wpf.PointDrawType drawEngineType)
        {
            return new PointDrawType(drawEngineType);
        }

        /// <summary>
        /// Converting from WPF type to WINFORM type.
        /// WPFのタイプから、WINFORMタイプに変換します。
        /// </summary>
        /// <param name="drawEngineTypeWpf">WPF drawing engine type.WPF描画エンジン・タイプ。</param>
        public static Agilent.SA.Graph.DrawEngine.PointDrawType ConvertToWinform(
            Agilent.SA.Graph.DrawEngine.Wpf.PointDrawType drawEngineTypeWpf)
        {
            // The conversion is by underlying number: the WPF member with value 3 maps to the
            // Winform member with value 3. The two enums must stay numerically aligned for names
            // to match.
            return (Agilent.SA.Graph.DrawEngine.PointDrawType)drawEngineTypeWpf;
        }

        /// <summary>
        /// Converting from Winform enum to Wpf enum.
        /// WinformのenumからWpfのenumへの変換。
        /// </summary>
        /// <param name="drawEngineTypeWf">Winform enum.Winformのenum。</param>
        public static Agilent.SA.Graph.DrawEngine.Wpf.PointDrawType ConvertToWpf(
            Agilent.SA.Graph.DrawEngine.PointDrawType drawEngineTypeWf)
        {
            // This is a numeric cast, so an undefined number passes through unchanged rather than
            // failing.
            return (Agilent.SA.Graph.DrawEngine.Wpf.PointDrawType)drawEngineTypeWf;
        }
    }
}
