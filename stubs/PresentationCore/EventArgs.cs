// Stand-ins for the WPF event argument types (PresentationCore) that appear in the adapter's
// handler signatures: Mono's dynamic binder loads every member of a class it binds against, so
// these must resolve on the WinForms path. Run-time only, like Color.cs.
namespace System.Windows.Input
{
    public class MouseButtonEventArgs : EventArgs
    {
    }
}

namespace System.Windows
{
    public class DragEventArgs : EventArgs
    {
    }
}

namespace System.Windows
{
    public class SizeChangedInfo
    {
    }
}
