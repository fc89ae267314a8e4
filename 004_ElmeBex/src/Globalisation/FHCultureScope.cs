/*
 * Switches the current thread's CurrentCulture for the lifetime of a using block and restores the
 * previous culture on Dispose; nested scopes unwind in reverse order.
 */
using System;
using System.Globalization;
using System.Threading;

namespace ElmeBex.Globalisation
{
    public class FHCultureScope : IDisposable
    {
        private readonly CultureInfo originalCulture;

        public FHCultureScope(string culture)
        {
            originalCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = originalCulture;
        }
    }
}
