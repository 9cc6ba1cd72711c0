/*
 * Turns a Storyboard's Completed event into an Rx observable, looked up by name through
 * Observable.FromEvent, with plain EventArgs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Animation;

namespace DeepEarth.Client.MapControl
{
    public static class StoryboardEx
    {
        public static IObservable<IEvent<EventArgs>> GetCompleted(this Storyboard storyboard)
        {
            return Observable.FromEvent<EventArgs>(storyboard, "Completed");
        }
    }
}
