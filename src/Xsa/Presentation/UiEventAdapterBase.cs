using System;
using System.Linq;
using System.Threading;
using Agilent.SA.InstInterfaces;

namespace Xsa.Presentation
{
    /// <summary>
    /// Subscribes to its data source only while at least one handler is attached, and unsubscribes
    /// when the last one is removed.
    /// </summary>
    public abstract class UiEventAdapterBase : IUiInstigator, IRefCountDiag
    {
        protected abstract void Subscribe();
        protected abstract void Unsubscribe();

        protected UiEventAdapterBase()
        {
            Dispatcher = null;
            IsAttached = false;
        }

        protected IUiDispatchService Dispatcher { get; private set; }
        protected bool IsAttached { get; private set; }

        private event EventHandler _InternalChanged;

        #region IUiInstigator
        public void Attach(EventHandler handler, IUiDispatchService dispatcher = null)
        {
            _InternalChanged += handler;
            var workaround = _InternalChanged;
            // Only the first attach subscribes and records the dispatcher; dispatchers passed by
            // later callers are ignored.
            if (workaround != null && workaround.GetInvocationList().Length > 0 && !IsAttached)
            {
                Dispatcher = dispatcher;
                Subscribe();
                IsAttached = true;
            }
        }

        public void Detach(EventHandler handler)
        {
            _InternalChanged -= handler;
            var workaround = _InternalChanged;
            // Unsubscribing happens only when the last handler is gone; removing a handler that
            // was never added leaves the subscription unchanged.
            if (null == workaround || 0 == workaround.GetInvocationList().Length)
            {
                if (IsAttached)
                {
                    Unsubscribe();
                    IsAttached = false;
                    Dispatcher = null;
                }
            }
        }
        #endregion

        #region IRefCountDiag
        int IRefCountDiag.RefCount
        {
            get
            {
                var workaround = _InternalChanged;
                // Reports the number of attached handlers, counting duplicates, for diagnostics.
                return workaround == null ? 0 : workaround.GetInvocationList().Length;
            }
        }
        #endregion
        /// <summary>
        /// Called by derived classes to indicate that the data set they are interested in
        /// has changed. Note that the event handler could be called from an arbitrary thread.
        /// </summary>
        protected void NotifyDataChanged()
        {
            // The volatile read takes a single snapshot of the delegate, so a concurrent Detach
            // cannot null it between the check and the call.
            var handler = Volatile.Read<EventHandler>(ref _InternalChanged);
            if (handler != null)
            {
                handler(this, null);
            }
        }
        /// <summary>
        /// Helper method for derived classes that need to access their non-thread-safe data
        /// in the containing view. For example, a number of data-adapter classes
        /// return a value buried down inside a CCL-runtime construct. It very often works
        /// to access the value without a thread-rendezvous. However, to guarantee access
        /// it is safest to do so in a synchronous fashion. Derived classes execute the
        /// rendezvous by means of this method.
        /// </summary>
        /// <param name="action">lambda to execute in the UI thread - this is where the actual
        /// getter operation is coded</param>
        protected void ConditionalInvoke(Action action)
        {
            // With no dispatcher the action runs synchronously on the calling thread.
            if (Dispatcher != null)
            {
                Dispatcher.ConditionalDispatch(action);
            }
            else
            {
                action();
            }
        }
    }
}
