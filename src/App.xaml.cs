/*
 * Shows a filled or hollow star through a WPF multi-binding, depending on whether the first bound
 * value's text is in a shared favorites set.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;

namespace PromptLumina
{
    public partial class App : Application
    {
    }

    public class InputFieldItemX
    {
        public string Label { get; set; } = "";
        public string Placeholder { get; set; } = "";
    }

    public class FavoriteConverter : IMultiValueConverter
    {
        /// <summary>
        /// Static and shared by every converter instance; while it is null, every title shows the
        /// hollow star.
        /// </summary>
        public static HashSet<string> Favorites;

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only the first bound value is read, and a null or empty title never counts as a
            // favorite.
            var title = values[0]?.ToString() ?? "";
            if (Favorites != null && !string.IsNullOrEmpty(title) && Favorites.Contains(title))
                return "★";
            return "☆";
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // The binding can only go one way.
            throw new NotSupportedException();
        }
    }
}
