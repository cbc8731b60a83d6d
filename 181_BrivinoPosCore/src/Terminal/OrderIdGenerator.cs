/*
 * Formats local time as 16 digits, hundredths first and year last, then hyphenates them 5-5-6, as
 * in 12345-67890-123456.
 */
using System;
using System.Text.RegularExpressions;

namespace Brivino.Pos.Core.Terminal
{
    public static class OrderIdGenerator
    {
        public static string GenerateOrderId()
        {
            var orderId = DateTime.Now.ToString("ffssmmHHddMMyyyy");

            return Regex.Replace(orderId, @"(\d{5})(\d{5})(\d{6})", "$1-$2-$3");
        }
    }
}
