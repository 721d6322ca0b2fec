// Parses a text as the kind named on the command line, and prints the result and its value:
//   dotnet run --project examples/ParseExample -- money '$1,234.50'
using System;
using System.Linq;
using CsLib;

// Fewer than two arguments prints the usage line and exits with 2, the same code as an unknown
// kind; a failed parse exits with 1.
if (args.Length < 2)
{
    Console.WriteLine("usage: ParseExample text|decimal|integer|hex|number|boolean|money|folder|length|email|time|date|interval TEXT");
    return 2;
}
// Every argument after the kind is joined with single spaces, so an unquoted "20 dollars" arrives
// as one text.
string text = string.Join(" ", args.Skip(1));
ResultOfParse result;
object value;
switch (args[0])
{
    // The text kind takes no value from its result, so the trimmed input stands for the value.
    case "text": result = ParseLib.ParseForText(text, true, true, true, null, 1); value = text.Trim(); break;
    case "decimal": { var r = ParseLib.ParseForDecimal(text, true); result = r; value = r.NullableDecimalValue; break; }
    case "integer": { var r = ParseLib.ParseForInteger(text, true); result = r; value = r.Integer64BitValue; break; }
    case "hex": { var r = ParseLib.ParseForIntegerAsDecimalOrHex(text); result = r; value = r.Integer64BitValue; break; }
    case "number": { var r = ParseLib.ParseForNumericValue(text, false); result = r; value = r.NullableDecimalValue; break; }
    case "boolean": { var r = ParseLib.ParseForBoolean(text); result = r; value = r.NullableBooleanValue; break; }
    // A null amount turns into an empty string in the concatenation, so only the space and
    // currency are printed.
    case "money": { var r = ParseLib.ParseForMoney(text); result = r; value = r.NullableDecimalValue + " " + r.CurrencyString; break; }
    case "folder": { var r = ParseLib.ParseForFolder(text); result = r; value = r.Folder; break; }
    case "length": { var r = ParseLib.ParseForLinearMeasure(text); result = r; value = r.ValueInMeters + " m, " + r.ValueInFeet + " ft"; break; }
    case "email": result = ParseLib.ParseForEmailAddress(text); value = text.Trim(); break;
    case "time": { var r = ParseLib.ParseForTime(text); result = r; value = r.ValueAsDateTime.ToString("HH:mm"); break; }
    case "date": { var r = ParseLib.ParseForDate(text); result = r; value = r.NullableDateValue?.ToString("yyyy-MM-dd dddd"); break; }
    // The interval kind splits each argument on spaces again and passes the words as a list,
    // because ParseForTimeInterval takes words rather than one text.
    case "interval": { var r = ParseLib.ParseForTimeInterval(args.Skip(1).SelectMany(a => a.Split(' ', StringSplitOptions.RemoveEmptyEntries)).ToList()); result = r; value = r.ValueInSeconds + " s"; break; }
    default: Console.WriteLine("unknown kind: " + args[0]); return 2;
}
Console.WriteLine(result.ToString());
// The value is printed only when IsOk; otherwise the result's ToString on the line before is the
// only detail.
Console.WriteLine(result.IsOk ? "value: " + value : "no value");
return result.IsOk ? 0 : 1;
