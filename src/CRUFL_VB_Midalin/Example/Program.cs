// Stands in for Crystal Reports, which loads this UFL through COM and calls its functions by name:
// it creates Functions, calls the function named by the first argument with the other arguments and prints what it returns.
using System;
using System.Globalization;
using System.Linq;
using CRUFL_VB_Midalin;

// The variable is typed as IFunctions, so GetMethod finds the function by its interface name.
IFunctions functions = new Functions();
var method = typeof(IFunctions).GetMethod(args[0]);
// A string[] parameter takes all remaining arguments. Other arguments are converted under the
// invariant culture, so "57.14" parses the same in every locale.
var values = method.GetParameters().Select((parameter, i) => parameter.ParameterType == typeof(string[])
    ? args.Skip(i + 1).ToArray()
    : Convert.ChangeType(args[i + 1], parameter.ParameterType, CultureInfo.InvariantCulture)).ToArray();
Console.WriteLine(Convert.ToString(method.Invoke(functions, values), CultureInfo.InvariantCulture));
