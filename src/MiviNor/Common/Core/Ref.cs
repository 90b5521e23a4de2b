/*
 * Mutable box around a value, with implicit conversions in both directions. Converting a null Ref
 * to T throws NullReferenceException.
 */
namespace MiviNor.Common.Core
{
	public class Ref<T>
	{
		public Ref()
		{
		}

		public Ref(T value)
		{
			Value = value;
		}

		public T Value { get; set; }

		public override string ToString()
		{
			return ((object)Value)?.ToString() ?? string.Empty;
		}

		public static implicit operator T(Ref<T> r)
		{
			return r.Value;
		}

		public static implicit operator Ref<T>(T value)
		{
			return new Ref<T>(value);
		}
	}
}
