/*
 * Validation rule that passes a string only if it parses to an int within the inclusive Min..Max
 * range; parse or cast failures fail with the exception's message.
 */
using System;
using System.Globalization;
using System.Windows.Controls;

namespace ControlLib;

public class ValueRange : ValidationRule
{

    public int Min { get; set; }
    public int Max { get; set; }

    public ValueRange()
    {}


    public override ValidationResult Validate(object value, CultureInfo cultureInfo)
    {
        // Empty text leaves v at 0: with Min 1 and Max 10, an empty string fails with the range
        // message.
        int v = 0;

        try
        {
            var s = (String)value;
            if (s.Length > 0)
            {
                v = int.Parse(s);
            }
        }
        catch (Exception ex)
        {
            return new ValidationResult(false, ex.Message);
        }

        if ((v < this.Min) || (v > this.Max))
        {
            return new ValidationResult(false,
                "Please enter a value in the range: " + Convert.ToString(this.Min) + " - " + Convert.ToString(this.Max) + ".");
        }
        else
        {
            return new ValidationResult(true, null);
        }
    }
} // class ValueRange
