/*
 * Turns the process command line into an FHParametersSet and checks that required parameters are
 * present. An argument that contains an '=' outside quotes becomes a name/value pair, and any
 * other argument is stored under a positional name.
 */
using ElmeBex.Datas;
using System;

namespace ElmeBex.Application
{
    public class FHCommandLine
    {
        public static FHParametersSet GetCommandLineArguments()
        {
            FHParametersSet lRes = new FHParametersSet();

            string[] lArgs = System.Environment.GetCommandLineArgs();
            // i counts every argument, named or not, so positional names keep their place: the
            // arguments [prog, a=1, b] give Arg0=prog, a=1 and Arg2=b.
            int i = 0;
            foreach (var s in lArgs)
            {
                bool lInString = false;
                int lTokenIndex = -1;
                for (int ic = 0; ic < s.Length; ic++)
                {
                    // Each quote toggles lInString, so an '=' between a pair of quotes does not
                    // split the argument; the quote characters stay in the name or value.
                    if (s[ic] == '\"')
                    {
                        lInString = !lInString;
                    }

                    if (s[ic] == '=' && !lInString)
                    {
                        lTokenIndex = ic;
                        break;
                    }
                }

                if (lTokenIndex != -1)
                {
                    string paramName = s.Substring(0, lTokenIndex);
                    string paramValue = s.Substring(lTokenIndex + 1);
                    lRes.Add(new FHParameter(paramName, paramValue));
                }
                else
                {
                    lRes.Add(new FHParameter("Arg" + i.ToString(), s));
                }

                i++;
            }

            return lRes;
        }

        /// <summary>
        /// Returns false as soon as one listed name is missing or has an empty value, and returns
        /// true when no names are given.
        /// </summary>
        public static bool ValidateArguments(FHParametersSet inArgs, params string[] inParametersNames)
        {
            foreach (string iParamName in inParametersNames)
            {
                if(string.IsNullOrEmpty(inArgs.FindParameter(iParamName)))
                    return false ;
            }

            return true;
        }
    }
}
