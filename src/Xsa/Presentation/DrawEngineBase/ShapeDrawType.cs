namespace Xsa.Presentation.DrawEngineBase
{
    using System;

    /// <summary>
    /// This class allows for using canonical drawing engine enums in common programming code.
    /// A new DrawEngine enum has been created or a new WPF type has been created that are identical but separate.
    /// 共通プログラミング コードではキャノニカル描画エンジン 列挙型を使用することができます。
    /// 新しい DrawEngine 列挙型が作成されたか、または一致する別のものの WPF 型が作成されました。
    /// </summary>
    public class ShapeDrawType
    {
        /// <summary>
        /// The m_drawEngineType
        /// </summary>
        protected object m_drawEngineType;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="drawEngineType">The draw engine type.</param>
        public ShapeDrawType(object drawEngineType)
        {
            // The dynamic cast makes the runtime type of the argument choose the SetValue
            // overload. Only the Winform or WPF shape enum binds, and anything else, null
            // included, throws at run time.
            SetValue((dynamic)drawEngineType);
        }

        /// <summary>
        /// Returns the stored value as the WPF type.
        /// </summary>
        /// <returns>シェイプ描画</returns>
        public Agilent.SA.Graph.DrawEngine.Wpf.ShapeDrawType GetWpfValue()
        {
            // The test succeeds only for a stored Winform value, which is then converted. A stored
            // WPF value is unboxed to the return type at run time through the dynamic expression.
            return m_drawEngineType as Agilent.SA.Graph.DrawEngine.ShapeDrawType? != null ? ConvertToWpf((dynamic)m_drawEngineType) : m_drawEngineType;
        }

        /// <summary>
        /// Returns the stored value as the Winform type.
        /// </summary>
        /// <returns>シェイプ描画</returns>
        public Agilent.SA.Graph.DrawEngine.ShapeDrawType GetWinValue()
        {
            // This is the reverse of GetWpfValue. Only a stored WPF value is converted, and a
            // Winform value is unboxed unchanged.
            return m_drawEngineType as Agilent.SA.Graph.DrawEngine.Wpf.ShapeDrawType? != null ? ConvertToWinform((dynamic)m_drawEngineType) : m_drawEngineType;
        }

        /// <summary>
        /// Stores the underlying type.
        /// Objects can be stored.
        /// 
        /// 基本型を格納する。
        /// オブジェクトを格納することができる。
        /// </summary>
        /// <param name="drawEngineType">The draw engine type.</param>
        public void SetValue(Agilent.SA.Graph.DrawEngine.ShapeDrawType drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        /// <summary>
        /// Stores the underlying type.
        /// Objects can be stored.
        /// 
        /// 基本型を格納する。
        /// オブジェクトを格納することができる。
        /// </summary>
        /// <param name="drawEngineType">The draw engine type.</param>
        public void SetValue(Agilent.SA.Graph.DrawEngine.Wpf.ShapeDrawType drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        /// <summary>
        /// Implicate conversion to API type.
        /// API タイプへの暗黙的な変換。
        /// </summary>
        /// <param name="drawEngineType">Type of the draw engine.API のタイプ。</param>
        public static implicit operator Agilent.SA.Graph.DrawEngine.Wpf.ShapeDrawType(ShapeDrawType drawEngineType)
        {
            // A null wrapper throws, because the member call has no null guard.
            return drawEngineType.GetWpfValue();
        }

        /// <summary>
        /// Implicate conversion to API type.
        /// API タイプへの暗黙的な変換。
        /// </summary>
        /// <param name="drawEngineType">Type of the draw engine.API のタイプ。</param>
        public static implicit operator Agilent.SA.Graph.DrawEngine.ShapeDrawType(ShapeDrawType drawEngineType)
        {
            return drawEngineType.GetWinValue();
        }

        /// <summary>
        /// Implicate conversion from dependency to object.
        /// 依存から暗黙的なオブジェクトへの変換。
        /// </summary>
        /// <param name="drawEngineType">符号描画エンジン型</param>
        public static implicit operator ShapeDrawType(Agilent.SA.Graph.DrawEngine.ShapeDrawType drawEngineType)
        {
            // A new wrapper is created on every conversion, so wrappers are never shared between
            // callers by this operator.
            return new ShapeDrawType(drawEngineType);
        }

        /// <summary>
        /// Implicate conversion from dependency to object.
        /// 依存から暗黙的なオブジェクトへの変換。
        /// </summary>
        /// <param name="drawEngineType">符号描画エンジン型</param>
        public static implicit operator ShapeDrawType(Agilent.SA.Graph.DrawEngine.Wpf.ShapeDrawType drawEngineType)
        {
            return new ShapeDrawType(drawEngineType);
        }

        /// <summary>
        /// Converting from WPF type to WINFORM type.
        /// WPF TypeからWINFROM Typeへの変換
        /// </summary>
        /// <param name="drawEngineTypeWpf">WPF drawing engine type.WPF描画エンジン・タイプ。</param>
        public static Agilent.SA.Graph.DrawEngine.ShapeDrawType ConvertToWinform(
            Agilent.SA.Graph.DrawEngine.Wpf.ShapeDrawType drawEngineTypeWpf)
        {
            // The cast preserves the numeric value, not the name. The WPF member with value 1
            // becomes the Winform member with value 1, so both enums must keep identical
            // numbering.
            return (Agilent.SA.Graph.DrawEngine.ShapeDrawType)drawEngineTypeWpf;
        }

        /// <summary>
        /// Converting from Winform enum to Wpf enum.
        /// WinformのenumからWpfのenumへの変換。
        /// </summary>
        /// <param name="drawEngineTypeWf">Winform enum.Winform の列挙型。</param>
        public static Agilent.SA.Graph.DrawEngine.Wpf.ShapeDrawType ConvertToWpf(
            Agilent.SA.Graph.DrawEngine.ShapeDrawType drawEngineTypeWf)
        {
            // This is a numeric cast, like ConvertToWinform. A number with no defined member still
            // converts without error.
            return (Agilent.SA.Graph.DrawEngine.Wpf.ShapeDrawType)drawEngineTypeWf;
        }
    }
}
