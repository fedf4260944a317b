// Stand-in for the Boo language runtime (not served by the package registry): the one call
// that the game's scripts make.
using System;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>Turns a boxed int or float into a float.</summary>
        public static float UnboxSingle(object value)
        {
            return Convert.ToSingle(value);
        }
    }
}
