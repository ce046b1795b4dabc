/*
 * Binding converter that maps a boxed true to a one-star GridLength and anything else, including
 * false or null, to Auto; it works one way only, since ConvertBack throws.
 */
using System;
using System.Globalization;
using Avalonia.Controls;
using Avalonia.Data.Converters;

namespace MsBox.Avalonia.Converters;

/// <summary>
/// true 转为一个星号（*）的<see cref="GridLength"/>，false 转为 Auto
/// </summary>
public class ConditionalGridLengthStarConverter : IValueConverter
{
    /// <inheritdoc />
    public object Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        return value is true ? new GridLength(1, GridUnitType.Star) : GridLength.Auto;
    }

    /// <inheritdoc />
    public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
