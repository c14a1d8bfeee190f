/*
 * Lets the user pinch its content to zoom. Pinch start records the current scale and sets the
 * anchor at the pinch origin. Each running update sets the scale from that start.
 */
using System;
using Xamarin.Forms;

namespace CalriNor.Controls
{
    /// <summary>
    /// Scales its content with a pinch, between 1 and 4 times, around the pinch's origin.
    /// </summary>
    public class PinchToZoomContainer : ContentView
    {
        double startScale = 1;

        public PinchToZoomContainer()
        {
            var pinch = new PinchGestureRecognizer();
            pinch.PinchUpdated += OnPinchUpdated;
            GestureRecognizers.Add(pinch);
        }

        void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            if (Content == null) return;
            if (e.Status == GestureStatus.Started)
            {
                // The start scale and anchor are set once per gesture. Completed and canceled
                // updates change nothing, so the content keeps its last scale.
                startScale = Content.Scale;
                Content.AnchorX = e.ScaleOrigin.X;
                Content.AnchorY = e.ScaleOrigin.Y;
            }
            else if (e.Status == GestureStatus.Running)
            {
                // For example, a start of 3 times a pinch of 2 gives 6, which is capped at 4; a
                // result below 1 becomes 1.
                Content.Scale = Math.Min(4, Math.Max(1, startScale * e.Scale));
            }
        }
    }
}
