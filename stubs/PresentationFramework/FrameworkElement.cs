// Stand-in for System.Windows.FrameworkElement of WPF's PresentationFramework, which Mono does not
// ship. Run-time only: the WPF draw-engine stand-in declares a conversion to it, and Mono's dynamic
// binder loads that conversion whenever it binds a call that could take the WPF engine.
namespace System.Windows
{
    public class FrameworkElement
    {
    }
}
