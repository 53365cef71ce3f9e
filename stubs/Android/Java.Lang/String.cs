// Stands in for Java.Lang.String (Mono.Android): a Java string object, as task results carry it.
namespace Java.Lang
{
    public sealed class String : Object
    {
        private readonly string _value;

        public String(string value)
        {
            _value = value;
        }

        public override string ToString() => _value;
    }
}
