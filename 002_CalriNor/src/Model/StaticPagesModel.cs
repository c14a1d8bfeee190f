/*
 * Wraps one static page whose whole content is the single string Data.
 */
namespace CalriNor.Model
{
    public class StaticPagesModel : APIStatus
    {
        public string Data { get; set; }

    }
}
