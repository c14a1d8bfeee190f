/*
 * A round progress view defined only as bindable state: progress value, indeterminate mode, its
 * speed and two colours. Nothing in this class draws it.
 */
using System;
using Xamarin.Forms;

namespace CalriNor.Controls
{
    /// <summary>
    /// A round progress indicator; Progress is kept between 0 and 100.
    /// </summary>
    public class CircularProgress : View
    {
        /// <summary>
        /// The default is written 0.0 because it must match the double type of the property.
        /// Coercion runs before the value is stored, so bindings read the clamped value: 150
        /// becomes 100 and -5 becomes 0.
        /// </summary>
        public static readonly BindableProperty ProgressProperty = BindableProperty.Create(nameof(Progress), typeof(double), typeof(CircularProgress), 0.0,
            coerceValue: (b, v) => Math.Min(100.0, Math.Max(0.0, (double)v)));
        public static readonly BindableProperty IndeterminateProperty = BindableProperty.Create(nameof(Indeterminate), typeof(bool), typeof(CircularProgress), false);
        /// <summary>
        /// The default is an int literal, matching the int type of the property.
        /// </summary>
        public static readonly BindableProperty IndeterminateSpeedProperty = BindableProperty.Create(nameof(IndeterminateSpeed), typeof(int), typeof(CircularProgress), 100);
        /// <summary>
        /// Unless they are set, progress draws in red on a white background.
        /// </summary>
        public static readonly BindableProperty ProgressColorProperty = BindableProperty.Create(nameof(ProgressColor), typeof(Color), typeof(CircularProgress), Color.Red);
        public static readonly BindableProperty ProgressBackgroundColorProperty = BindableProperty.Create(nameof(ProgressBackgroundColor), typeof(Color), typeof(CircularProgress), Color.White);

        /// <summary>
        /// The cast relies on the stored value being a double, which the property type and the
        /// coercion above keep true.
        /// </summary>
        public double Progress { get => (double)GetValue(ProgressProperty); set => SetValue(ProgressProperty, value); }
        public bool Indeterminate { get => (bool)GetValue(IndeterminateProperty); set => SetValue(IndeterminateProperty, value); }
        public int IndeterminateSpeed { get => (int)GetValue(IndeterminateSpeedProperty); set => SetValue(IndeterminateSpeedProperty, value); }
        public Color ProgressColor { get => (Color)GetValue(ProgressColorProperty); set => SetValue(ProgressColorProperty, value); }
        public Color ProgressBackgroundColor { get => (Color)GetValue(ProgressBackgroundColorProperty); set => SetValue(ProgressBackgroundColorProperty, value); }
    }
}
