/*
 * Turns five FrameworkElement events (BindingValidationError, Unloaded, LayoutUpdated,
 * SizeChanged, Loaded) into Rx observables, one extension method per event. Each method passes the
 * element and the event name as a string to Observable.FromEvent. Rx resolves that name by
 * reflection, so it must match the event exactly. The handler is attached on subscription and
 * removed when the subscription is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DeepEarth.Client.MapControl
{
    public static class FrameworkElementEx
    {
        public static IObservable<IEvent<ValidationErrorEventArgs>> GetBindingValidationError(this FrameworkElement frameworkElement)
        {
            return Observable.FromEvent<ValidationErrorEventArgs>(frameworkElement, "BindingValidationError");
        }

        public static IObservable<IEvent<RoutedEventArgs>> GetUnloaded(this FrameworkElement frameworkElement)
        {
            return Observable.FromEvent<RoutedEventArgs>(frameworkElement, "Unloaded");
        }

        /// <summary>
        /// LayoutUpdated carries plain EventArgs, not RoutedEventArgs, so its observable is typed
        /// on EventArgs.
        /// </summary>
        public static IObservable<IEvent<EventArgs>> GetLayoutUpdated(this FrameworkElement frameworkElement)
        {
            return Observable.FromEvent<EventArgs>(frameworkElement, "LayoutUpdated");
        }

        public static IObservable<IEvent<SizeChangedEventArgs>> GetSizeChanged(this FrameworkElement frameworkElement)
        {
            return Observable.FromEvent<SizeChangedEventArgs>(frameworkElement, "SizeChanged");
        }

        public static IObservable<IEvent<RoutedEventArgs>> GetLoaded(this FrameworkElement frameworkElement)
        {
            return Observable.FromEvent<RoutedEventArgs>(frameworkElement, "Loaded");
        }
    }
}
