/*
 * Fills a fresh dictionary with 50,000 entries, each mapping a random GUID string to its loop
 * index as a string, then writes a console message.
 */
using System;
using System.Collections.Generic;

namespace MiviNor.UI.Droid
{
    public class Cache
    {
        private Dictionary<string, string> _cache;

        public void CreateCache()
        {
            _cache = new Dictionary<string, string>();
            for (int i = 0; i < 50000; i++)
            {
                _cache[Guid.NewGuid().ToString()] = i.ToString();
            }

            Console.WriteLine("cache created");
        }
    }
}
