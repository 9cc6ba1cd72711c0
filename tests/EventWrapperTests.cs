/*
 * xUnit tests of the Get extension methods that turn element, image and storyboard events into
 * observables of IEvent. Each event is fired with the stub's Raise, which finds the event's
 * backing delegate by reflection up the type chain and invokes it. AssertEmits checks that each
 * subscription gets its own delivery, that disposing one stops only it, and that sender and
 * arguments pass through.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Xunit;

namespace DeepEarth.Client.MapControl.Tests
{
    public class EventWrapperTests
    {
        [Fact]
        public void FrameworkElementStreamsEmitTheirEvents()
        {
            FrameworkElement element = new FrameworkElement();
            AssertEmits(element, element.GetLoaded(), "Loaded", new RoutedEventArgs());
            AssertEmits(element, element.GetUnloaded(), "Unloaded", new RoutedEventArgs());
            AssertEmits(element, element.GetSizeChanged(), "SizeChanged", new SizeChangedEventArgs());
            // LayoutUpdated is a plain EventHandler, so EventArgs.Empty stands for its arguments.
            AssertEmits(element, element.GetLayoutUpdated(), "LayoutUpdated", EventArgs.Empty);
            AssertEmits(element, element.GetBindingValidationError(), "BindingValidationError", new ValidationErrorEventArgs());
        }

        [Fact]
        public void MultiScaleImageStreamsEmitTheirEvents()
        {
            MultiScaleImage image = new MultiScaleImage();
            AssertEmits(image, image.GetViewportChanged(), "ViewportChanged", new RoutedEventArgs());
            AssertEmits(image, image.GetMotionFinished(), "MotionFinished", new RoutedEventArgs());
            AssertEmits(image, image.GetImageOpenSucceeded(), "ImageOpenSucceeded", new RoutedEventArgs());
            AssertEmits(image, image.GetImageFailed(), "ImageFailed", new RoutedEventArgs());
            AssertEmits(image, image.GetImageOpenFailed(), "ImageOpenFailed", new RoutedEventArgs());
        }

        [Fact]
        public void StoryboardCompletedEmitsEachTimeAndNeverCompletes()
        {
            Storyboard storyboard = new Storyboard();
            bool streamCompleted = false;
            // This outer subscription stays open while AssertEmits raises inside it, and the
            // stream must never signal completion, even after the event has fired several times.
            using (storyboard.GetCompleted().Subscribe(e => { }, () => streamCompleted = true))
            {
                AssertEmits(storyboard, storyboard.GetCompleted(), "Completed", EventArgs.Empty);
            }
            Assert.False(streamCompleted);
        }

        private static void AssertEmits<T>(DependencyObject source, IObservable<IEvent<T>> stream, string eventName, T args) where T : EventArgs
        {
            List<IEvent<T>> first = new List<IEvent<T>>();
            List<IEvent<T>> second = new List<IEvent<T>>();
            IDisposable firstSubscription = stream.Subscribe(first.Add);
            using (stream.Subscribe(second.Add))
            {
                // Three raises: both lists get the first; only second gets the one after
                // firstSubscription is disposed; neither gets the one after the using block. That
                // gives 1 event for first and 2 for second.
                source.Raise(eventName, args);
                firstSubscription.Dispose();
                source.Raise(eventName, args);
            }
            source.Raise(eventName, args);

            IEvent<T> emitted = Assert.Single(first);
            // The element must come back as the sender, and the very same arguments object, not a
            // copy.
            Assert.Same(source, emitted.Sender);
            Assert.Same(args, emitted.EventArgs);
            Assert.Equal(2, second.Count);
        }
    }
}
