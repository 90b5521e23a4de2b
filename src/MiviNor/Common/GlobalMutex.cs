/*
 * Construction and Dispose perform no work; the time argument is ignored.
 */
using System;

namespace MiviNor.Common
{
    public class GlobalMutex : IDisposable
    {
        public GlobalMutex(int time)
        {
        }

        public void Dispose()
        {
        }
    }
}
