namespace MiviNor.UI.Droid.Infrastructure
{
	/// <summary>
	/// Carries a managed object where Android takes only Java objects, such as View.Tag.
	/// </summary>
	public class ObjectWrapper<T> : Java.Lang.Object
	{
		public ObjectWrapper(T value)
		{
			Value = value;
		}

		public T Value { get; }
	}
}
