/*
 * Turns an MNetAxis.AlarmCode value into display text: reflection finds the enum field named by
 * the value and returns its first Description attribute, or the value's name if it has none.
 */
using System.ComponentModel;

namespace MyDrive
{
    public static class AlarmCodeExtensions
    {
        public static string GetDescriptionText(this MNetAxis.AlarmCode source)
        {
            var field = source.GetType().GetField(source.ToString());
            var descriptions = (System.ComponentModel.DescriptionAttribute[])field.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
            if (descriptions.Length > 0) return descriptions[0].Description;
            else return source.ToString();
        }
    }
}
