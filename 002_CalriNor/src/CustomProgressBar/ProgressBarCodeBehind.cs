/*
 * Builds a demo page for CircularProgress with two buttons that move Progress up or down by 5, a
 * third button that flips Indeterminate, and a slider that sets IndeterminateSpeed.
 */
using System;
using Xamarin.Forms;

using CalriNor.Controls;

namespace CustomProgressBar
{
	public class ProgressBarCodeBehind : ContentPage
	{
		public ProgressBarCodeBehind ()
		{
			var progressBar = new CircularProgress
			{
				ProgressColor = Color.FromHex("3498DB"),
				ProgressBackgroundColor = Color.FromHex("B4BCBC"),
				WidthRequest = 300,
				HeightRequest = 300,
			};

			var buttonUp = new Button { Text = "+5" };
			// Each tap adds or subtracts 5, and nothing on this page clamps the value.
			buttonUp.Clicked += (sender, args) => progressBar.Progress += 5;
			var buttonDown = new Button { Text = "-5" };
			buttonDown.Clicked += (sender, args) => progressBar.Progress -= 5;
			var indeterminateButton = new Button { Text = "Indeterminate" };
			indeterminateButton.Clicked += (sender, args) => progressBar.Indeterminate = !progressBar.Indeterminate;

			var buttonLayout = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.Center,
				Spacing = 10,
				Children =
				{
					buttonUp,
					buttonDown,
					indeterminateButton
				}
			};

			// The slider runs from 50 to 150 and starts at 100; the handler truncates its value to
			// int, so 87.9 becomes a speed of 87.
			var slider = new Slider(50, 150, 100);
			slider.ValueChanged += (sender, args) =>
				progressBar.IndeterminateSpeed = (int)slider.Value;

			Content = new StackLayout
			{
				Padding = 10,
				Spacing = 10,
				Children = 
				{
					buttonLayout,
					slider,
					progressBar
				}
			};
		}
	}
}
