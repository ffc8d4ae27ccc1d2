namespace Xsa.Presentation.DrawEngineBase
{
    /// <summary>
    /// This class allows for using canonical drawing engine enums in common programming code.
    /// A new DrawEngine enum has been created or a new WPF type has been created that are identical but separate.
    /// 共通プログラミング コードではキャノニカル描画エンジン 列挙型を使用することができます。
    /// 新しい DrawEngine 列挙型が作成されたか、または一致する別のものの WPF 型が作成されました。
    /// </summary>
    public class DrawLimitType
    {
        /// <summary>
        /// The m_drawEngineType
        /// </summary>
        protected object m_drawEngineType;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="drawEngineType">The draw engine type.</param>
        public DrawLimitType(object drawEngineType)
        {
            // Casting to dynamic defers overload choice to run time, so the boxed value's actual
            // enum type picks the Winform or WPF SetValue. A value of any other type, or null,
            // fails binding and throws rather than being stored. The field therefore only ever
            // holds one of the two engine enums.
            SetValue((dynamic)drawEngineType);
        }

        /// <summary>
        /// Returns the stored value as the WPF type.
        /// </summary>
        public Agilent.SA.Graph.DrawEngine.Wpf.DrawLimitType GetWpfValue()
        {
            // The nullable "as" test is true only when the stored value is the Winform enum, and
            // then it is converted. Otherwise the value is already the WPF enum. Because the
            // converted branch is dynamic, the whole expression is dynamic, and the stored object
            // is unboxed to the return type at run time.
            return m_drawEngineType as Agilent.SA.Graph.DrawEngine.DrawLimitType? != null ? ConvertToWpf((dynamic)m_drawEngineType) : m_drawEngineType;
        }

        /// <summary>
        /// Returns the stored value as the Winform type.
        /// </summary>
        public Agilent.SA.Graph.DrawEngine.DrawLimitType GetWinValue()
        {
            // Mirror of GetWpfValue: a stored WPF value is converted, and a stored Winform value
            // is unboxed as is at run time.
            return m_drawEngineType as Agilent.SA.Graph.DrawEngine.Wpf.DrawLimitType? != null ? ConvertToWinform((dynamic)m_drawEngineType) : m_drawEngineType;
        }

        /// <summary>
        /// Stores the underlying type.
        /// Objects can be stored.
        /// 
        /// 基本型を格納する。
        /// オブジェクトを格納することができる。
        /// </summary>
        /// <param name="drawEngineType">The drawing engine type.</param>
        public void SetValue(Agilent.SA.Graph.DrawEngine.DrawLimitType drawEngineType)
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
        /// <param name="drawEngineType">The drawing engine type.</param>
        public void SetValue(Agilent.SA.Graph.DrawEngine.Wpf.DrawLimitType drawEngineType)
        {
            m_drawEngineType = drawEngineType;
        }

        /// <summary>
        /// Implicate conversion to API type.
        /// API タイプへの暗黙的な変換。
        /// </summary>
        /// <param name="drawEngineType">The drawing engine type.</param>
        public static implicit operator Agilent.SA.Graph.DrawEngine.Wpf.DrawLimitType(DrawLimitType drawEngineType)
        {
            // A null wrapper throws here, because there is no null check before the member call.
            return drawEngineType.GetWpfValue();
        }

        /// <summary>
        /// Implicate conversion to API type.
        /// API タイプへの暗黙的な変換。
        /// </summary>
        /// <param name="drawEngineType">The drawing engine type.</param>
        public static implicit operator Agilent.SA.Graph.DrawEngine.DrawLimitType(DrawLimitType drawEngineType)
        {
            return drawEngineType.GetWinValue();
        }

        /// <summary>
        /// Implicate conversion from dependency to object.
        /// 依存関係からObjectに Implicateコンバージョン
        /// </summary>
        /// <param name="drawEngineType">The drawing engine type.</param>
        public static implicit operator DrawLimitType(Agilent.SA.Graph.DrawEngine.DrawLimitType drawEngineType)
        {
            // Each conversion builds a new wrapper, so two wrappers made from the same enum value
            // are distinct objects.
            return new DrawLimitType(drawEngineType);
        }

        /// <summary>
        /// Implicate conversion from dependency to object.
        /// 依存関係からObjectに Implicateコンバージョン
        /// </summary>
        /// <param name="drawEngineType">The drawing engine type.</param>
        public static implicit operator DrawLimitType(Agilent.SA.Graph.DrawEngine.Wpf.DrawLimitType drawEngineType)
        {
            return new DrawLimitType(drawEngineType);
        }

        /// <summary>
        /// Converting from WPF type to WINFORM type.
        /// WPF TypeからWINFROM Typeへの変換
        /// </summary>
        /// <param name="drawEngineTypeWpf">WPF drawing engine type.WPF描画エンジン・タイプ。</param>
        public static Agilent.SA.Graph.DrawEngine.DrawLimitType ConvertToWinform(
            Agilent.SA.Graph.DrawEngine.Wpf.DrawLimitType drawEngineTypeWpf)
        {
            // The cast keeps the underlying number, not the member name. A WPF member with value 2
            // becomes the Winform member with value 2, so both enums must keep the same numbering.
            return (Agilent.SA.Graph.DrawEngine.DrawLimitType)drawEngineTypeWpf;
        }

        /// <summary>
        /// Converting from Winform enum to Wpf enum.
        /// WinformのenumからWpfのenumへの変換。
        /// </summary>
        /// <param name="drawEngineTypeWf">Winform enum.Winform の列挙型。</param>
        public static Agilent.SA.Graph.DrawEngine.Wpf.DrawLimitType ConvertToWpf(
            Agilent.SA.Graph.DrawEngine.DrawLimitType drawEngineTypeWf)
        {
            // A numeric cast, as in ConvertToWinform. A value with no matching member still
            // converts and yields an unnamed enum value.
            return (Agilent.SA.Graph.DrawEngine.Wpf.DrawLimitType)drawEngineTypeWf;
        }
    }
}
