/*
 * Adds a typed Data value to the attach-and-notify base class. Also provides a plain integer index
 * provider that tells attached handlers when the index actually changes.
 */
using System;
using Agilent.SA.InstInterfaces;

namespace Xsa.Presentation
{
    public abstract class UiDataProviderBase<TData> : UiEventAdapterBase,
                                                      IUiDataProvider<TData>
    {
        protected UiDataProviderBase() { }

        public TData Data { get; protected set; }
    }

    public class SimpleUiIndexProvider : UiDataProviderBase<int>
    {
        public int Index
        {
            get { return Data; }
            set
            {
                // Assigning the current value raises nothing. In the constructor, an index of 0
                // equals the default and so also raises nothing.
                if (Data != value)
                {
                    Data = value;
                    NotifyDataChanged();
                }
            }
        }

        public SimpleUiIndexProvider(int index)
        {
            Index = index;
        }

        protected override void Subscribe() { }
        protected override void Unsubscribe() { }
    }
}
