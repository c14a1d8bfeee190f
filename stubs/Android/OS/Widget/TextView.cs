// Stands in for the Android device/OS (Mono.Android): a view showing text. It is not the real thing.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    /// <summary>
    /// Text with its hint, colours, typeface, line settings and side drawables. The keyboard's action key comes in
    /// through OnEditorAction and is raised as EditorAction.
    /// </summary>
    public class TextView : View
    {
        string text = "";
        Drawable[] compoundDrawables = new Drawable[4];

        public TextView(Context context) : base(context)
        {
        }

        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public string Text
        {
            get => text;
            set => text = value ?? "";
        }

        public string Hint { get; set; }

        public GravityFlags Gravity { get; set; }

        public ImeAction ImeOptions { get; set; }

        public TextUtils.TruncateAt Ellipsize { get; set; }

        public float LetterSpacing { get; set; }

        public int CurrentTextColor { get; private set; }

        public int CurrentHintTextColor { get; private set; }

        public Typeface Typeface { get; private set; }

        public int MaxLines { get; private set; } = int.MaxValue;

        public int MinLines { get; private set; }

        public int MinWidth { get; private set; }

        public float LineSpacingExtra { get; private set; }

        public float LineSpacingMultiplier { get; private set; } = 1;

        public bool IsAllCaps { get; private set; }

        public event EventHandler<EditorActionEventArgs> EditorAction;

        public void SetText(Java.Lang.ICharSequence text, BufferType type)
        {
            Text = text?.ToString();
        }

        public void SetTextColor(Color color)
        {
            CurrentTextColor = color;
        }

        public void SetHintTextColor(Color color)
        {
            CurrentHintTextColor = color;
        }

        public void SetTypeface(Typeface tf, [GeneratedEnum] TypefaceStyle style)
        {
            Typeface = tf;
        }

        /// <summary>
        /// Exactly this many lines: both the minimum and the maximum.
        /// </summary>
        public void SetLines(int lines)
        {
            MinLines = MaxLines = lines;
        }

        public void SetMaxLines(int maxLines)
        {
            MaxLines = maxLines;
        }

        public void SetMinLines(int minLines)
        {
            MinLines = minLines;
        }

        public void SetMinWidth(int minPixels)
        {
            MinWidth = minPixels;
        }

        public void SetLineSpacing(float add, float mult)
        {
            LineSpacingExtra = add;
            LineSpacingMultiplier = mult;
        }

        public void SetAllCaps(bool allCaps)
        {
            IsAllCaps = allCaps;
        }

        public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom)
        {
            compoundDrawables = new[] { left, top, right, bottom };
        }

        /// <summary>
        /// The keyboard's action key was pressed: raises EditorAction with that action.
        /// </summary>
        public virtual void OnEditorAction(ImeAction actionCode)
        {
            EditorAction?.Invoke(this, new EditorActionEventArgs(false, actionCode));
        }

        public enum BufferType
        {
            Normal = 0,
            Spannable = 1,
            Editable = 2,
        }

        /// <summary>
        /// The action key that was pressed; a listener sets Handled when it took it.
        /// </summary>
        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId)
            {
                Handled = handled;
                ActionId = actionId;
            }

            public bool Handled { get; set; }

            public ImeAction ActionId { get; }
        }
    }
}
