/*
 * Fixed 201-slot ring that keeps the most recent items; once full, each new item overwrites the
 * oldest one.
 */
#region using
using System.Linq;
#endregion

namespace MiviNor.Common.Core.Helpers
{
	public class CycleLogBuffer<T> where T:class
	{
		private const int BufferLength = 201;

		private int _startIndex = 0;
		private int _endIndex = 0;
	    
		private T[] _buffer = new T[BufferLength];

		public void AppendItem(T item)
		{
		    lock (_buffer)
		    {
                _buffer[_endIndex] = item;
                _endIndex++;
                if (_endIndex == BufferLength)
                {
                    _endIndex = 0;
                }

                // When the write position catches up with the start, start advances one slot, so
                // it keeps marking the oldest retained entry after wrapping.
                if (_endIndex == _startIndex)
                {
                    _startIndex++;
                    if (_startIndex == BufferLength)
                    {
                        _startIndex = 0;
                    }
                }
            }
		}

		/// <summary>
		/// Checks all 201 array slots by equality; slots not yet written hold null.
		/// </summary>
		public bool Contains(T obj)
		{
			return _buffer.Contains(obj);
		}
	}
}
