/*
 * Tints the Android switch's thumb and track from the Forms Switch's toggled state: a dark blue
 * thumb when on, a grey thumb when off, and a light grey track either way. OnElementChanged paints
 * the starting state and subscribes to Toggled, and that handler repaints on each change.
 */
using System;
using Android.Graphics;
using Android.Widget;
using Java.Interop;
using CalriNor.Controls;
using CalriNor.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace CalriNor.Droid
{
	[Android.Runtime.Preserve(AllMembers = true)]
	public class ExtendedSwitchRender : SwitchRenderer
	{
		protected override void OnElementChanged(ElementChangedEventArgs<Switch> e)
		{
			try
			{
				base.OnElementChanged(e);

				if (Element.IsToggled)
				{
					// Multiply mode multiplies each pixel of the drawable by this colour, so it
					// darkens the existing drawable rather than replacing it.
					Control.ThumbDrawable.SetColorFilter(Android.Graphics.Color.Rgb(28, 60, 97), PorterDuff.Mode.Multiply);  // thumb is onn
					Control.TrackDrawable.SetColorFilter(Android.Graphics.Color.Rgb(225, 225, 225), PorterDuff.Mode.Multiply);
				}
				else
				{
					Control.ThumbDrawable.SetColorFilter(Android.Graphics.Color.Rgb(173, 173, 173), PorterDuff.Mode.Multiply); // thumb is off
					Control.TrackDrawable.SetColorFilter(Android.Graphics.Color.Rgb(225, 225, 225), PorterDuff.Mode.Multiply);
				}
				Element.Toggled += Element_Toggled;
			}
			catch (Exception)
			{

				base.OnElementChanged(e);
			}
		}

		private void Element_Toggled(object sender, ToggledEventArgs e)
		{
			try
			{
				// Uses the event's new value rather than reading Element, so the colours follow
				// the state just switched to; any exception is swallowed.
				if (e.Value)
				{
					Control.ThumbDrawable.SetColorFilter(Android.Graphics.Color.Rgb(28, 60, 97), PorterDuff.Mode.Multiply);  // thumb is onn
					Control.TrackDrawable.SetColorFilter(Android.Graphics.Color.Rgb(225, 225, 225), PorterDuff.Mode.Multiply);
				}
				else
				{
					Control.ThumbDrawable.SetColorFilter(Android.Graphics.Color.Rgb(173, 173, 173), PorterDuff.Mode.Multiply); // thumb is off
					Control.TrackDrawable.SetColorFilter(Android.Graphics.Color.Rgb(225, 225, 225), PorterDuff.Mode.Multiply);
				}
			}
			catch (Exception)
			{
			}


		}

	}
}
