/*
 * Holds one T value, passing each write through the setter delegate and each read through the
 * getter delegate.
 */
namespace MobileAlarmCentral
{
    public class Boxer<T>
    {
        private T _value;
        private readonly Transform _getter;
        private readonly Transform _setter;

        public delegate T Transform(T input);

        public Boxer(Transform getter, Transform setter)
        {
            _getter = getter;
            _setter = setter;
        }

        public Boxer(T value, Transform getter, Transform setter) : this(getter, setter)
        {
            _value = value;
        }

        public T Value
        {
            get => _getter(_value);
            // The field stores the setter's output, so the getter always works on transformed
            // data.
            set => _value = _setter(value);
        }
    }
}
