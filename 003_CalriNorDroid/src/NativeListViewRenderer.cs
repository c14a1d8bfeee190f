/*
 * Registered as the renderer for every Forms ListView, it hides the native list's scroll bars
 * whenever a Forms property changes, then calls UpdateLayout, swallowing any error from those
 * steps.
 */
using System;
using System.ComponentModel;
using Android.Views;
using CalriNor.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ListView), typeof(NativeListViewRenderer))]

namespace CalriNor.Droid
{
	[Android.Runtime.Preserve(AllMembers = true)]
	public class NativeListViewRenderer : ListViewRenderer
	{
		public NativeListViewRenderer()
		{
		}

		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged(sender, e);
			try
			{

				// The ChildCount check ensures the native list exists as child 0 before
				// GetChildAt(0) is used.
				if (Element != null && ChildCount > 0)
				{
					GetChildAt(0).HorizontalScrollBarEnabled = false;
					GetChildAt(0).VerticalScrollBarEnabled = false;
				}
				UpdateLayout();
			}
			catch
			{
			}
		}
		void ApplyLayoutBounds(object sender, EventArgs ev)
		{
			var view = Element;
			if (view == null)
				return;

			var bounds = new Rectangle(ScrollX, ScrollY, GetChildAt(0).Width, GetChildAt(0).Height);
			view.Layout(bounds);
		}
	}
}
