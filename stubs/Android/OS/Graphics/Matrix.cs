// Stands in for the Android device/OS (Mono.Android): a 3x3 transform matrix. It is not the real thing.
using System;

namespace Android.Graphics
{
    /// <summary>
    /// A 3x3 matrix that maps points: scale, translate and so on. The nine values are kept row by row, so
    /// MtransX and MtransY index the translation. "Post" operations apply after the current transform.
    /// </summary>
    public class Matrix : Java.Lang.Object
    {
        public const int MtransX = 2;
        public const int MtransY = 5;

        float[] values = Identity();

        static float[] Identity() => new float[] { 1, 0, 0, 0, 1, 0, 0, 0, 1 };

        /// <summary>
        /// Copies src; null sets the identity.
        /// </summary>
        public void Set(Matrix src)
        {
            values = src == null ? Identity() : (float[])src.values.Clone();
        }

        public void SetTranslate(float dx, float dy)
        {
            values = Identity();
            values[MtransX] = dx;
            values[MtransY] = dy;
        }

        public void SetScale(float sx, float sy)
        {
            values = Identity();
            values[0] = sx;
            values[4] = sy;
        }

        /// <summary>
        /// Scales about the point (px, py) after the current transform.
        /// </summary>
        public bool PostScale(float sx, float sy, float px, float py)
        {
            values = Multiply(new float[] { sx, 0, px - sx * px, 0, sy, py - sy * py, 0, 0, 1 }, values);
            return true;
        }

        public bool PostTranslate(float dx, float dy)
        {
            values = Multiply(new float[] { 1, 0, dx, 0, 1, dy, 0, 0, 1 }, values);
            return true;
        }

        /// <summary>
        /// Copies the nine values into values.
        /// </summary>
        public void GetValues(float[] values)
        {
            Array.Copy(this.values, values, 9);
        }

        static float[] Multiply(float[] a, float[] b)
        {
            var result = new float[9];
            for (int row = 0; row < 3; row++)
                for (int column = 0; column < 3; column++)
                    result[row * 3 + column] = a[row * 3] * b[column] + a[row * 3 + 1] * b[3 + column] + a[row * 3 + 2] * b[6 + column];
            return result;
        }
    }
}
