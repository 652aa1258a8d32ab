// Stand-in for Java.Lang.Number and Java.Lang.Long of Mono.Android: a boxed Java long.
namespace Java.Lang
{
    public abstract class Number : Object
    {
        public abstract long LongValue();
    }

    /// <summary>
    /// A Java long value, as pickers hand back a selected date in milliseconds.
    /// </summary>
    public sealed class Long : Number
    {
        readonly long value;

        public Long(long value)
        {
            this.value = value;
        }

        public override long LongValue()
        {
            return value;
        }

        public override string ToString()
        {
            return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
