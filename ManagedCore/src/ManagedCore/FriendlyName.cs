using System;
using System.Globalization;
using System.Linq.Expressions;

namespace ManagedCore
{
    /// <summary>
    /// Gives the text of the value an expression names, for example
    /// FriendlyName.Get(() => WEATHER.REGION) gives "Region".
    /// </summary>
    public static class FriendlyName
    {
        public static string Get<T>(Expression<Func<T>> expression)
        {
            return Convert.ToString(expression.Compile()(), CultureInfo.InvariantCulture);
        }
    }
}
