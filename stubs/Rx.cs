// Stand-in for the early Reactive Extensions API: IEvent<TEventArgs> and Observable.FromEvent by
// event name. The work is handed on to System.Reactive.
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;

namespace System.Collections.Generic
{
    public interface IEvent<TEventArgs> where TEventArgs : EventArgs
    {
        object Sender { get; }
        TEventArgs EventArgs { get; }
    }
}

namespace System.Linq
{
    public static class Observable
    {
        public static IObservable<IEvent<TEventArgs>> FromEvent<TEventArgs>(object target, string eventName) where TEventArgs : EventArgs
        {
            return System.Reactive.Linq.Observable.Defer(() => System.Reactive.Linq.Observable.FromEventPattern<TEventArgs>(target, eventName))
                .Select(e => (IEvent<TEventArgs>)new Event<TEventArgs>(e.Sender, e.EventArgs));
        }

        private class Event<TEventArgs> : EventPattern<TEventArgs>, IEvent<TEventArgs> where TEventArgs : EventArgs
        {
            public Event(object sender, TEventArgs e)
                : base(sender, e)
            {
            }
        }
    }
}
