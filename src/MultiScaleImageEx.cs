/*
 * Turns five MultiScaleImage events into Rx observables: viewport change, end of motion,
 * successful open, open failure and image failure. Each extension method passes the image and the
 * event name as a string to Observable.FromEvent, which finds the event by reflection, so the
 * names must match exactly. Every call returns a new observable, and subscribing attaches a
 * handler that is removed when the subscription is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DeepEarth.Client.MapControl
{
    public static class MultiScaleImageEx
    {
        public static IObservable<IEvent<RoutedEventArgs>> GetViewportChanged(this MultiScaleImage multiScaleImage)
        {
            return Observable.FromEvent<RoutedEventArgs>(multiScaleImage, "ViewportChanged");
        }

        public static IObservable<IEvent<RoutedEventArgs>> GetMotionFinished(this MultiScaleImage multiScaleImage)
        {
            return Observable.FromEvent<RoutedEventArgs>(multiScaleImage, "MotionFinished");
        }

        public static IObservable<IEvent<RoutedEventArgs>> GetImageOpenSucceeded(this MultiScaleImage multiScaleImage)
        {
            return Observable.FromEvent<RoutedEventArgs>(multiScaleImage, "ImageOpenSucceeded");
        }

        public static IObservable<IEvent<RoutedEventArgs>> GetImageFailed(this MultiScaleImage multiScaleImage)
        {
            // ImageFailed and ImageOpenFailed are separate events, so a caller wanting every
            // failure subscribes to both.
            return Observable.FromEvent<RoutedEventArgs>(multiScaleImage, "ImageFailed");
        }

        public static IObservable<IEvent<RoutedEventArgs>> GetImageOpenFailed(this MultiScaleImage multiScaleImage)
        {
            return Observable.FromEvent<RoutedEventArgs>(multiScaleImage, "ImageOpenFailed");
        }
    }
}
